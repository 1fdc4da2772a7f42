namespace Immersv.ImmersvExample
{
	/// <summary>
	/// Interface for Immersv gaze targets.
	/// </summary>
	public interface IGazeTarget
	{
		/// <summary>
        /// Called when the player starts gazing at the target.
		/// </summary>
		void OnGazeStart();
        /// <summary>
        /// Called when the player's gaze leaves the target.
        /// </summary>
        void OnGazeEnd();
	}
}

using System;
using UnityEngine;
using Vertebrae.Internal;

namespace Vertebrae.Interface
{
	/// <summary>
	/// A class for handling when, where, and how a <see cref="Vertebrae.Unity.Ad"/> is displayed.
	/// </summary>
	public abstract class Placement : MonoBehaviour
	{
		/// <summary>
		/// The ID for this placement.
		/// </summary>
		public string placementId;
		/// <summary>
		/// Flag to indicate if this placement is a sandbox.
		/// </summary>
		public bool? isSandbox;

		/// <summary>
		/// Event that is called when the asset associated with this placement is ready to be displayed.
		/// </summary>
		public event GenericHandler AssetReady;

		/// <summary>
		/// Starts the initialization of this placement.
		/// </summary>
		void Start() {
			Initialize();
		}

		/// <summary>
		/// Creates a PlacementAccessor to interact with AdManager.
		/// </summary>
		/// <returns>The new accessor.</returns>
		protected PlacementAccessor ToAccessor()
		{
			// AdManager calls back into this placement through these handlers.
			return new PlacementAccessor(this,
			                             new PlacementUpdateHandler(HandlePlacementUpdate),
			                             new AdUnitReadyHandler(HandleAdUnitReady),
			                             new GenericHandler(DeactivatePlacement));
		}

		/// <summary>
		/// Does some general set up before either setting up AdManager, or waiting for it to finish.
		/// </summary>
		protected virtual void Initialize()
		{
			// Without an ID the placement disables itself and never touches AdManager.
			if (String.IsNullOrEmpty(placementId))
			{
				VertebraeLogger.LogWarning("No placement ID was specificed. Please ensure that your placements all have IDs and try again.");
				gameObject.SetActive(false);
				return;
			}
			gameObject.layer = AdManager.VertebraeLayer;

			// NotValidated starts validation, then drops out of the switch to subscribe. Validated
			// finishes at once. FatalError only logs and leaves the object active with no
			// subscription. Any other state just subscribes and waits.
			switch(AdManager.Instance.currentState)
			{
			case AdManager.AdManagerState.NotValidated:
				AdManager.Instance.Initialize();
				break;
			case AdManager.AdManagerState.Validated:
				FinishInitialization();
				return;
			case AdManager.AdManagerState.FatalError:
				VertebraeLogger.LogWarning("A Placement has been created, but the AdManager is in a fatal state.");
				return;
			}
			AdManager.Instance.StateChanged += HandleAdManagerStateChange;
		}

		/// <summary>
		/// Called once the AdManager is in its validated state.
		/// </summary>
		protected abstract void FinishInitialization();

		/// <summary>
		/// Deactivates this GameObject.
		/// </summary>
		protected void DeactivatePlacement()
		{
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Stores whether the SDK is in sandbox.
		/// </summary>
		protected virtual void HandlePlacementUpdate(bool isSandbox)
		{
			// isSandbox stays null until the first update arrives.
			this.isSandbox = isSandbox;
		}

		/// <summary>
		/// Calls the <see cref="AssetReady"/> event.
		/// </summary>
		protected void OnAssetReady()
		{
			// The null check skips the call when nothing is subscribed.
			if (AssetReady != null)
				AssetReady();
		}

		/// <summary>
		/// Called when the state of the AdManager changes.
		/// </summary>
		/// <remarks>
		/// This unregisters itself if the state is <see cref="AdManager.AdManagerState.Validated"/>
		/// or <see cref="AdManager.AdManagerState.FatalError"/>.
		/// </remarks>
		void HandleAdManagerStateChange()
		{
			// Intermediate states return early and keep the subscription. Only Validated or
			// FatalError unsubscribe, so this handler acts at most once.
			if (AdManager.Instance.currentState == AdManager.AdManagerState.Validated)
				FinishInitialization();
			else if (AdManager.Instance.currentState == AdManager.AdManagerState.FatalError)
				DeactivatePlacement();
			else
				return;
			AdManager.Instance.StateChanged -= HandleAdManagerStateChange;
		}

		/// <summary>
		/// Called when the AdUnit associated with this placement is received.
		/// </summary>
		/// <param name="adUnit">The associated AdUnit.</param>
		protected abstract void HandleAdUnitReady(AdUnit adUnit);
	}
}

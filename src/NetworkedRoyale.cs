using UnityEngine;

/// <summary>
/// Deriving from Photon.MonoBehaviour gives this component its photonView property.
/// </summary>
public class NetworkedRoyale : Photon.MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

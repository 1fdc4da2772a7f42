/*
 * Adds a non-convex MeshCollider at start to the object in e and to every object below it.
 */
using UnityEngine;

public class EditorScript : MonoBehaviour {
	public 	GameObject	e;
	void Start () {

		Transform [] objects;
		objects = e.GetComponentsInChildren<Transform> ();
		foreach (Transform g in objects)
		{
			g.gameObject.AddComponent<MeshCollider> ();
			g.gameObject.GetComponent<MeshCollider> ().convex = false;

		}

	}
	void Update () {
	
	}
}

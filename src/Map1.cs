/*
 * Counts how long an object named Pointer stays in this trigger and shows that shared count on a
 * TextMesh every frame.
 */
using UnityEngine;

public class Map1 : MonoBehaviour {
	public GameObject map_count;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		map_count.GetComponent<TextMesh>().text = " " + GlobalVariables.map_one_count;

	}
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.name == "Pointer") {
			// Rises once per physics step while overlapping, not once per entry.
			GlobalVariables.map_one_count ++;  
		}
	}
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player") {
			
		}

	}
}

using UnityEngine;

public class Object_Rotation : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// These three named objects spin about their local forward axis. Every other object spins
		// about its local down axis. Both turn at 25 degrees per second.
		if (this.gameObject.name == "Store_Head_2" || this.gameObject.name == "Store_Head_3" || this.gameObject.name == "Store_Back") {
			this.transform.Rotate (Vector3.forward* Time.deltaTime*25); 
		} else {
			this.transform.Rotate (Vector3.down * Time.deltaTime *25);
		}
	}
}

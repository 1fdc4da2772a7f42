/*
 * Hides or shows one of four menu objects picked by an integer; numbers outside 1 to 4 change
 * nothing.
 */
using UnityEngine;
public class Menus : MonoBehaviour {
	public GameObject Body_Menu;
	public GameObject Head_Menu;
	public GameObject Gun_Menu;
	public GameObject Paintball_Menu;
	public GameObject Part_Menu;
	private Vector3 FalsePos = new Vector3(-80, -85, -11);
	private Vector3 TruePos =  new Vector3(-145, 10, 160);
	private Vector3 PartTruePos = new Vector3 (-145, 0, 30);
	/// <summary>
	/// Here 1 is Body, 2 Head, 3 Paintball and 4 Gun.
	/// </summary>
	public void Close_Menu(int num) {
		if (num == 1) {
			Body_Menu.SetActive (false);
		}
		if (num == 2) {
			Head_Menu.SetActive(false);		
		}
		if (num == 3) {
			Paintball_Menu.SetActive (false);
		}
		if (num == 4) {
			Gun_Menu.SetActive (false);
		}
	}
	/// <summary>
	/// Here 1 is Head, 2 Body, 3 Gun and 4 Paintball, which differs from Close_Menu, so a caller
	/// must pass the number that fits the method it calls.
	/// </summary>
	public void Select_Menu(int num) {
		if (num == 2) {
			Body_Menu.SetActive (true);
		}
		if (num == 1) {
			Head_Menu.SetActive (true);
		}
		if (num == 3) {
			Gun_Menu.SetActive (true);
		}
		if (num == 4) {
			Paintball_Menu.SetActive (true);
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

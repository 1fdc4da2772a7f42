using UnityEngine;
using System;
public class Store_Change_Heads : MonoBehaviour {
	public GameObject headTwo;
	public GameObject headThree;
	public GameObject back;
	private GameObject head2;
	private GameObject head3;
	private GameObject back1;
	public TextMesh headTime;
	private int day;
	// Use this for initialization
	void Start () {
		// Days 17..31 fold onto 1..16 (20 → 4, 31 → 15), so the scene needs Store_Heads_,
		// Store_Heads2_ and Back_ objects numbered 1 to 16.
		day = System.DateTime.Now.Day;
		int modDay = day;
		if(modDay>16){

			modDay -= 16;
		}
		//get the cosmetics from the proper file using modDay - each day of the month has a pre-loaded cosmetic. 
		head2 = GameObject.Find ("Store_Heads_" + modDay);
		head3 = GameObject.Find ("Store_Heads2_" + modDay);
		back1 = GameObject.Find ("Back_" + modDay);

		//update the internal skins
		headTwo.GetComponent<MeshRenderer>().materials = head2.GetComponent<MeshRenderer> ().materials;
		headTwo.GetComponent<MeshFilter>().mesh = head2.GetComponent<MeshFilter>().mesh;
		
		headThree.GetComponent<MeshRenderer>().materials = head3.GetComponent<MeshRenderer>().materials;
		headThree.GetComponent<MeshFilter>().mesh = head3.GetComponent<MeshFilter>().mesh;
		
		
		back.GetComponent<MeshRenderer>().materials = back1.GetComponent<MeshRenderer>().materials;
		back.GetComponent<MeshFilter>().mesh = back1.GetComponent<MeshFilter>().mesh;

		//update the time tracker
		headTime.text = "New Daily Items in:\n " + (23 - System.DateTime.Now.TimeOfDay.Hours) + " Hours " + (60 - System.DateTime.Now.TimeOfDay.Minutes) + " Minutes";
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshes during second 0 of each minute, once per frame for that whole second.
		if (System.DateTime.Now.TimeOfDay.Seconds == 0) {
						headTime.text = "New Daily Items in:\n " + (23 - System.DateTime.Now.TimeOfDay.Hours) + " Hours " + (60 - System.DateTime.Now.TimeOfDay.Minutes) + " Minutes";
				}
	}
}

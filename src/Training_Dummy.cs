/*
 * A dummy that, only in the single-player Snow map, turns each frame to face Target and fires a
 * bullet every two seconds while alive. Its health is held only as the length of the health bar's
 * TextMesh string, and each PaintBall hit shortens it by 8 characters. When the string runs out,
 * the dummy plays its death animation, hides its head and makes its collider a trigger. About five
 * seconds later, Update heals it and moves it to one of nine fixed spawn points.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
public class Training_Dummy : MonoBehaviour {

	public GameObject Target;
	public GameObject bullet_main;
	public Transform bulletSpawn;
	private float count = 0f;
	public AudioSource Hit;
	public int currentPath;
	private Waypoints waypoint;
	// Avatar
	public GameObject avatar;
	public GameObject healthbar;
	public GameObject headMask;
	private bool isDead;
	private float deadTimer;

	void Update() {
		if (GlobalVariables.map == "Snow" && GlobalVariables.playercount == 1) {
			transform.LookAt (Target.transform, Vector3.up);
			
			count += Time.deltaTime;
			// Firing resets count, so shots are spaced just over two seconds apart, and none are
			// fired while dead.
			if (count > 2 && !isDead) {
				Fire(bulletSpawn.transform.position, bulletSpawn.transform.rotation, 35);
				count = 0;
			} 
			// This check comes before the timer increment, so respawn happens on the frame after
			// deadTimer first passes 5.
			if (isDead && deadTimer > 5) {
				deadTimer = 0;
				isDead = false;
				FFArespawn();
			}

			if (isDead) {
				deadTimer += Time.deltaTime;
			}
		}
	}

	void Start() {
		deadTimer = 0;
		isDead = false;
		count = 0;
		currentPath = 18;
		waypoint = new Waypoints("Path_" + currentPath);
	}

	void FindMoveLocation() {
		/**
		 * Picks a random path out of the valid paths
		 * and turns towards it.
		 * */
		waypoint.RemoveAll ();
		List<string> validPaths = waypoint.GetValidPaths ();

		int validPathCount = validPaths.Count;
		int randomIndex = UnityEngine.Random.Range (0, validPathCount);
		string currentpath = validPaths[randomIndex];

		GameObject pathObject = GameObject.Find (currentpath);
		transform.LookAt (pathObject.transform, Vector3.up);
		avatar.transform.rotation = Quaternion.Euler (30, 0, 0);
	}

	public void FFArespawn() {
		Heal ();
		Vector3 spawn1 = new Vector3 (-55.3f, 11.65f, -0.5f);
		Vector3 spawn2 = new Vector3 (13.85f, 2.75f, -16.47f);
		Vector3 spawn3 = new Vector3 (72.05f, 9.47f, -4.98f);
		Vector3 spawn4 = new Vector3 (131.16f, 1.11f, 63.41f);
		Vector3 spawn5 = new Vector3 (104.79f, 0.44f, 133.02f);
		Vector3 spawn6 = new Vector3 (3.06f, 8.07f, 120.04f);
		Vector3 spawn7 = new Vector3 (28.21f, 1.01f, 199.10f);
		Vector3 spawn8 = new Vector3 (-69.64f, 11.63f, 109.81f);
		Vector3 spawn9 = new Vector3 (-62.42f, 1.64f, 39.70f);
		
		// Range(0, 9) with ints returns 0 to 8, one value per spawn branch below, so
		// currentPosition is always replaced.
		UnityEngine.Random.seed = System.DateTime.Now.Millisecond;
		int rnd = UnityEngine.Random.Range (0, 9);
		
		Vector3 currentPosition = Vector3.zero;
		
		if (rnd == 0) {
			currentPosition = spawn1;
		} else if (rnd == 1) {
			currentPosition = spawn2;
		} else if (rnd == 2) {
			currentPosition = spawn3;
		} else if (rnd == 3) {
			currentPosition = spawn4;
		} else if (rnd == 4) {
			currentPosition = spawn5;
		} else if (rnd == 5) {
			currentPosition = spawn6;
		} else if (rnd == 6) {
			currentPosition = spawn7;
		} else if (rnd == 7) {
			currentPosition = spawn8;
		} else if (rnd == 8) {
			currentPosition = spawn9;
		}
		transform.position = currentPosition;
	}

	private void Heal() {
		// Each hit removes 8 characters from this string, so this length sets how many hits the
		// dummy can take.
		healthbar.GetComponent<TextMesh> ().text = "||||||||||||||||||||||||||||||||";
		// Turns off the trigger that hitDummy sets on death, so the dummy collides normally again.
		avatar.GetComponent<BoxCollider> ().isTrigger = false;
		// The head comes back and the death animation is left.
		headMask.SetActive(true);
		avatar.GetComponent<Animator>().Rebind();
	}

	private void hitDummy(int damage) {
		string selfHealth = healthbar.GetComponent<TextMesh> ().text;
		// A hit that takes the last bars kills, so 8 bars left and a hit of 8 is a death.
		if (selfHealth.Length - damage <= 0) {
			/** Player is dead. **/
			selfHealth = "";
			avatar.GetComponent<Animator>().Play("Dealth");
			headMask.SetActive(false);
			// Stops Update from firing and starts deadTimer counting toward the respawn.
			isDead = true;
			avatar.GetComponent<BoxCollider> ().isTrigger = true;
		} else {
			// Keeps the first Length - damage characters, so 20 bars and a hit of 8 leaves 12.
			selfHealth = selfHealth.Substring (0, selfHealth.Length - damage);
		}
		healthbar.GetComponent<TextMesh> ().text = selfHealth;
	}

	void Fire(Vector3 pos, Quaternion dir, int speed) {
		GameObject bullet = Instantiate (bullet_main, pos, dir);
		bullet.GetComponent<Rigidbody> ().velocity = bullet.transform.forward * speed;
		// The bullet is removed after three seconds even if it hits nothing.
		Destroy (bullet, 3.0f);
	}

	void OnCollisionEnter(Collision other) {
		// Matches by exact name, so only instances cloned from a prefab named PaintBall count as
		// hits.
		if(other.gameObject.name == "PaintBall(Clone)") {
			hitDummy(8);
			Hit.Play();
		}
	}	
}

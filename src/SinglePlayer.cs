/*
 * Runs a single-player shooting range. Each frame, Update advances two timers: one spawns a dummy
 * at one of eight fixed points each time it passes the respawn interval, and the other re-enables
 * shooting once the current gun's fire rate has elapsed. A mouse button or the configured key then
 * plays the shot sound and kickback and fires bullets at the gun's speed, unless teleport mode is
 * on. Switch_Guns sets which gun object is active, and every per-gun lookup compares main_gun
 * against those objects by reference. SetLook repaints the gun and the bullet and splat objects,
 * and collisions with paintballs take 2 global health.
 */
using UnityEngine;
using System.Net.Sockets;
using System;
using UnityEngine.UI;
public class SinglePlayer : MonoBehaviour {
	/// <summary>
	/// Switch_Guns sets this per gun; Start leaves it at 0 until a gun is chosen.
	/// </summary>
	private float miss;//Accuracy of the current gun
	/// <summary>
	/// Seconds between dummy spawns; setRespawn replaces it.
	/// </summary>
	private float respawn; //time to wait before spawning a new dummy. Grows over frames
	//Mesh variables for all the guns
	private GameObject main_gun;
	public int coins;
	/// <summary>
	/// Extra sniper parts that SetLook paints with the same materials as the sniper body.
	/// </summary>
	public GameObject Sniper_Mesh_1;
	public GameObject Sniper_Mesh_2;
	public GameObject Sniper_Mesh_3;
	/// <summary>
	/// The four gun objects also act as keys: main_gun is compared to them by reference to pick
	/// fire rate, damage, speed and animation.
	/// </summary>
	public GameObject pistol_gun;
	public GameObject sniper_gun;
	public GameObject smg_gun;
	public GameObject shotgun_gun;
	//shooting variables
	private bool CanShoot;
	public AudioSource shot;
	public AudioSource hit;
	/// <summary>
	/// Seconds since the last shot, compared against Get_Fire_Rate each frame.
	/// </summary>
	private float ShotTime;
	public GameObject bullet_main;
	public GameObject bullet_splat;
	public Transform bulletSpawn;
	//other scene stuff
	public GameObject health;
	public GameObject dummy;
	/// <summary>
	/// Seconds since the last dummy spawn, reset to 0 after each spawn.
	/// </summary>
	private float DummyCount;
	void Start () {
		miss = 0f;
		respawn = 15f;
		coins = 1000;
		// Only the reference is set here; the gun objects keep whatever active state the scene
		// gives them until Switch_Guns runs.
		main_gun = pistol_gun;
		CanShoot = true;
		ShotTime=0f;
		DummyCount = 0;
	}
	void PlayShot(){
		shot.Play ();
	}
	/// <summary>
	/// Minimum seconds between shots. For example, with the SMG at 0.3, Update re-enables shooting
	/// once ShotTime exceeds 0.3 s, so at most about three shots a second; an unmatched gun gets
	/// the pistol's 0.5.
	/// </summary>
	float Get_Fire_Rate(){
		//dynamically return a gun's fire rate
		if (main_gun == smg_gun) {
			return 0.3f;
		}
		if (main_gun == sniper_gun) {
			return 0.9f;
		}
		if (main_gun == pistol_gun) {
			return 0.5f;
		}
		if (main_gun == shotgun_gun) {
			return 1.3f;
		}
		return 0.5f;

	}
	void NPC_Control(){
		//create dummies using pattern located in spawn points
		Vector3 spot1 = new Vector3(297,2.1f,35.8f);
		Vector3 spot2 = new Vector3(360.1f,2.1f,72.9f);
		Vector3 spot3 = new Vector3(412.2f,2.1f,41.6f);
		Vector3 spot4 = new Vector3(426.9f,2.1f,3.6f);
		Vector3 spot5 = new Vector3(417.8f,2.1f,-36.1f);
		Vector3 spot6 = new Vector3(390.1f,2.1f,-84f);
		Vector3 spot7 = new Vector3(262,2.1f,-24.9f);
		Vector3 spot8 = new Vector3(277.7f,2.1f,27.3f);
		// The integer Range excludes its upper bound, so num is 1 to 8 and every spot can be
		// picked; pos is reassigned in every case.
		int num = UnityEngine.Random.Range (1, 9);
		Vector3 pos = new Vector3 ();

		if(num == 1){
			pos = spot1;
		}
		else if(num == 2){
			pos = spot2;
		}
		else if(num == 3){
			pos = spot3;
		}
		else if(num == 4){
			pos = spot4;
		}
		else if(num == 5){
			pos = spot5;
		}
		else if(num == 6){
			pos = spot6;
		}
		else if(num == 7){
			pos = spot7;
		}
		else if(num == 8){
			pos = spot8;
		}
		// Uses the dummy's own rotation, so each dummy faces the same way whichever spot is
		// picked.
		Instantiate (dummy,pos, dummy.transform.rotation);
	}
	void Fire(Vector3 pos, Quaternion dir,int color, int speed){
		// Guns other than the shotgun fire one bullet straight along the spawn's forward axis.
		if(main_gun != shotgun_gun){

				GameObject bullet = Instantiate(bullet_main, pos, dir);
				bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * speed;
				
				// Each bullet is destroyed after 3 s whether or not it hits anything, which bounds
				// how many stay alive.
				Destroy(bullet, 3.0f); 
		}
		else{
			// The shotgun fires three pellets (i = 0, 1, 2) from the same spawn point.
			//modify for shotgun
			for(int i = 0; i <= 2; i++){
				GameObject bullet = Instantiate(bullet_main, pos, dir);
				// Each pellet adds its own offset in [-0.03, 0.03] to every component of forward
				// without renormalizing. For example, (0,0,1) may become (0.02,-0.01,0.98): a
				// slight spread, with a length near 1, so speed stays close to the value given.
				Vector3 dirMod = new Vector3 (bullet.transform.forward.x + UnityEngine.Random.Range(-0.03f,0.03f), bullet.transform.forward.y + UnityEngine.Random.Range(-0.03f,0.03f), bullet.transform.forward.z + UnityEngine.Random.Range(-0.03f,0.03f));
				bullet.GetComponent<Rigidbody>().velocity = dirMod * speed;
				Destroy(bullet, 3.0f);
			}
		}



	}
	/// <summary>
	/// Public, so code outside this class reads the current gun's damage; an unmatched gun gets 10.
	/// </summary>
	public int Get_Bullet_Damage(){
		if (main_gun == smg_gun) {
			return 7;
		}
		if (main_gun == sniper_gun) {
			return 16;
		}
		if (main_gun == pistol_gun) {
			return 10;
		}
		if (main_gun == shotgun_gun) {
			return 7;
		}
		return 10;
	}
	/// <summary>
	/// Units per second, which Fire uses as the velocity multiplier; the sniper's 55 is the
	/// fastest.
	/// </summary>
	int Get_Bullet_Speed(){
		if (main_gun == smg_gun) {
			return 25;
		}
		if (main_gun == sniper_gun) {
			return 55;
		}
		if (main_gun == pistol_gun) {
			return 35;
		}
		if (main_gun == shotgun_gun) {
			return 25;
		}
		return 35;
	}
	/// <summary>
	/// Matching is exact and case-sensitive; an unknown name changes nothing and leaves the
	/// previous gun active.
	/// </summary>
	public void Switch_Guns(string name){
		if (name == "Pistol") {
			smg_gun.SetActive(false);
			sniper_gun.SetActive(false);
			pistol_gun.SetActive(true);
			shotgun_gun.SetActive(false);
			main_gun = pistol_gun;
			miss = 0.1f;
		}
		if (name == "SMG") {
			smg_gun.SetActive(true);
			sniper_gun.SetActive(false);
			pistol_gun.SetActive(false);
			shotgun_gun.SetActive(false);
			main_gun = smg_gun;
			miss = 0.2f;
		}
		if (name == "Sniper") {
			smg_gun.SetActive(false);
			sniper_gun.SetActive(true);
			pistol_gun.SetActive(false);
			shotgun_gun.SetActive(false);
			main_gun = sniper_gun;
			miss = 0.05f;
		}
		if (name == "Shotgun") {
			smg_gun.SetActive(false);
			sniper_gun.SetActive(false);
			pistol_gun.SetActive(false);
			shotgun_gun.SetActive(true);
			main_gun = shotgun_gun;
			miss = 0.4f;
		}
	}
	/// <summary>
	/// gun 1 to 9 picks a coloured gun object and 0 leaves the gun as it is; any other value leaves
	/// gunLook null and the material lookup fails. This paints main_gun, so call it after
	/// Switch_Guns.
	/// </summary>
	public void SetLook(int gun, int paintball){
		GameObject gunLook = null;
		GameObject bulletLook = null;
		GameObject splatLook = null;
		if (gun != 0) {
			if (gun == 1) {
				gunLook = GameObject.Find ("Grey_Gun");	
			}
			if (gun == 2) {
				gunLook = GameObject.Find ("Black_Gun");
			}
			if (gun == 3) {
				gunLook = GameObject.Find ("White_Gun");
			}
			if (gun == 4) {
				gunLook = GameObject.Find ("Red_Gun");
			}
			if (gun == 5) {
				gunLook = GameObject.Find ("Orange_Gun");
			}
			if (gun == 6) {
				gunLook = GameObject.Find ("Yellow_Gun");
			}
			if (gun == 7) {
				gunLook = GameObject.Find ("Green_Gun");
			}
			if (gun == 8) {
				gunLook = GameObject.Find ("Blue_Gun");
			}
			if (gun == 9) {
				gunLook = GameObject.Find ("Purple_Gun");
			}
			Material[] gunMat = gunLook.GetComponent<MeshRenderer> ().materials;
			main_gun.GetComponent<MeshRenderer> ().materials = gunMat;
			if (main_gun == sniper_gun) {
				Sniper_Mesh_1.GetComponent<MeshRenderer> ().materials = gunMat;
				Sniper_Mesh_2.GetComponent<MeshRenderer> ().materials = gunMat;
				Sniper_Mesh_3.GetComponent<MeshRenderer> ().materials = gunMat;
				
			}
			//done painting gun
		}
		if (paintball != 0) {
			// Paintball n looks up the objects named bullet_n and splat_n; both must exist and be
			// active for Find to return them.
			bulletLook = GameObject.Find ("bullet_"+paintball);
			splatLook = GameObject.Find ("splat_"+paintball);
			Material[] bulletMat = bulletLook.GetComponent<MeshRenderer> ().materials;
			// Every bullet Fire instantiates from bullet_main after this carries the new
			// materials.
			bullet_main.GetComponent<MeshRenderer> ().materials = bulletMat;
			Material[] splatMat = splatLook.GetComponent<MeshRenderer> ().materials;
			bullet_splat.GetComponent<MeshRenderer> ().materials = splatMat;
		}
	}
	public void setRespawn(float r){
		respawn = r;
	}
	void Update () {
			// Both timers advance every frame, even while shooting is disabled by teleport mode.
			DummyCount += Time.deltaTime;
			ShotTime += Time.deltaTime;
			if (DummyCount > respawn) {
			NPC_Control ();
			DummyCount = 0f;
			}
			// CanShoot turns true only here and false only on a shot, so a new gun's fire rate
			// takes effect on the next frame.
			if(ShotTime > Get_Fire_Rate()){
				CanShoot = true;
			}
		if (PlayerGlobalVariables.teleportMode == false) {
						// Either mouse button fires; the key counts only when shootType is
						// "keycode".
						if (Input.GetMouseButtonDown (0) || Input.GetMouseButtonDown (1) || (GlobalVariables.shootType == "keycode" && Input.GetKeyDown (GlobalVariables.shootCode))) {
								if (CanShoot) {
										PlayShot ();
			
										int color = 1;
										// The shotgun plays no kickback animation.
										if (main_gun == pistol_gun) {
												main_gun.GetComponent<Animator> ().Play ("kickback");
										} else if (main_gun == smg_gun) {
												main_gun.GetComponent<Animator> ().Play ("kickback2");
										} else if (main_gun == sniper_gun) {
												main_gun.GetComponent<Animator> ().Play ("kickback3");
										}
										Fire (bulletSpawn.transform.position, bulletSpawn.transform.rotation, color, Get_Bullet_Speed ());
										CanShoot = false;
										// Restarts the cooldown that gates the next shot.
										ShotTime = 0;
								}
						}
				}

	}
	void OnCollisionEnter(Collision other){

		// Matches by instance name: Instantiate appends "(Clone)", so only spawned PaintBall
		// copies cost the player 2 health per hit.
		if (other.gameObject.name == "PaintBall(Clone)") {
			PlayerGlobalVariables.health -= 2;
		}
	}
}

/*
 * Drives a dash. While the global mode is "dash" and cancelDash is false, a 40-unit forward
 * raycast places a particle indicator on any Floor-tagged hit. Pressing the dash key then slides
 * the Player object toward a point 2.2 units above the hit for 2 seconds. A cooldown that depends
 * on the networked player's gun blocks another dash until it runs out, and leaving dash mode hides
 * the indicator.
 */
using UnityEngine;

public class UserTeleport : MonoBehaviour
{
		bool hit;
		public GameObject teleportIndicator;
		public GameObject switchTimer;
		public GameObject teleport;
		public GameObject shoot;
		public GameObject dashCollider;
		public GameObject aim;
		ParticleSystem ps;
		private float timer;
		private bool teleportMode;
		private float teleportCooldown;
		private bool teleportBool;
		private bool canSlide;
		private GameObject player;
		RaycastHit hitInfo;
		private TextMesh tm;
		private NetworkedPlayer NetPlayer;//for networking
		private bool switched;
		private Vector3 slideTo;
		private double slideCount;
		private bool dashColliderHit;

		public UserTeleport ()
		{
	
		}

		// Use this for initialization
		void Start ()
		{	
				dashColliderHit = false;
				slideCount = 0;
				canSlide = false;
				switched = false;
				ps = teleportIndicator.GetComponent<ParticleSystem> ();
				NetPlayer = null;
				ps.startColor = Color.green;
				PlayerGlobalVariables.teleportMode = false;
				timer = 0;
				teleportCooldown = 0;
				teleportMode = false;
				player = GameObject.Find ("Player");
	
				slideTo = new Vector3 (0, 0, 0);
	
	
		}

		/// <summary>
		/// Requires GlobalVariables.NetPlayer to be set; an unknown gun returns 0, so the cooldown
		/// clears about one frame after a dash.
		/// </summary>
		float GetSlideCooldown(){
				if(GlobalVariables.NetPlayer.GetGun() == "pistol"){
						return 1.5f;
				}
				if (GlobalVariables.NetPlayer.GetGun () == "smg") {
			
						return 1.0f;

				}
				if (GlobalVariables.NetPlayer.GetGun () == "shotgun") {

						return 1.0f;

				}
				if (GlobalVariables.NetPlayer.GetGun () == "sniper") {
			
				return 2.0f;
			
		}
		return 0f;
		}
		void Update ()
		{
				if (canSlide) {
						if (slideCount >= 2) {
								canSlide = false;
								slideCount = 0;
				} else {
								slideCount = slideCount + Time.deltaTime;
						}

						// Lerp with factor 2·deltaTime closes a fixed share of the remaining gap
						// each frame. At 60 fps that is about 3.3%, leaving roughly e^-4 ≈ 2% of
						// the distance after 2 s, so the slide eases out and may not arrive
						// exactly.
						player.transform.position = Vector3.Lerp (player.transform.position, slideTo, 2 * Time.deltaTime);
				}

				// The cooldown counts only while teleportBool is set, which happens when a dash
				// starts.
				if (teleportBool && teleportCooldown > GetSlideCooldown()) {
						teleportCooldown = 0;
						teleportBool = false;
				} else if (teleportBool) {
						teleportCooldown = teleportCooldown + Time.deltaTime;
				}

				if (PlayerGlobalVariables.mode == "dash" && !PlayerGlobalVariables.cancelDash) {
						checkTeleportCast ();
				} else {
						if (teleportIndicator.activeSelf) {
								teleportIndicator.SetActive (false);
						}
				}
		}


		private void checkTeleportCast ()
		{

				hit = Physics.Raycast (transform.position, transform.forward, out hitInfo, 40f);

				if (hit) {
						if (hitInfo.transform.tag == "Floor") {
								Vector3 aimTemp = hitInfo.point;

								if (teleportIndicator.activeSelf == false && BattleRoyalVariables.playerState!="dropping") {
										teleportIndicator.SetActive (true);
								}

								teleportIndicator.transform.position = new Vector3 (aimTemp.x, aimTemp.y + 0.15f, aimTemp.z);

								// A dash needs the key press, a dashCollider that is not
								// triggered, and no active cooldown.
								if (Input.GetKeyDown (PlayerGlobalVariables.dashCode) && !this.dashCollider.GetComponent<dashCollider>().isTriggered() && !teleportBool) {
										
										slideTo = new Vector3 (aimTemp.x, (aimTemp.y + 2.2f), aimTemp.z);
										canSlide = true;
										slideCount = 0;
										teleportBool = true;
								}
						} else {
								if (teleportIndicator.activeSelf) {
										teleportIndicator.SetActive (false);
					}
				}
				} else {
						if (teleportIndicator.activeSelf) {
								teleportIndicator.SetActive (false);
								// On a raycast miss, hiding the indicator also resets the
								// dashCollider trigger, but only when the indicator was visible.
								this.dashCollider.GetComponent<dashCollider>().switchTrigger(false);
				}
		}
		}
}

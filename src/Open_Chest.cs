/*
 * Runs a loot-crate sequence in which items fall and slow down until one is awarded. Update spawns
 * a randomly coloured clone at a gap that grows while a shared speed falls, and slowGuns keeps
 * every spawned item moving at that speed. When speed reaches zero, the second-to-last spawned
 * item wins. Its colour is appended to a PlayerPrefs list for its category, and a message and
 * particle burst are shown. About seven seconds later TestScene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Open_Chest : MonoBehaviour { 
    private bool Selected = false;
    public GameObject gun;
	public GameObject head;
	public GameObject body;
	public GameObject build;
	public ParticleSystem explode;
	public GameObject text;
    List<GameObject> guns = new List<GameObject>();
	List<GameObject> colors = new List<GameObject>();
    GameObject color;
    private GameObject Chest_Gun;
	private float count;
	private bool start_count;
	private bool SecondProcess;
	/// <summary>
	/// Starts at 2 and loses 0.1 per second, so it reaches zero about 20 seconds in; it also sets
	/// every item's fall speed.
	/// </summary>
	private float speed;
	private float timer;
	/// <summary>
	/// Seconds between spawns; starts at 0.6 and gains the same 0.1 per second that speed loses.
	/// </summary>
	private float spawnTimer;
	private bool alreadyPlayed = false;
	private GameObject wonGun;
	private bool crateFinished = false;
	private float crateTimer;
    // Use this for initialization
    void Start()
    {
		GlobalVariables.unlocked_guns = PlayerPrefs.GetString ("Unlocked_Guns");
		crateFinished = false;
		timer = 0;


			speed = 2;
			spawnTimer = 0.6f;
			alreadyPlayed = false;
			crateTimer = 0;
	}
    // Update is called once per frame
    void Update()
    {
		// Runs only after the prize block below sets crateFinished; clearing it right after
		// LoadScene requests the load once.
		if (crateFinished == true && crateTimer > 7) {
			GlobalVariables.crateFinished = true;
			SceneManager.LoadScene ("TestScene");
			crateFinished = false;
		} else if(crateFinished == true && crateTimer < 7) {
			crateTimer += Time.deltaTime;
		}

		if (timer > spawnTimer && speed > 0.3f) {
			timer = 0;
			GameObject new_gun = CalculateLoot ();
			new_gun.GetComponent<Rigidbody> ().velocity = -(new_gun.transform.up) * speed;
			guns.Add (new_gun);
			// Only items spawned while speed is above 1 get a lifetime of 3.5 spawn gaps. Later
			// ones, including the prize, stay visible until the scene changes.
			if (speed > 1) {
				Destroy (new_gun, 3.5f * spawnTimer);
			}
		} else {
			if (speed == 0.1f) {
				speed = 0;
			} else {
				timer += Time.deltaTime;
			}
		}
		// Both values change by the same amount, so spawnTimer plus speed stays 2.6: at speed 1
		// the gap is 1.6 seconds. Spawning stops once speed falls to 0.3.
		if (speed > 0) {
			spawnTimer += Time.deltaTime / 10;
			speed -= Time.deltaTime / 10;
		} else if (alreadyPlayed == false) {
			string what_won = string.Empty;
			alreadyPlayed = true;
			explode.gameObject.SetActive (true);
			explode.Play ();

			// Example: a clone named Red_Gun-head contains head, so the head key gains -Red and
			// the message names Red. The match is case-sensitive, so the capital Gun in every
			// colour prefix never matches gun.
			if (guns [guns.Count - 2].name.Contains ("build")) {
				PlayerPrefs.SetString ("build", PlayerPrefs.GetString ("build") + "-" + guns [guns.Count - 2].name.Replace ("_Gun-build", string.Empty));
				what_won = "You recieved " + guns [guns.Count - 2].name.Replace ("_Gun-build", string.Empty) + " Painted Building Material!";
				Debug.Log (PlayerPrefs.GetString ("build"));
			} else if (guns [guns.Count - 2].name.Contains ("head")) {
				PlayerPrefs.SetString ("head", PlayerPrefs.GetString ("head") + "-" + guns [guns.Count - 2].name.Replace ("_Gun-head", string.Empty));
				what_won = "You recieved " + guns [guns.Count - 2].name.Replace ("_Gun-head", string.Empty) + " Painted Helmet Skin!";
				Debug.Log (PlayerPrefs.GetString ("head"));
			} else if (guns [guns.Count - 2].name.Contains ("body")) {
				PlayerPrefs.SetString ("body", PlayerPrefs.GetString ("body") + "-" + guns [guns.Count - 2].name.Replace ("_Gun-body", string.Empty));
				what_won = "You recieved " + guns [guns.Count - 2].name.Replace ("_Gun-body", string.Empty) + " Painted Body Skin!";
				Debug.Log (PlayerPrefs.GetString ("body"));
			} else if (guns [guns.Count - 2].name.Contains ("gun")) {
				PlayerPrefs.SetString ("gun", PlayerPrefs.GetString ("gun") + "-" + guns [guns.Count - 2].name.Replace ("_Gun-gun", string.Empty));
				what_won = "You recieved " + guns [guns.Count - 2].name.Replace ("_Gun-gun", string.Empty) + " Painted Gun Skin!";
				Debug.Log (PlayerPrefs.GetString ("gun"));
			}
			text.GetComponent<TextMesh> ().text = what_won;
			text.gameObject.SetActive (true);
			crateFinished = true;
		}
		slowGuns ();

    }
	/// <summary>
	/// Points each item along its negative up axis at the current speed, so items slow with it and
	/// come about to rest once it stops. Destroyed items compare equal to null under Unity's
	/// equality and are skipped, though they stay in the list.
	/// </summary>
	void slowGuns() {
		foreach (GameObject the_gun in guns) {
			if (the_gun != null && the_gun.GetComponent<Rigidbody> ().velocity != -(the_gun.transform.up) * speed) {
				the_gun.GetComponent<Rigidbody> ().velocity = -(the_gun.transform.up) * speed;
			}
		}
	}
    /// <summary>
    /// Integer Random.Range excludes its upper bound, so rand picks one of four types and rand_2
    /// one of eight colours. The clone copies the scene object named after the type and is named
    /// colour plus type, for example Red_Gun-build, which Update later parses.
    /// </summary>
    GameObject CalculateLoot() {
        GameObject Grey = GameObject.Find("Grey_Gun");
        GameObject White = GameObject.Find("White_Gun");
        GameObject Black = GameObject.Find("Black_Gun");
        GameObject Red = GameObject.Find("Red_Gun");
        GameObject Orange = GameObject.Find("Orange_Gun");
        GameObject Yellow = GameObject.Find("Yellow_Gun");
        GameObject Green = GameObject.Find("Green_Gun");
        GameObject Blue = GameObject.Find("Blue_Gun");
        GameObject Purple = GameObject.Find("Purple_Gun");

        int rand = Random.Range(0, 4);
        string body_part_type = string.Empty;
        if (rand == 0) {
            body_part_type = "gun";
        }
        if (rand == 1) {
            body_part_type = "build";
        }
        if (rand == 2) {
            body_part_type = "head";
        }
        if (rand == 3) {
            body_part_type = "body";
        }
        int rand_2 = Random.Range(0, 8);
        if (rand_2 == 0) {
            color = White;
        }
        if (rand_2 == 1) {
            color = Black;
        }
        if (rand_2 == 2) {
            color = Red;
        }
        if (rand_2 == 3) {
            color = Orange;
        }
        if (rand_2 == 4) {
            color = Yellow;
        }
        if (rand_2 == 5) {
            color = Green;
        }
        if (rand_2 == 6) {
            color = Blue;
        }
        if (rand_2 == 7) {
            color = Purple;
        }
        // The colour always comes from the template's second material slot. Only child renderers
        // whose names contain change are repainted: head replaces the whole material, while body,
        // build and gun fill slots 2, 0 and 1.
        Material rig_material = color.GetComponent<MeshRenderer>().materials[1];
        GameObject near_gun = GameObject.Find(body_part_type);
        Vector3 spawn_position = new Vector3(14.79423f, 2.25f, -1.066594f);
        GameObject cloned = Instantiate(near_gun, spawn_position, near_gun.transform.rotation);
        

        MeshRenderer[] array_of_objects = cloned.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer the_object in array_of_objects) {
            if (the_object.gameObject.name.Contains("change")) {
                if (body_part_type == "head") {
                    the_object.material = rig_material;
                }


                if (body_part_type == "body") {
                    Debug.Log(the_object.materials[2].name);
                    the_object.materials [2].CopyPropertiesFromMaterial (rig_material);
                }
                if (body_part_type == "build") {
                    the_object.materials[0].CopyPropertiesFromMaterial (rig_material);
                }
                if (body_part_type == "gun") {
                    the_object.materials[1].CopyPropertiesFromMaterial (rig_material);
                }
                    
            }
        }

        cloned.name = color.name + "-" + body_part_type;
		return cloned;
    }

    /// <summary>
    /// Turns this TextMesh green while the Pointer is inside and white again when it leaves.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "Pointer") {
			this.GetComponent<TextMesh>().color = Color.green;
            Selected = true;
        }
    }
    void OnTriggerExit(Collider other) {
        if (other.gameObject.name == "Pointer") {
			Selected = false;
			this.GetComponent<TextMesh>().color = Color.white;
        }
    }
}

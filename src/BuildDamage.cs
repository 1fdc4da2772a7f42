/*
 * Gives a built piece 100 hit points that paintball hits reduce by type. When they run out it
 * plays the explosion and sound, hides the piece, disables its collider and destroys it a second
 * later.
 */
using UnityEngine;

public class BuildDamage : MonoBehaviour {

    private int damage;
    private bool died;

    public ParticleSystem explosion;

    public AudioSource expSound;
	
	// Use this for initialization
	void Start () {
        damage = 100;
        died = false;
    }
	
	// Update is called once per frame
	void Update () {

        // died stops this from firing again during the second before destruction.
        if(damage <= 0 && !died)
        {
            died = true;
            explosion.Play();
            expSound.Play();
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.GetComponent<BoxCollider>().enabled = false;
            DestroyObject(this.gameObject, 1f);
        }

	}

    void OnCollisionEnter(Collision other)
    {

        // Hits are matched by exact object name. It takes 4 pistol hits, 2 sniper, 3 shotgun or 5
        // assault hits to reach 0.
        if (other.gameObject.name == "PistolPaintBall")
        {
            damage -= 25;
        }
        if(other.gameObject.name == "SniperPaintBall")
        {
            damage -= 50;
        }
        if(other.gameObject.name == "ShotgunPaintBall")
        {
            damage -= 35;
        }
        if (other.gameObject.name == "AssaultPaintBall")
        {
            damage -= 20;
        }

    }
}

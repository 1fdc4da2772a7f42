using UnityEngine;

/// <summary>
/// The bullet is reused rather than destroyed. Any collision freezes and hides it, and it reappears
/// 3 seconds later.
/// </summary>
public class Bullet_Hit : MonoBehaviour {

    public GameObject Splat;    // object that displays splat when bullet hits player
    public GameObject lobby;    // lobby object 
    public GameObject snowMap;  // map object
    public ParticleSystem particleHit; // particle effect that gets activated when the bullet hits player
    public NetworkedPlayer NetPlayer; // receiving script for client

    private bool respawn_bullet; // if respawning the bullet or not
    private float bullet_time; // time until bullet gets reactivated

    private bool singlePlayer;   // boolean to check if singleplayer or not

    public Scoreboard Score;

    void Start()
    {
        respawn_bullet = false;
        bullet_time = 0;

        // enable rigidbudy and mesh renderer 
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<MeshRenderer>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        // bullet_time grows only while waiting and is reset on each collision, so a second hit
        // restarts the full 3 second wait.
        if (respawn_bullet)
        {
            // bring the bullet back after 3 seconds
            if(bullet_time >= 3)
            {
                respawn_bullet = false;

                // activate bullet again
                GetComponent<Rigidbody>().isKinematic = false;
                GetComponent<MeshRenderer>().enabled = true;
            }
            else
            {
                bullet_time += Time.deltaTime;
            }
        }
    }

    // event: Collision
    // A collision occur between the bullet and a specific object
    void OnCollisionEnter(Collision other)
    {
        // if hit player
        if (other.gameObject.name == "Avatar") 
        {
            // The "Avatar" object's parent must carry the NetworkedPlayer that takes the damage.
            GameObject obj = other.gameObject.transform.parent.gameObject;

            NetworkedPlayer p2 = obj.GetComponent<NetworkedPlayer>();
            NetworkedPlayer nplayer = NetPlayer.GetComponent<NetworkedPlayer>();

            // make the particle effect the color of the gun the player is holding
            particleHit.startColor = NetPlayer.GetGunColor();
            particleHit.Play();

            // gun damage
            if (other.collider.GetType().ToString() == "UnityEngine.SphereCollider" && PlayerGlobalVariables.playerMap == "battleRoyale")
            {
                // Damage applies only on the battleRoyale map, and only for these exact collider
                // types, matched by type name. A gun not listed here deals 0.
                int damage = 0;

                if(nplayer.GetGun() == "pistol")
                {
                    damage = 8;
                }

                if(nplayer.GetGun() == "smg")
                {
                    damage = 6;
                }

                if(nplayer.GetGun() == "sniper")
                {
                    damage = 20;
                }

                if(nplayer.GetGun() == "shotgun")
                {
                    damage = 8;
                }

                p2.Damage_Player_Healthbar(nplayer, damage);
            }
            //headshot damage (mostly)
            else if (other.collider.GetType().ToString() == "UnityEngine.CapsuleCollider" && PlayerGlobalVariables.playerMap == "battleRoyale")
            {
                // Capsule hits deal half the sphere damage for every gun, e.g. sniper 10 against
                // 20.
                int damage = 0;

                if (nplayer.GetGun() == "pistol")
                {
                    damage = 4;
                }

                if (nplayer.GetGun() == "smg")
                {
                    damage = 3;
                }

                if (nplayer.GetGun() == "sniper")
                {
                    damage = 10;
                }

                if (nplayer.GetGun() == "shotgun")
                {
                    damage = 4;
                }

                p2.Damage_Player_Healthbar(nplayer, damage);
            }
        }

        // rigidbody velocity is zero and disable the bullet
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        // Any collision stops and hides the bullet, not only a player hit. Kinematic keeps physics
        // from moving it while hidden.
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<MeshRenderer>().enabled = false;

        //enable bullet respawn
        respawn_bullet = true;
        bullet_time = 0;

        // play particle effect
        particleHit.Play();
    }

}

/*
 * Drives an enemy that draws one of four weapon profiles and a random look in Start. It faces and
 * walks toward Target for a set time, then fires paintballs at a fixed interval. Incoming
 * PaintBall clones shorten a text health bar by the damage that Target's SinglePlayer reports.
 * Emptying the bar plays the death animation, makes the avatar collider a trigger and sends
 * SinglePlayer a respawn time that drops by 0.1 s per kill. Start must choose main_gun before
 * SetLook, because SetLook recolours it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPC : MonoBehaviour {

    private string type;
    /// <summary>
    /// Largest random offset added to each axis of a single bullet's direction. Shotgun pellets use
    /// a fixed 0.04 instead.
    /// </summary>
    private float miss;
    private float walkTime;
    /// <summary>
    /// Seconds between shots, not shots per second, so the SMG's value of 1 makes it fire most
    /// often.
    /// </summary>
    private float fireRate;
    private float walkTimer;
    /// <summary>
    /// Respawn delay sent to SinglePlayer on each kill. It starts at 15 and drops by 0.1 each time.
    /// </summary>
    private float respawn;

    public GameObject dummy;

    public GameObject Target;

    public GameObject bullet_main;
    public Transform bulletSpawn;

    private float count;

    public AudioSource Hit;

    public int currentPath;
    private Waypoints waypoint;
    private Vector3 walkDirection;

    public GameObject avatar;

    public GameObject healthbar;

    public GameObject headMask;

    private GameObject main_gun;
    public GameObject Gun_Pistol;
    public GameObject Gun_SMG;
    public GameObject Gun_Sniper;
    public GameObject Gun_Shotgun;

    public GameObject bullet_splat;

    // Picture objectcs
    public GameObject Head;
    public GameObject Body;
    public GameObject nameText;
    public GameObject levelText;

    // Sniper Fixing
    public GameObject Sniper_Mesh_1;
    public GameObject Sniper_Mesh_2;
    public GameObject Sniper_Mesh_3;

    private bool walking;
    private bool isDead;

    private float deadTimer;

    void Update () {

        // The NPC turns toward Target every frame, even while dead, so the local-space forward
        // walk always heads at it.
        transform.LookAt(Target.transform, Vector3.up);

        count += Time.deltaTime;
        // The revive check runs before deadTimer grows. Its return skips walking and firing on the
        // frame that dummy is destroyed.
        if(isDead && deadTimer > 3.5f)
        {
            deadTimer = 0f;
            isDead = false;
            Destroy(dummy);
            walking = false;
            return;
        }

        if (isDead)
        {
            deadTimer += Time.deltaTime;
        }


        if(walking && walkTimer < walkTime)
        {
            // Translate is in local space, and walkDirection is forward, so this walks toward the
            // target at 3 units per second for walkTime seconds.
            transform.Translate( walkDirection * Time.deltaTime * 3f);
            walkTimer += Time.deltaTime;
        }
        else
        {
            // count keeps rising during the walk. A pistol that walked 12 s already has count
            // above its fireRate of 2, so it fires on the first frame after the walk, then every 2
            // s.
            if(count > fireRate && !isDead)
            {
                Fire(bulletSpawn.transform.position, bulletSpawn.transform.rotation, 35);
                count = 0f;
            }

            walking = false;
        }
        if(gameObject.transform.position == Target.transform.position)
        {
            walking = false;
        }
	}

    /// <summary>
    /// An index of 0 leaves that part unchanged. Any other index must name an existing object,
    /// because each GameObject.Find result is used without a check.
    /// </summary>
    public void SetLook(int head, int body, int gun, int paintball)
    {
        GameObject newHead = null;
        GameObject newBody = null;
        GameObject newGun = null;
        GameObject newBullet = null;
        GameObject newSplat = null;

        ///////////////////// GUN /////////////////////////

        if (gun != 0)
        {
            // Gun indices 1 to 9 each pick a coloured gun whose materials are copied. A non-zero
            // index outside that range leaves newGun null.
            if (gun == 1)
            {
                newGun = GameObject.Find("Grey_Gun");
            }
            if (gun == 2)
            {
                newGun = GameObject.Find("Black_Gun");
            }
            if (gun == 3)
            {
                newGun = GameObject.Find("White_Gun");
            }
            if (gun == 4)
            {
                newGun = GameObject.Find("Red_Gun");
            }
            if (gun == 5)
            {
                newGun = GameObject.Find("Orange_Gun");
            }
            if (gun == 6)
            {
                newGun = GameObject.Find("Yellow_Gun");
            }
            if (gun == 7)
            {
                newGun = GameObject.Find("Green_Gun");
            }
            if (gun == 8)
            {
                newGun = GameObject.Find("Blue_Gun");
            }
            if (gun == 9)
            {
                newGun = GameObject.Find("Purple_Gun");
            }
            Material[] newGunMaterial = newGun.GetComponent<MeshRenderer>().materials;
            main_gun.GetComponent<MeshRenderer>().materials = newGunMaterial;

            if (main_gun == Gun_Sniper)
            {
                Sniper_Mesh_1.GetComponent<MeshRenderer>().materials = newGunMaterial;
                Sniper_Mesh_2.GetComponent<MeshRenderer>().materials = newGunMaterial;
                Sniper_Mesh_3.GetComponent<MeshRenderer>().materials = newGunMaterial;
            }
        }

        ///////////////////// PAINTBALL /////////////////////////

        if (paintball != 0)
        {
            // bullet_main is the object Fire clones for each shot, and bullet_splat receives the
            // matching splat materials.
            newBullet = GameObject.Find("bullet_" + paintball);
            newSplat = GameObject.Find("splat_" + paintball);

            Material[] newPaintBullet = newBullet.GetComponent<MeshRenderer>().materials;
            bullet_main.GetComponent<MeshRenderer>().materials = newPaintBullet;

            Material[] newSplatMaterial = newSplat.GetComponent<MeshRenderer>().materials;
            bullet_splat.GetComponent<MeshRenderer>().materials = newSplatMaterial;
        }

        //////////////////// HEAD ///////////////////////////
        if (head != 0)
        {
            GameObject tutorialPicHead = GameObject.Find("TutorialHead");
            newHead = GameObject.Find("head_" + head);
            Material[] headNewMaterials = newHead.GetComponent<MeshRenderer>().materials;
            Head.GetComponent<MeshRenderer>().materials = headNewMaterials;
            Renderer rend = headMask.GetComponent<MeshRenderer>();
            // The new head's second material supplies the accent colour for the mask emission and
            // the name and level text, so each head object needs at least two materials.
            rend.material.SetColor("_EmissionColor", newHead.GetComponent<MeshRenderer>().materials[1].color);
            nameText.GetComponent<TextMesh>().color = newHead.GetComponent<MeshRenderer>().materials[1].color;
            levelText.GetComponent<TextMesh>().color = newHead.GetComponent<MeshRenderer>().materials[1].color;
            Renderer rendt = headMask.GetComponent<Renderer>();
            rendt.material.SetColor("_EmissionColor", newHead.GetComponent<MeshRenderer>().materials[1].color);

            // Both fields are re-pointed at the scene's Player_Level and Player_Name objects. From
            // here on, colouring goes to those objects instead of the ones assigned in the
            // inspector.
            levelText = GameObject.Find("Player_Level");
            nameText = GameObject.Find("Player_Name");

            nameText.GetComponent<TextMesh>().color = newHead.GetComponent<MeshRenderer>().materials[1].color;
            levelText.GetComponent<TextMesh>().color = newHead.GetComponent<MeshRenderer>().materials[1].color;

            tutorialPicHead.GetComponent<MeshRenderer>().materials = headNewMaterials;
        }
        //////////////////// BODY ///////////////////////////
        if (body != 0)
        {
            GameObject tutorialPicBody = GameObject.Find("TutorialChest");
            newBody = GameObject.Find("body_" + body);
            Material[] bodyNewMaterials = newBody.GetComponent<MeshRenderer>().materials;
            Body.GetComponent<MeshRenderer>().materials = bodyNewMaterials;
            tutorialPicBody.GetComponent<MeshRenderer>().materials = bodyNewMaterials;
        }
    }

    void Start ()
    {
        respawn = 15f;
        // Random.Range with ints excludes the upper bound, so t is 0 to 3 and any of the four
        // profiles can be drawn.
        int t = Random.Range(0, 4);
        if(t ==0)
        {
            miss = 0.01f;
            walkTime = 12f;
            fireRate = 2f;
            type = "Pistol";
            main_gun = Gun_Pistol;
        }else if(t == 1)
        {
            miss = 0.04f;
            fireRate = 4f;
            walkTime = 17f;
            type = "Shotgun";
            main_gun = Gun_Shotgun;
        }else if(t == 2)
        {
            miss = 0.02f;
            fireRate = 1f;
            walkTime = 15f;
            type = "SMG";
            main_gun = Gun_SMG;
        }else if(t == 3)
        {
            miss = 0.005f;
            fireRate = 4f;
            walkTime = 8f;
            type = "Sniper";
            main_gun = Gun_Sniper;
        }

        setGun(type);
        walkTimer = 0f;
        // Head and body draw 0 to 6, and gun and paintball draw 0 to 7. Gun colours 8 and 9 never
        // come from here, and a 0 keeps the default look.
        SetLook(Random.Range(0, 7),
            Random.Range(0, 7),
            Random.Range(0, 8),
            Random.Range(0, 8));

        deadTimer = 0f;
        isDead = false;

        walkDirection = Vector3.forward;
        walking = true;
        count = 0f;
        currentPath = 18;
    }

    private void hideGuns()
    {
        Gun_Pistol.SetActive(false);
        Gun_Sniper.SetActive(false);
        Gun_Shotgun.SetActive(false);
        Gun_SMG.SetActive(false);

    }

    /// <summary>
    /// All guns are hidden first, so a string that matches none of the four leaves no gun visible.
    /// </summary>
    private void setGun(string t)
    {
        hideGuns();
        if (t == "Pistol")
        {
            Gun_Pistol.SetActive(true);
        }
        else if (t == "SMG")
        {
            Gun_SMG.SetActive(true);
        }
        else if (t == "Sniper")
        {
            Gun_Sniper.SetActive(true);
        }
        else if (t == "Shotgun")
        {
            Gun_Shotgun.SetActive(true);
        }
    }

    /// <summary>
    /// Refills the health bar text and switches the avatar collider back from trigger mode, undoing
    /// what a kill sets.
    /// </summary>
    private void Heal()
    {
        healthbar.GetComponent<TextMesh>().text = "||||||||||||||||||||||||||||||||";
        avatar.GetComponent<BoxCollider>().isTrigger = false;
    }

    /// <summary>
    /// Health is the length of the bar string. With 20 bars, damage 5 leaves 15, and damage 20
    /// kills.
    /// </summary>
    private void hitDummy(int damage)
    {
        string health = healthbar.GetComponent<TextMesh>().text;
        // A hit that leaves zero characters or fewer kills.
        if(health.Length - damage <= 0)
        {
            
            health = "";
            avatar.GetComponent<Animator>().Play("Dealth");
            headMask.SetActive(false);
            isDead = true;
            walking = false;
            avatar.GetComponent<BoxCollider>().isTrigger = true;
            // The first kill sends 14.9 and leaves respawn at 14.9. The next kill sends 14.8.
            Target.GetComponent<SinglePlayer>().setRespawn(respawn - 0.1f);
            respawn -= 0.1f;

        }
        else
        {
            health = health.Substring(0, health.Length - damage);
        }
        healthbar.GetComponent<TextMesh>().text = health;
    }

    private void Fire(Vector3 pos, Quaternion dir, int speed)
    {

        // An object named Training_Dummy never shoots, whatever its timers say.
        if (gameObject.name != "Training_Dummy")
        {
            if(main_gun != Gun_Shotgun)
            {
                GameObject bullet = Instantiate(bullet_main, pos, dir);
                // Each axis of forward gets its own offset in [-miss, miss] before scaling by
                // speed. For the sniper's 0.005 at speed 35, that is at most 0.175 per axis.
                Vector3 force = new Vector3(bullet.transform.forward.x + Random.Range(-miss, miss),
                                  bullet.transform.forward.y + Random.Range(-miss, miss),
                                  bullet.transform.forward.z + Random.Range(-miss, miss));
                bullet.GetComponent<Rigidbody>().velocity = force * speed;
                Destroy(bullet, 3.0f);

            }else
            {
                // i runs from 0 to 2, so the shotgun fires three pellets, each with its own spread
                // of up to 0.04 per axis.
                for(int i = 0; i <= 2; i++)
                {
                    GameObject bullet = Instantiate(bullet_main, pos, dir);
                    Vector3 force = new Vector3(bullet.transform.forward.x + Random.Range(-0.04f, 0.04f),
                                      bullet.transform.forward.y + Random.Range(-0.04f, 0.04f),
                                      bullet.transform.forward.z + Random.Range(-0.04f, 0.04f));
                    bullet.GetComponent<Rigidbody>().velocity = force * speed;
                    Destroy(bullet, 3.0f);

                }
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {
        // Unity names instantiated copies with a (Clone) suffix, so only spawned PaintBall objects
        // deal damage.
        if (other.gameObject.name == "PaintBall(Clone)")
        {
            hitDummy(Target.GetComponent<SinglePlayer>().Get_Bullet_Damage());
            Hit.Play();
        }
    }

}

/*
 * Runs one player's networked avatar over Photon: the owning client reads fire input, spawns
 * paintballs, tracks health, kills and deaths, and pushes appearance and match state into the
 * shared static classes PlayerGlobalVariables, BattleRoyalVariables and GlobalVariables. Most
 * [PunRPC] methods follow one pattern: apply the change locally, then, only when
 * photonView.isMine, invoke the same RPC on PhotonTargets.Others or OthersBuffered. Receiving
 * copies are not the owner, so they apply the change without sending it on. Health is kept as a
 * text bar of '|' characters whose length is the hit points. Start parents the owner's object
 * under its camera, and OnPhotonSerializeView streams that pose so remote copies can place and
 * smooth their avatars.
 */
using UnityEngine;

public class NetworkedPlayer : Photon.MonoBehaviour
{

    /// <summary>
    /// Set on the owner in Start and cleared by Update once timeOnline passes 3 seconds.
    /// </summary>
    private bool preventFire;

    public GameObject tag;

    public GameObject headMask;
    public GameObject nameText;

    public GameObject levelText;

    public GameObject healthbar;
    /// <summary>
    /// Emission colour of the current paintball material, set by SetLook when a paintball look is
    /// given, or directly through setGunColor.
    /// </summary>
    private Color gunColor;
    /// <summary>
    /// HUD object named Health, looked up only on the owner in Start; its TextMesh mirrors the bar
    /// above the avatar, so only owner-gated code writes to it.
    /// </summary>
    private GameObject health;
    private GameObject headsetMask;

    /// <summary>
    /// Filled by Hide_All_Players and reused by Show_All_Players.
    /// </summary>
    private GameObject[] players;

    public string map;

    //Shot Stuff
    private bool Shot_Count_Bool;
    /// <summary>
    /// Seconds since a hit was shown; Update clears Shot_Count_Bool once this passes 3 and holds it
    /// at 0 while the flag is false.
    /// </summary>
    private float Shot_Count;

    public GameObject PlayerName;
    private bool PlayerDead;

    public AudioSource Paintball_Hit;
    public ParticleSystem explosion;

    /// <summary>
    /// Camera pose received from the owner in OnPhotonSerializeView; remote copies ease the avatar
    /// toward it in Update instead of snapping.
    /// </summary>
    Vector3 correctAvatarPos = Vector3.zero;
    Quaternion correctAvatarRot = Quaternion.identity;

    private string Player_Name;

    private Vector3 redPosition;
    private Vector3 bluePosition;
    private Vector3 telePosition;

    #region Gun Fields
    /// <summary>
    /// Points at whichever of the four gun objects is current; every gun-specific branch compares
    /// it by reference against Gun_Pistol, Gun_SMG, Gun_Sniper and Gun_Shotgun.
    /// </summary>
    private GameObject main_gun;
    public GameObject Gun_Pistol;
    public GameObject Gun_SMG;
    public GameObject Gun_Sniper;
    public GameObject Gun_Shotgun;
    public GameObject Head;
    public GameObject Body;
    public GameObject bullet_main;
    public GameObject bullet_splat;
    public Transform bulletSpawn;
    public GameObject avatar;
    private GameObject Player;
    public Transform playerGlobal;
    public Transform playerLocal;

    //Gun Mesh Set
    public GameObject Sniper_Mesh;
    public GameObject Pistol_Mesh;
    public GameObject SMG_Mesh;
    public GameObject Shotgun_Mesh;

    //Building detector in Battle Royale
    public GameObject buildDetector;
    #endregion

    #region Fireing Controls
    private Quaternion newRotation;
    /// <summary>
    /// Seconds since the last shot; Update sets CanShoot once this exceeds Get_Fire_Rate, and
    /// checkPlayerFire resets it to 0 after firing.
    /// </summary>
    private float ShotTime;
    /// <summary>
    /// Only set true inside owner-only branches (Start and Update), so on remote copies it stays
    /// false and their checkPlayerFire never spawns bullets.
    /// </summary>
    private bool CanShoot;
    #endregion

    #region Particle Effects
    public GameObject Particles;
    #endregion

    #region Handle Stats
    private bool in_hub;
    private string Team;

    /// <summary>
    /// Per-avatar counters kept in step across clients by UpdateKills and UpdateDeaths, which send
    /// absolute values rather than increments.
    /// </summary>
    private int kills;
    private int deaths;

    #endregion

    //In case even the ownning client disconnects for a moment, prevent premature destruction by first running over an update
    private float timeOnline;

    [PunRPC]
    public void SetState(string s)
    {
        // Writes the shared static state; the owner buffers the RPC so a client joining later
        // replays it and sees the same value.
        BattleRoyalVariables.state = s;

        if (photonView.isMine)
        {
            photonView.RPC("SetState", PhotonTargets.OthersBuffered, s);
        }
    }

    [PunRPC]
    public void SetPlayerQueue(int num)
    {
        BattleRoyalVariables.playersInQueue = num;
        if (photonView.isMine)
        {
            photonView.RPC("SetPlayerQueue", PhotonTargets.OthersBuffered, num);
        }
    }

    [PunRPC]
    public void AddPlayerToQueue()
    {
        // Each client increments its own count, and buffering makes a late joiner replay every
        // increment in order, so it reaches the same total.
        BattleRoyalVariables.playersInQueue++;
        if (photonView.isMine)
        {
            photonView.RPC("AddPlayerToQueue", PhotonTargets.OthersBuffered);
        }
    }

    [PunRPC]
    public void UpdateRoyaleTimer(int num)
    {
        // The owner forwards the raw num, not the adjusted value, so each client adds 12000
        // exactly once: num 300 gives 12300 everywhere.
        BattleRoyalVariables.timer = num + 12000;
        if (photonView.isMine)
        {
            photonView.RPC("UpdateRoyaleTimer", PhotonTargets.OthersBuffered, num);
        }

    }

    [PunRPC]
    public void UpdatePlayTimer(int num)
    {
        BattleRoyalVariables.playTimer = num;
        if (photonView.isMine)
        {
            photonView.RPC("UpdatePlayTimer", PhotonTargets.OthersBuffered, num);
        }

    }

    //BUILD MODE
    [PunRPC]
    public void BuildWall(Vector3 pos, Quaternion dir, string col)
    {
        // Clones the scene object named UseableWall at the given pose and turns on the clone's
        // collider.
        GameObject m = GameObject.Find("UseableWall");
        GameObject wall = Instantiate(m, pos, dir);
        BoxCollider boxCol = wall.GetComponent<BoxCollider>();
        boxCol.enabled = true;
        Debug.Log(col);
        // Split with no arguments splits on whitespace and only the first word is used, so a col
        // of Grey selects the scene object Grey_Gun, whose second material colours the piece.
        string[] gun = col.Split();
       
       Material gun_mat =  GameObject.Find(gun[0] + "_Gun").GetComponent<MeshRenderer>().materials[1];
        wall.GetComponent<MeshRenderer>().material = gun_mat;
        // Every built piece removes itself after 60 seconds.
        Destroy(wall, 60);
        if (photonView.isMine)
        {
            // Sent to Others without buffering, so only clients connected at this moment build the
            // piece.
            photonView.RPC("BuildWall", PhotonTargets.Others, pos, dir, col);
        }

    }

    [PunRPC]
    public void BuildFloor(Vector3 pos, Quaternion dir, string col)
    {
        // Same steps as BuildWall, using the UseableFloor template.
        GameObject m = GameObject.Find("UseableFloor");
        GameObject wall = Instantiate(m, pos, dir);
        BoxCollider boxCol = wall.GetComponent<BoxCollider>();
        boxCol.enabled = true;
        string[] gun = col.Split();

        Material gun_mat = GameObject.Find(gun[0] + "_Gun").GetComponent<MeshRenderer>().materials[1];
        wall.GetComponent<MeshRenderer>().material = gun_mat;
        Destroy(wall, 60);
        if (photonView.isMine)
        {
            photonView.RPC("BuildFloor", PhotonTargets.Others, pos, dir, col);
        }
    }

    [PunRPC]
    public void BuildRamp(Vector3 pos, Quaternion dir, string col)
    {
        // Same steps as BuildWall, using the UseableRamp template.
        GameObject m = GameObject.Find("UseableRamp");
        GameObject wall = Instantiate(m, pos, dir);
        BoxCollider boxCol = wall.GetComponent<BoxCollider>();
        boxCol.enabled = true;
        string[] gun = col.Split();

        Material gun_mat = GameObject.Find(gun[0] + "_Gun").GetComponent<MeshRenderer>().materials[1];
        wall.GetComponent<MeshRenderer>().material = gun_mat;
        Destroy(wall, 60);

        if (photonView.isMine)
        {
            photonView.RPC("BuildRamp", PhotonTargets.Others, pos, dir, col);
        }
    }

    public string GetPlayerNameText()
    {
        return PlayerName.GetComponent<TextMesh>().text;
    }

    public void Play_Hit()
    {
        if (photonView.isMine)
        {
            Paintball_Hit.Play();

        }

    }


    /// <summary>
    /// Player is assigned only in the owner's Start, so remote copies get null here.
    /// </summary>
    public GameObject Get_Player()
    {
        if (photonView.isMine)
        {
            return Player;
        }
        else
            return null;
    }
    /// <summary>
    /// Any unmatched main_gun falls back to pistol.
    /// </summary>
    public string GetGun()
    {
        if (main_gun == Gun_Pistol)
        {
            return "pistol";
        }
        else if (main_gun == Gun_SMG)
        {
            return "smg";
        }
        else if (main_gun == Gun_Sniper)
        {
            return "sniper";
        }
        else if (main_gun == Gun_Shotgun)
        {
            return "shotgun";
        }
        return "pistol";
    }

    [PunRPC]
    public void Heal()
    {
        // Restores the bar to its full 20 characters, the maximum that Damage_Player_Healthbar
        // counts down from, and shows the current gun and head mask that death hid.
        healthbar.GetComponent<TextMesh>().text = "||||||||||||||||||||";
        if (main_gun == Gun_Pistol)
        {
            Gun_Pistol.SetActive(true);
        }
        if (main_gun == Gun_SMG)
        {
            Gun_SMG.SetActive(true);
        }
        if (main_gun == Gun_Sniper)
        {
            Gun_Sniper.SetActive(true);

        }
        if (main_gun == Gun_Shotgun)
        {
            Gun_Shotgun.SetActive(true);
        }
        headMask.SetActive(true);

        if (photonView.isMine)
        {
            // The owner releases the input lock that UpdateDeaths set and resets its HUD copy of
            // the bar.
            PlayerGlobalVariables.PlayerLock = false;
            health.GetComponent<TextMesh>().text = "||||||||||||||||||||";
            photonView.RPC("Heal", PhotonTargets.OthersBuffered);
        }
    }

    public Color GetGunColor()
    {
        return gunColor;
    }
    public void setGunColor(Color c)
    {
        gunColor = c;
    }

    public Color GetColor()
    {
        Renderer rend = headMask.GetComponent<Renderer>();

        // Reads the emission colour of the head mask's material, the colour SetHead or SetLook
        // last applied.
        return rend.material.GetColor("_EmissionColor");
    }

    /// <summary>
    /// Remote copies always report false; only the owner's flag is read.
    /// </summary>
    public bool GetPlayerIsDead()
    {
        if (photonView.isMine)
        {
            return PlayerDead;
        }
        else
            return false;
    }



    public void addEXP(int e)
    {
        if (photonView.isMine)
        {
            PlayerGlobalVariables.exp = PlayerGlobalVariables.exp + e;
        }

    }

    public void Add_Kill_Event()
    {
        if (photonView.isMine)
        {
            addKills();
            addEXP(10);
        }
    }

    /// <summary>
    /// Removes damage characters from the bar and returns whether this hit killed the player.
    /// Example: a full 20-character bar with damage 5 leaves 15; damage of 20 or more empties it
    /// and counts as a death.
    /// </summary>
    public bool Damage_Player_Healthbar(NetworkedPlayer killer, int damage)
    {
        string health = healthbar.GetComponent<TextMesh>().text;
        bool dead = false;
        // This lethal check runs on every copy, but addKills and PlayHit both return early unless
        // the killer's view is owned locally, so the kill is credited only where the killer is
        // owned. No kill is credited when one player or fewer is counted.
        if (health.Length - damage <= 0)
        {
            if (GlobalVariables.playercount > 1)
            {
                killer.addKills();
                killer.PlayHit();
            }

        }
        if (photonView.isMine)
        {
            Play_Hit();



            // Re-reads the bar so the owner branch works from the current text.
            health = healthbar.GetComponent<TextMesh>().text;
            //If Player Dead
            if (health.Length - damage <= 0)
            {
                health = string.Empty;
                if (GlobalVariables.playercount > 1)
                {
                    killer.addEXP(10);
                }
                // Increments this avatar's deaths on every client and, through UpdateDeaths, locks
                // the owner's input until Heal runs.
                addDeaths();
                dead = true;



            }


            //Else Still Player Living
            else
            {
                // Keeps the leading characters: length 15 with damage 4 leaves 11.
                health = health.Substring(0, health.Length - damage);
            }

            // The string is empty only when the death branch above ran.
            if (health == string.Empty)
            {
                if (photonView.isMine)
                {
                    respawn_ffa = true;
                }

                if (main_gun == Gun_Pistol)
                {
                    Gun_Pistol.SetActive(false);
                }
                if (main_gun == Gun_SMG)
                {
                    Gun_SMG.SetActive(false);
                }
                if (main_gun == Gun_Sniper)
                {
                    Gun_Sniper.SetActive(false);
                }
                if (main_gun == Gun_Shotgun)
                {
                    Gun_Shotgun.SetActive(false);
                }
                //Play death Animation Here...
                avatar.GetComponent<Animator>().Play("Dealth");

                headMask.SetActive(false);

            }


            healthbar.GetComponent<TextMesh>().text = health;
            // this.health is the HUD object field, shadowed in this method by the local string of
            // the same name.
            this.health.GetComponent<TextMesh>().text = health;
            // Passing the length lets Send_Healthbar_Updates rebuild the bar on other clients and
            // run the explosion and spectate switch when it is 0.
            Send_Healthbar_Updates(health.Length);
            //Save Health So won't lose it after dieing.
            PlayerGlobalVariables.health = health.Length;
        }

        return dead;
    }

    [PunRPC]
    public void Send_Healthbar_Updates(int health)
    {
        // Rebuilds the bar from a count: 3 gives three '|' characters, 0 gives an empty bar.
        string h = string.Empty;
        for (int i = 0; i < health; i++)
        {
            h += "|";
        }
        healthbar.GetComponent<TextMesh>().text = h;


        //Exploding Event
        // If the player does not have health explode.
        if (health == 0)
        {
            if (main_gun == Gun_Pistol)
            {
                Gun_Pistol.SetActive(false);
            }
            if (main_gun == Gun_SMG)
            {
                Gun_SMG.SetActive(false);
            }
            if (main_gun == Gun_Sniper)
            {
                Gun_Sniper.SetActive(false);
            }
            if (main_gun == Gun_Shotgun)
            {
                Gun_Shotgun.SetActive(false);
            }




            //Print explsion partical system and noise
            explosion.Play();
            // Plays the sound attached to the explosion object together with the particles, then
            // hides the avatar.
            explosion.gameObject.GetComponent<AudioSource>().Play();
            avatar.SetActive(false);
            if (photonView.isMine)
            {
                // Only the owner drops its gun, and DropGun buffers the drop to the others, so
                // each client spawns exactly one copy.
                DropGunClient();


                // Switching the stored map to spectate and leaving the queue take the dead owner
                // out of the round.
                PlayerGlobalVariables.playerMap = "BattleRoyaleSpectate";
                PlayerGlobalVariables.cancelDash = true;
                BattleRoyalVariables.inQueue = false;

            }
        }


        if (photonView.isMine)
        {
            photonView.RPC("Send_Healthbar_Updates", PhotonTargets.OthersBuffered, health);
        }
    }

    public void DropGunClient()
    {
        // Maps the current gun to the prefix of a scene template named prefix plus Drop; the SMG
        // uses the Assault prefix, and anything unmatched uses Pistol.
        string gun = string.Empty;
        if (main_gun == Gun_Pistol)
        {
            gun = "Pistol";
        }
        else if (main_gun == Gun_SMG)
        {
            gun = "Assault";
        }
        else if (main_gun == Gun_Sniper)
        {
            gun = "Sniper";
        }
        else if (main_gun == Gun_Shotgun)
        {
            gun = "Shotgun";
        }
        else
        {
            gun = "Pistol";
        }
        // 5 units below the avatar; DropGun lowers it by 1 more, so the drop appears 6 units
        // below.
        Vector3 vectorPos = new Vector3(avatar.transform.position.x, avatar.transform.position.y - 5, avatar.transform.position.z);

        DropGun(gun, vectorPos);
    }

    [PunRPC]
    public void DeleteGun(string gunName, Vector3 pos)
    {
        // Only objects tagged DroppedGuns whose name and exact position both match are removed,
        // after a 0.1 second delay.
        GameObject[] gunArray = GameObject.FindGameObjectsWithTag("DroppedGuns");
        foreach (GameObject gun in gunArray)
        {
            if (gun.name == gunName && gun.transform.position == pos)
            {
                Destroy(gun, 0.1f);
            }
        }
        if (photonView.isMine)
        {
            photonView.RPC("DeleteGun", PhotonTargets.OthersBuffered, gunName, pos);
        }
    }

    public void enableGuns()
    {
        if (main_gun == Gun_Pistol)
        {
            Gun_Pistol.SetActive(true);
        }
        if (main_gun == Gun_SMG)
        {
            Gun_SMG.SetActive(true);
        }
        if (main_gun == Gun_Sniper)
        {
            Gun_Sniper.SetActive(true);
        }
        if (main_gun == Gun_Shotgun)
        {
            Gun_Shotgun.SetActive(true);
        }
    }

    [PunRPC]
    public void DropGun(string playerClass, Vector3 pos)
    {
        // Clones the named template in place and removes the clone after 30 seconds.
        GameObject gun = GameObject.Find(playerClass + "Drop");
        GameObject drop = Instantiate(gun, new Vector3(pos.x, pos.y - 1, pos.z), Quaternion.identity);
        Destroy(drop, 30);
        if (photonView.isMine)
        {
            photonView.RPC("DropGun", PhotonTargets.OthersBuffered, playerClass, pos);
        }
    }


    //Libratorium Switch Guns
    public void Switch_Guns(string name)
    {
        // Maps a gun name to a number from 1 to 4 for the RPC overload; an unrecognised name
        // leaves 0, which matches no branch there, so only the colour is applied.
        int gunNumber = 0;
        if (name == "Pistol")
        {
            Gun_SMG.SetActive(false);
            Gun_Sniper.SetActive(false);
            Gun_Pistol.SetActive(true);
            Gun_Shotgun.SetActive(false);
            main_gun = Gun_Pistol;
            gunNumber = 1;

        }
        else if (name == "SMG")
        {
            Gun_SMG.SetActive(true);
            Gun_Sniper.SetActive(false);
            Gun_Pistol.SetActive(false);
            Gun_Shotgun.SetActive(false);

            main_gun = Gun_SMG;
            gunNumber = 2;
        }
        else if (name == "Sniper")
        {
            Gun_SMG.SetActive(false);
            Gun_Sniper.SetActive(true);
            Gun_Pistol.SetActive(false);
            Gun_Shotgun.SetActive(false);

            main_gun = Gun_Sniper;
            gunNumber = 3;
        }
        else if (name == "Shotgun")
        {
            Gun_SMG.SetActive(false);
            Gun_Sniper.SetActive(false);
            Gun_Shotgun.SetActive(true);
            Gun_Pistol.SetActive(false);
            main_gun = Gun_Sniper;
            gunNumber = 4;
        }
        // If there is no gun color Set, set it to Grey.
        if (PlayerGlobalVariables.gunColor == null)
        {
            // Grey is passed on as the gun colour prefix that SetLook looks up as Grey_Mat.
            Switch_Guns(gunNumber, "Grey");
        }
        else
        {
            Switch_Guns(gunNumber, PlayerGlobalVariables.gunColor);
        }

    }



    /// <summary>
    /// Shows only the chosen gun, points main_gun at it, then recolours it; numbers outside 1 to 4
    /// leave the guns unchanged.
    /// </summary>
    [PunRPC]
    public void Switch_Guns(int gun_num, string gunColor)
    {

        if (gun_num == 1)
        {
            Gun_SMG.SetActive(false);
            Gun_Sniper.SetActive(false);
            Gun_Pistol.SetActive(true);
            Gun_Shotgun.SetActive(false);

            main_gun = Gun_Pistol;

        }
        else if (gun_num == 2)
        {
            Gun_SMG.SetActive(true);
            Gun_Sniper.SetActive(false);
            Gun_Pistol.SetActive(false);
            Gun_Shotgun.SetActive(false);

            main_gun = Gun_SMG;
        }
        else if (gun_num == 3)
        {
            Gun_SMG.SetActive(false);
            Gun_Sniper.SetActive(true);
            Gun_Pistol.SetActive(false);
            Gun_Shotgun.SetActive(false);

            main_gun = Gun_Sniper;
        }
        else if (gun_num == 4)
        {
            Gun_SMG.SetActive(false);
            Gun_Sniper.SetActive(false);
            Gun_Pistol.SetActive(false);
            Gun_Shotgun.SetActive(true);
            main_gun = Gun_Shotgun;
        }

        // Must follow the main_gun assignment, because SetLook colours whichever gun mesh main_gun
        // points at. On the owner SetLook also buffers its own RPC, so two buffered calls go out
        // per switch.
        SetLook(string.Empty, string.Empty, gunColor, string.Empty);
        if (photonView.isMine)
        {
            photonView.RPC("Switch_Guns", PhotonTargets.OthersBuffered, gun_num, gunColor);

        }
    }

    //Returns players current team.
    public string Get_Team()
    {
        return this.Team;
    }

    public int GetKills()
    {
        return this.kills;
    }

    public int GetDeaths()
    {
        return this.deaths;
    }

    [PunRPC]
    public void addDeaths()
    {
        // The owner bumps its saved total and makes the avatar collider a trigger; every copy then
        // increments its counter and hands the absolute value to UpdateDeaths.
        if (photonView.isMine)
        {
            PlayerGlobalVariables.deaths++;
            UpdateBoxCollider(true);
        }
        deaths = deaths + 1;
        UpdateDeaths(deaths);
    }

    [PunRPC]
    public void UpdateDeaths(int d)
    {
        deaths = d;
        if (photonView.isMine)
        {
            // Locks the owner's firing input until Heal clears the lock.
            PlayerGlobalVariables.PlayerLock = true;
            photonView.RPC("UpdateDeaths", PhotonTargets.OthersBuffered, d);
        }
    }

    [PunRPC]
    public void UpdateBoxCollider(bool enable)
    {
        // True makes the avatar's capsule a trigger, which addDeaths applies on death.
        avatar.GetComponent<CapsuleCollider>().isTrigger = enable;

        if (photonView.isMine)
        {
            photonView.RPC("UpdateBoxCollider", PhotonTargets.OthersBuffered, enable);
        }

    }

    [PunRPC]
    public void setPlayerDead(bool b)
    {
        PlayerDead = b;
        if (photonView.isMine)
        {
            photonView.RPC("setPlayerDead", PhotonTargets.OthersBuffered, b);
        }
    }

    public void PlayHit()
    {
        if (photonView.isMine)
        {
            Paintball_Hit.Play();
        }
    }




    public void addKills()
    {
        if (photonView.isMine)
        {
            // Integer division: level 1 earns 10 EXP, level 3 earns 3, and any level above 10
            // earns 0. Start raises a stored level of 0 to 1.
            PlayerGlobalVariables.exp = PlayerGlobalVariables.exp + (10 / PlayerGlobalVariables.level);
            PlayerGlobalVariables.kills++;
            kills = kills + 1;
            UpdateKills(kills);
        }
    }

    [PunRPC]
    public void UpdateKills(int k)
    {
        kills = k;
        if (photonView.isMine)
        {
            photonView.RPC("UpdateKills", PhotonTargets.OthersBuffered, k);
        }
    }

    //Sets and returns players name.
    public string GetName()
    {
        // Each call made on the owner sends a new buffered UpdateName, so callers should not poll
        // this every frame.
        if (photonView.isMine)
        {
            Player_Name = PlayerGlobalVariables.name;

        }
        UpdateName(Player_Name);
        return Player_Name;

    }
	
	[PunRPC]
	public void SetActive(bool b){
		// Toggles the avatar object and buffers the state so late joiners see it.
		avatar.SetActive(b);
		if (photonView.isMine) {
			photonView.RPC("SetActive", PhotonTargets.OthersBuffered, b);
		}
	}

    [PunRPC]
    public void UpdateName(string s)
    {

        Player_Name = s;
        nameText.GetComponent<TextMesh>().text = s;
        if (photonView.isMine)
        {
            photonView.RPC("UpdateName", PhotonTargets.OthersBuffered, s);
        }
    }

    //Local Gun Controls
    //Check ONClient Script for Shoot Functions
    public void Client_Shot()
    {
        if (photonView.isMine)
        {
            // Get_Player returns null off the owner, which is why each of these helpers is gated
            // on isMine.
            Get_Player().GetComponent<Client>().Show_Shot();
            
        }
    }
    public void Client_HideShot()
    {
        if (photonView.isMine)
        {
            Get_Player().GetComponent<Client>().Hide_Shot();
        }
    }
    public void Client_Splat()
    {
        if (photonView.isMine)
        {
            Get_Player().GetComponent<Client>().Play_Splat();
        }
    }

    /// <summary>
    /// Setting Shot_Count_Bool on the victim makes its Update keep the hit visible for about 3
    /// seconds before hiding it.
    /// </summary>
    public void Shot_Player(NetworkedPlayer killed, NetworkedPlayer me)
    {
        me.Play_Hit();
        killed.Shot_Count_Bool = true;
        killed.Play_Hit();
        killed.Client_Shot();
        killed.FFArespawn();
    }

    public void FFArespawn()
    {
    }


    [PunRPC]
    public void SetHead(int head, int num)
    {
        GameObject head_mask;
        if (num == 0)
        {
            // num 0 selects the Store_Heads_ templates and any other value the Store_Heads2_ ones,
            // for example head 4 with num 1 finds Store_Heads2_4.
            head_mask = GameObject.Find("Store_Heads_" + head);
        }
        else
        {
            head_mask = GameObject.Find("Store_Heads2_" + head);
        }
        // The head mask takes the template's second material.
        headMask.GetComponent<Renderer>().material = head_mask.GetComponent<MeshRenderer>().materials[1];

        if (photonView.isMine)
        {
            photonView.RPC("SetHead", PhotonTargets.OthersBuffered, head, num);
        }
    }

    [PunRPC]
    public void SetWall(string col)
    {
        // Stores the build colour from the second material of col plus _Gun; an empty col leaves
        // it untouched. Unlike most RPCs here it is not forwarded to other clients.
        GameObject m = null;
        if (col != string.Empty)
        {
        
            m = GameObject.Find(col + "_Gun");
            PlayerGlobalVariables.BuildColor = m.GetComponent<MeshRenderer>().materials[1];
        }
    }

    /// <summary>
    /// Each non-empty argument names a scene object with the suffix _Mat whose materials are copied
    /// onto that part; an empty argument leaves the part unchanged, which is how Switch_Guns
    /// recolours only the gun.
    /// </summary>
    [PunRPC]
    public void SetLook(string head, string body, string gun, string paintball)
    {
        GameObject head_mask = null;
        GameObject body_mask = null;
        GameObject gun_mask = null;
        GameObject Paintball_Mask = null;

        if (gun != string.Empty)
        {
            gun_mask = GameObject.Find(gun + "_Mat");

            Material[] gun_m = gun_mask.GetComponent<MeshRenderer>().materials;
            // Only the mesh of the current gun receives the materials, so the other three keep
            // their old look.
            if (main_gun == Gun_Sniper)
            {
                Sniper_Mesh.GetComponent<MeshRenderer>().materials = gun_m;
            }
            else if (main_gun == Gun_Pistol)
            {
                Pistol_Mesh.GetComponent<MeshRenderer>().materials = gun_m;
            }
            else if (main_gun == Gun_SMG)
            {
                SMG_Mesh.GetComponent<MeshRenderer>().materials = gun_m;
            }
            else if (main_gun == Gun_Shotgun)
            {
                Shotgun_Mesh.GetComponent<MeshRenderer>().materials = gun_m;
            }

        }

        if (paintball != string.Empty)
        {
            Paintball_Mask = GameObject.Find(paintball + "_Mat");

            Material[] pball_m = Paintball_Mask.GetComponent<MeshRenderer>().materials;

            bullet_main.GetComponent<MeshRenderer>().materials = pball_m;
            // The paintball's second material supplies the emission colour that becomes gunColor
            // and the particle start colour.
            gunColor = Paintball_Mask.GetComponent<MeshRenderer>().materials[1].GetColor("_EmissionColor");
            Particles.GetComponent<ParticleSystem>().startColor = gunColor;
        }

        if (head != string.Empty)
        {
            head_mask = GameObject.Find(head + "_Mat");

            Material[] head_m = head_mask.GetComponent<MeshRenderer>().materials;

            headMask.GetComponent<Renderer>().material = head_m[1];
        }

        if (body != string.Empty)
        {
            body_mask = GameObject.Find(body + "_Mat");

            // Copies properties into slot 2 of the body's existing materials rather than replacing
            // the material array.
            Body.GetComponent<MeshRenderer>().materials[2].CopyPropertiesFromMaterial(body_mask.GetComponent<MeshRenderer>().materials[1]);
        }

        if (photonView.isMine)
        {
            photonView.RPC("SetLook", PhotonTargets.OthersBuffered, head, body, gun, paintball);
        }
    }


    
    /// <summary>
    /// Seconds required between shots per gun: SMG 0.3, Sniper 0.9, Pistol 0.5, Shotgun 0.8,
    /// otherwise 0.5.
    /// </summary>
    private float Get_Fire_Rate()
    {
        if (main_gun == Gun_SMG)
        {
            return 0.3f;
        }
        else if (main_gun == Gun_Sniper)
        {
            return 0.9f;
        }
        else if (main_gun == Gun_Pistol)
        {
            return 0.5f;
        }
        else if (main_gun == Gun_Shotgun)
        {
            return 0.8f;
        }
        return 0.5f;

    }
    /// <summary>
    /// Fire also uses these values to name bullets, so changing a speed here changes the bullet
    /// names too.
    /// </summary>
    private int Get_Bullet_Speed()
    {
        if (main_gun == Gun_SMG)
        {
            return 135;
        }
        else if (main_gun == Gun_Sniper)
        {
            return 255;
        }
        else if (main_gun == Gun_Pistol)
        {
            return 165;
        }
        else if (main_gun == Gun_Shotgun)
        {
            return 225;
        }
        return 165;

    }

    private void Hide_All_Players()
    {
        // FindGameObjectsWithTag returns only active objects, so players already hidden are not
        // captured for Show_All_Players.
        players = GameObject.FindGameObjectsWithTag("NetworkedPlayer");


        foreach (GameObject p in players)
        {
            p.SetActive(false);
        }
        if (photonView.isMine)
        {
            // The owner's own object was hidden by the loop above and is turned back on.
            gameObject.SetActive(true);
        }

            Debug.Log("hide");

    }


    public void Show_All_Players()
    {
        // Relies on the array stored by Hide_All_Players, so Hide_All_Players must run first.
        foreach (GameObject p in players)
        {
            p.SetActive(true);
        }
           
        Debug.Log("show");
    }

    /// <summary>
    /// Set when the owner's bar empties; once respawn_time passes 5 seconds Update calls FFArespawn
    /// every frame while the flag stays set.
    /// </summary>
    private bool respawn_ffa;
    private float respawn_time;
    private void Update()
    {
        if (photonView.isMine)
        {
            // Only the owner advances its timers, cooldowns and hit display.
            timeOnline += Time.deltaTime;
            if (timeOnline > 3f && preventFire)
                preventFire = false;

            if (respawn_ffa)
            {
                if (respawn_time > 5)
                {
                    FFArespawn();
                }
                respawn_time += Time.deltaTime;
            }
            //If a player shot another player, show it for 3 seconds
            Shot_Count = Shot_Count + Time.deltaTime;

            // Past 3 seconds the hit flag drops, and the next check resets the count and hides the
            // shot.
            if (Shot_Count > 3)
            {
                Shot_Count_Bool = false;
            }

            if (Shot_Count_Bool == false)
            {
                Shot_Count = 0;
                Client_HideShot();
            }

            // Example: with the sniper, CanShoot returns only once more than 0.9 seconds have
            // built up since the last shot.
            if (ShotTime > Get_Fire_Rate())
            {
                CanShoot = true;
            }

            ShotTime += Time.deltaTime;
        }

        // Runs on every copy, but remote copies never have CanShoot set, so at most they advance
        // the stage there.
        checkPlayerFire();
        if (!photonView.isMine){
            // Moves a fraction deltaTime*5 of the remaining gap each frame; at 60 frames per
            // second that is about 8 percent per frame.
            avatar.transform.localPosition = Vector3.Lerp(avatar.transform.localPosition, correctAvatarPos, Time.deltaTime * 5);
            avatar.transform.localRotation = Quaternion.Lerp(avatar.transform.localRotation, correctAvatarRot, Time.deltaTime * 5);
		}
    }

    private void checkPlayerFire()
    {


        if (PlayerGlobalVariables.mode == "shoot")
        {


            // Left click, right click or the configured shoot key all fire.
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetKeyDown(PlayerGlobalVariables.shootCode))
            {

                Debug.Log(PlayerGlobalVariables.mode);

                // The first press moves stage 0 to 1 even when the cooldown or lock blocks the
                // shot.
                if (PlayerGlobalVariables.stage == 0)
                {
                    PlayerGlobalVariables.stage = 1;
                }
                // PlayerLock is set by UpdateDeaths on death and cleared by Heal.
                if (CanShoot == true && PlayerGlobalVariables.PlayerLock == false)
                {
                    int color;

                    // Players on neither team fire with color 0.
                    if (GlobalVariables.team_color == TeamColor.RED)
                    {
                        color = TeamColor.RED;
                    }
                    else if (GlobalVariables.team_color == TeamColor.BLUE)
                    {
                        color = TeamColor.BLUE;

                    }
                    else
                    {

                        color = 0;
                    }



                    if (main_gun == Gun_Pistol)
                        main_gun.GetComponent<Animator>().Play("kickback");
                    else if (main_gun == Gun_SMG)
                        main_gun.GetComponent<Animator>().Play("kickback2");
                    else if (main_gun == Gun_Sniper)
                        main_gun.GetComponent<Animator>().Play("kickback3");
                    else if (main_gun == Gun_Shotgun)
                    {
                        main_gun.GetComponent<Animator>().Play("ShotgunShoot");
                    }

                    // While dropping, the recoil animation still plays and the cooldown still
                    // restarts, but no bullet spawns.
                    if (BattleRoyalVariables.playerState != "dropping")
                    {
                        Get_Player().GetComponent<Client>().Play_Shot();


                        if (main_gun != Gun_Shotgun)
                            Fire(bulletSpawn.transform.position, bulletSpawn.transform.rotation, color, Get_Bullet_Speed());
                        else
                        {
                            // Each pellet adds a random offset of up to 0.03 to the x, y and z
                            // parts of the spawn rotation and keeps w. The offsets are drawn on
                            // the firing client and sent inside FireShotgun, so every client
                            // spawns the same spread.
                            Quaternion dir1 = new Quaternion(
                                bulletSpawn.transform.rotation.x + Random.Range(-.03f, .03f),
                                bulletSpawn.transform.rotation.y + Random.Range(-.03f, .03f),
                                bulletSpawn.transform.rotation.z + Random.Range(-.03f, .03f),
                                bulletSpawn.transform.rotation.w
                                );
                            Quaternion dir2 = new Quaternion(
                              bulletSpawn.transform.rotation.x + Random.Range(-.03f, .03f),
                              bulletSpawn.transform.rotation.y + Random.Range(-.03f, .03f),
                              bulletSpawn.transform.rotation.z + Random.Range(-.03f, .03f),
                              bulletSpawn.transform.rotation.w
                              );

                            Quaternion dir3 = new Quaternion(
                              bulletSpawn.transform.rotation.x + Random.Range(-.03f, .03f),
                              bulletSpawn.transform.rotation.y + Random.Range(-.03f, .03f),
                              bulletSpawn.transform.rotation.z + Random.Range(-.03f, .03f),
                              bulletSpawn.transform.rotation.w
                              );

                            FireShotgun(bulletSpawn.transform.position, dir1, dir2, dir3, color, Get_Bullet_Speed());
                        }
                    }

                    // Starts the cooldown that Update ends after Get_Fire_Rate seconds.
                    CanShoot = false;
                    ShotTime = 0;
                }
            }
        }
    }


    [PunRPC]
    private void FireShotgun(Vector3 pos, Quaternion dir1, Quaternion dir2, Quaternion dir3, int color, int speed)
    {
        // Spawns three pellets from one position along the three given rotations and names them
        // all ShotgunPaintBall.
        GameObject go1 = Instantiate(bullet_main, pos, dir1);
        GameObject go2 = Instantiate(bullet_main, pos, dir2);
        GameObject go3 = Instantiate(bullet_main, pos, dir3);
           

        go1.name = "ShotgunPaintBall";
        go2.name = "ShotgunPaintBall";
        go3.name = "ShotgunPaintBall";


        // Sent to Others without buffering; receiving copies are not the owner, so they spawn
        // locally without sending it on.
        if (photonView.isMine)
            photonView.RPC("FireShotgun", PhotonTargets.Others, pos, dir1, dir2, dir3, color, speed);
        
            
        // All pellets share one speed and vanish after 3 seconds.
        go1.GetComponent<Rigidbody>().velocity = go1.transform.forward * speed;
        go2.GetComponent<Rigidbody>().velocity = go2.transform.forward * speed;
        go3.GetComponent<Rigidbody>().velocity = go3.transform.forward * speed;
        Destroy(go1, 3);
        Destroy(go2, 3);
        Destroy(go3, 3);

    }


    [PunRPC]
    private void Fire(Vector3 pos, Quaternion dir, int color, int speed)
    {
        GameObject go = Instantiate(bullet_main, pos, dir);

        // Speed picks the name: 135 gives AssaultPaintBall, 255 SniperPaintBall, 165
        // PistolPaintBall; any other speed keeps the default clone name.
        if (speed == 135)
        {
            go.name = "AssaultPaintBall";
        }
        if (speed == 255)
        {
            go.name = "SniperPaintBall";
        }
        if (speed == 165)
        {
            go.name = "PistolPaintBall";
        }
        if (photonView.isMine)
            photonView.RPC("Fire", PhotonTargets.Others, pos, dir, color, speed);
        go.GetComponent<Rigidbody>().velocity = go.transform.forward * speed;
        Destroy(go, 3);

    }

    public string GetMap()
    {
        return map;
    }

    public void SetMap(string m)
    {
        map = m;
    }

    private void Start()
    {
        if (photonView.isMine)
        {

            // Everything in Start runs only for the owner; remote copies keep their defaults and
            // take their pose from the stream.
            PlayerPrefs.SetInt("Returning", 0);

            // A grant of 100 coins is stored only when the FirstPlay flag is not 1.
            if (PlayerPrefs.GetInt("FirstPlay") != 1)
            {
                PlayerPrefs.SetInt("Coins", 100);
                PlayerPrefs.SetInt("FirstPlay", 1);
            }

            // Looked up by name and later used by Heal and Damage_Player_Healthbar as the HUD
            // health display.
            health = GameObject.Find("Health");


            SetMap("Lobby");

            // Enables the capsule on the building detector for the owner only.
            buildDetector.GetComponent<CapsuleCollider>().enabled = true;

            gameObject.name = "NetworkedPlayer";

            preventFire = true;
            timeOnline = 0f;

            headsetMask = GameObject.Find("HeadSetMask");
            // Registers this copy as the local player for other code that reads
            // GlobalVariables.NetPlayer.
            GlobalVariables.NetPlayer = this;


            Shot_Count = 0;
            Shot_Count_Bool = false;
            in_hub = true;

            main_gun = Gun_Pistol;
            CanShoot = true;
            ShotTime = 0;

            Player = GameObject.Find("Player");

            // Offsets the scene Player by up to 12 units on x and z so spawning players do not
            // overlap.
            Player.transform.Translate(Random.Range(-12f, 12f), 0, Random.Range(-12f, 12f));
            playerGlobal = GameObject.Find("Player").transform;
            playerLocal = playerGlobal.Find("Main Camera");

            // After SetParent, the local pose is zeroed again so this object sits exactly on the
            // camera and follows it.
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.SetParent(playerLocal);
            transform.rotation = playerLocal.rotation;

            transform.localPosition = new Vector3(0, 0, 0);
            // Hides the owner's own head.
            Head.SetActive(false);
            // Applies the default grey gun and wall colours before the head colour is read.
            SetLook(string.Empty, string.Empty, "Grey", string.Empty);

            SetWall("Grey");

            Renderer rend = headMask.GetComponent<Renderer>();
            PlayerGlobalVariables.headcolor = rend.material.GetColor("_EmissionColor");

            PlayerDead = false;

            // Kills and deaths below start at 1 rather than 0 when nothing is stored.
            if (PlayerPrefs.GetInt("EXP") == 0)
            { // if it is the first time opening the game
                PlayerGlobalVariables.exp = 1;
            }
            else
            {
                PlayerGlobalVariables.exp = PlayerPrefs.GetInt("EXP");
            }

            if (PlayerPrefs.GetInt("Level") == 0)
            { // if it is the first time opening the game
                PlayerGlobalVariables.level = 1;
            }
            else
            {
                PlayerGlobalVariables.level = PlayerPrefs.GetInt("Level");
            }

            if (PlayerPrefs.GetInt("Kills") == 0)
            { // if it is the first time opening the game
                PlayerGlobalVariables.kills = 1;
            }
            else
            {
                PlayerGlobalVariables.kills = PlayerPrefs.GetInt("Kills");
            }

            if (PlayerPrefs.GetInt("Deaths") == 0)
            { // if it is the first time opening the game
                PlayerGlobalVariables.deaths = 1;
            }
            else
            {
                PlayerGlobalVariables.deaths = PlayerPrefs.GetInt("Deaths");
            }
        }
    }
	
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		// The owner writes four values and remote copies read them back in the same order, so any
		// change must keep writer and reader matched.
		if (stream.isWriting)
		{
			//We own this player: send the others our data

			stream.SendNext(playerGlobal.position);
			stream.SendNext(playerGlobal.rotation);

			stream.SendNext(playerLocal.localPosition);
			stream.SendNext(playerLocal.localRotation);
		}
		else
		{
			//Network player, receive data
			
			transform.position = (Vector3) stream.ReceiveNext();
			// The root takes the owner's global pose directly, without smoothing.
			transform.rotation = (Quaternion) stream.ReceiveNext();
			// The camera's local pose becomes the target that Update eases the avatar toward.
			correctAvatarPos = (Vector3) stream.ReceiveNext();
			correctAvatarRot = (Quaternion) stream.ReceiveNext();
		}
	}

}

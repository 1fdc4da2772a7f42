/*
 * Places walls, ramps and floors through a trigger volume that touches grid slots. In build mode,
 * OnTriggerStay claims the first overlapping slot of the selected kind and moves the matching
 * preview object onto it. Update then builds through the networked player when the build key is
 * pressed and the preview's CheckBuild says building is allowed. buildMode 0, 1 and 2 select wall,
 * ramp and floor, and previews are parked at the world origin whenever nothing is claimed. Each
 * build costs 2 of 20 energy, which comes back one point at a time.
 */
using UnityEngine;

public class Build : MonoBehaviour
{

    /// <summary>
    /// Wall preview, replaced in Start by the scene object named ActualWall; actualRamp and
    /// actualFloor follow the same rule.
    /// </summary>
    public GameObject actualWall;

    public GameObject actualRamp;

    public GameObject actualFloor;

    private GameObject energyText;

    /// <summary>
    /// Slot currently under the wall preview, or null. The ramp and floor slot fields below work
    /// the same way.
    /// </summary>
    private GameObject tempWall;

    private GameObject tempRamp;

    private GameObject tempFloor;

    /// <summary>
    /// Set once any preview has claimed a slot. It stops other slots being claimed until that slot
    /// is left, built on or cleared.
    /// </summary>
    private bool hovered;

    private NetworkedPlayer netPlayer;

    /// <summary>
    /// 0 for wall, 1 for ramp, 2 for floor.
    /// </summary>
    private int buildMode;

    private string direction;

    private bool reset;

    /// <summary>
    /// Seconds counted toward the next energy point.
    /// </summary>
    private float regenerateEnergy;

    
    // Use this for initialization
    void Start()
    {
        regenerateEnergy = 0;
        energyText = GameObject.Find("Energy");

        reset = false;

        direction = string.Empty;
        buildMode = 0;
        hovered = false;

        tempRamp = null;
        tempFloor = null;

        actualWall = GameObject.Find("ActualWall");
        actualRamp = GameObject.Find("ActualRamp");
        actualFloor = GameObject.Find("ActualFloor");

        netPlayer = GameObject.Find("NetworkedPlayer").GetComponent<NetworkedPlayer>();

        PlayerGlobalVariables.energy = 20;
    }

    /// <summary>
    /// Spends 2 energy and redraws the bar as one "|" per remaining point, so 18 energy shows 18
    /// bars. Callers check that energy is at least 2 first.
    /// </summary>
    void SubtractEnergy()
    {
        PlayerGlobalVariables.energy -= 2;
        string lessEnergy = string.Empty;
        for (int i = 0; i < PlayerGlobalVariables.energy; i++)
        {
            lessEnergy += "|";
        }
        energyText.GetComponent<TextMesh>().text = lessEnergy;
    }

    void RegainEnergy()
    {
        PlayerGlobalVariables.energy++;
        string gainingEnergy = string.Empty;
        for (int i = 0; i < PlayerGlobalVariables.energy; i++)
        {
            gainingEnergy += "|";
        }
        energyText.GetComponent<TextMesh>().text = gainingEnergy;
    }

    // Update is called once per frame
    void Update()
    {

        // One energy point comes back after more than 3 seconds below 20. The timer keeps growing
        // while energy is full, so after the first build from 20, a point returns on the very next
        // frame.
        if (PlayerGlobalVariables.energy < 20 && regenerateEnergy > 3f)
        {
            RegainEnergy();

            regenerateEnergy = 0;
        }
        else
        {
            regenerateEnergy += Time.deltaTime;
        }


        // The structure key cycles 0, 1, 2 and back to 0, while Q, C and X jump straight to wall,
        // ramp and floor. Each switch clears the current preview first, so no slot stays claimed
        // by the old mode.
        if (Input.GetKeyDown(PlayerGlobalVariables.structureCode))
        {
            resetBuild();
            buildMode++;
            reset = false;
            if (buildMode == 3)
            {
                buildMode = 0;
            }
        }
        if (Input.GetKeyDown(KeyCode.Q))
        {
            buildMode = 0;
            resetBuild();
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            resetBuild();
            buildMode = 1;
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            resetBuild();
            buildMode = 2;
        }

        // Leaving build mode clears the previews once; being in build mode arms it again.
        if (!reset && (PlayerGlobalVariables.mode != "build"))
        {
            resetBuild();
            reset = true;
        }
        else if (PlayerGlobalVariables.mode == "build")
        {
            reset = false;
        }


        // Building only works while the player stands below a height of 120. Each kind also needs
        // its preview on a slot, a CheckBuild that allows building, and at least 2 energy.
        if (GlobalVariables.NetPlayer.Get_Player().gameObject.transform.position.y < 120f)
        {
            if ((buildMode == 0) && (Input.GetKeyDown(PlayerGlobalVariables.buildCode))
                && (hovered == true) && (tempWall != null) && (actualWall.GetComponent<CheckBuild>().getBuild() == true)
                && (PlayerGlobalVariables.energy >= 2))
            {
                SubtractEnergy();
                //build the wall with the selected color and the set rotation
                netPlayer.BuildWall(actualWall.transform.position, actualWall.transform.rotation, PlayerGlobalVariables.BuildColor.ToString());

                // After a build the preview is parked at the origin and the slot released, so the
                // next OnTriggerStay can claim a new one.
                actualWall.transform.position = Vector3.zero;
                tempWall = null;
                hovered = false;
            }
            if ((buildMode == 1) && Input.GetKeyDown(PlayerGlobalVariables.buildCode)
                && (hovered == true) && (tempRamp != null) && (actualRamp.GetComponent<CheckBuild>().getBuild() == true)
                && (PlayerGlobalVariables.energy >= 2))
            {
                SubtractEnergy();
                //Build the Ramp with the selected color and the set rotation
                netPlayer.BuildRamp(actualRamp.transform.position, actualRamp.transform.rotation, PlayerGlobalVariables.BuildColor.ToString());

                actualRamp.transform.position = Vector3.zero;
                tempRamp = null;
                hovered = false;
            }
            if ((buildMode == 2) && Input.GetKeyDown(PlayerGlobalVariables.buildCode)
                && (hovered == true) && (tempFloor != null) && (actualFloor.GetComponent<CheckBuild>().getBuild() == true)
                && (PlayerGlobalVariables.energy >= 2))
            {
                SubtractEnergy();
                //Build the floor with the selected color and the set rotation
                netPlayer.BuildFloor(actualFloor.transform.position, actualFloor.transform.rotation, PlayerGlobalVariables.BuildColor.ToString());

                actualFloor.transform.position = new Vector3(0, 0, 0);
                tempFloor = null;
                hovered = false;
            }
        }
    }

    /// <summary>
    /// Parks all three previews at the world origin and releases any claimed slot. It runs on mode
    /// changes and when the player leaves build mode.
    /// </summary>
    private void resetBuild()
    {
        actualRamp.transform.position = new Vector3(0, 0, 0);
        actualWall.transform.position = new Vector3(0, 0, 0);
        actualFloor.transform.position = new Vector3(0, 0, 0);
        tempRamp = null;
        tempWall = null;
        tempFloor = null;
        hovered = false;
    }

    /// <summary>
    /// Claims the first overlapping slot whose name matches the current mode and copies its
    /// position. Walls and floors also copy its rotation, while ramps take their rotation from the
    /// camera direction.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (PlayerGlobalVariables.mode == "build")
        {
            if ((buildMode == 0) && other.gameObject.name.Contains("Wall")
                            && (hovered == false) && (tempWall == null))
            {
                tempWall = other.gameObject;
                actualWall.transform.position = tempWall.transform.position;
                actualWall.transform.rotation = tempWall.transform.rotation;

                hovered = true;
            }
            if ((buildMode == 1) && other.gameObject.name.Contains("Ramp")
                && (hovered == false) && (tempRamp == null))
            {
                tempRamp = other.gameObject;
                actualRamp.transform.position = tempRamp.transform.position;
                // Ramps get a pitch of -45 degrees and a yaw chosen from the camera's facing
                // quarter.
                string direct = calculateDirection();
                if (direct == "left")
                {
                    actualRamp.transform.eulerAngles= new Vector3(-45, -90, 0);
                }
                else if(direct == "right")
                {
                    actualRamp.transform.eulerAngles = new Vector3(-45, 90, 0);
                }
                else if (direct == "forward")
                {
                    actualRamp.transform.eulerAngles = new Vector3(-45, 0, 0);
                }
                else if (direct == "backward")
                {
                    actualRamp.transform.eulerAngles = new Vector3(-45, 180, 0);
                }
                
                hovered = true;
            }
            if ((buildMode == 2) && other.gameObject.name.Contains("Floor")
                && (hovered == false) && (tempFloor == null))
            {
                tempFloor = other.gameObject;
                actualFloor.transform.position = tempFloor.transform.position;
                actualFloor.transform.rotation = tempFloor.transform.rotation;


                hovered = true;
            }
            
        }
      
    }

    /// <summary>
    /// Leaving the claimed slot releases it and parks that mode's preview. Exits of any other
    /// object are ignored.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if ((buildMode == 0) && other.gameObject == tempWall)
        {
            hovered = false;
            tempWall = null;
            actualWall.transform.position = new Vector3(0, 0, 0);
        }
        if ((buildMode == 1) && other.gameObject == tempRamp)
        {
            hovered = false;
            tempRamp = null;
            actualRamp.transform.position = new Vector3(0, 0, 0);
        }
        if ((buildMode == 2) && other.gameObject == tempFloor)
        {
            hovered = false;
            tempFloor = null;
            actualFloor.transform.position = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Maps camera yaw to a quarter: below 45 or above 315 is backward, 45 to 135 is left, 135 to
    /// 225 is forward, and the rest is right. For example, yaw 100 gives left, which turns the ramp
    /// to (-45, -90, 0). The result is also stored in the direction field.
    /// </summary>
    private string calculateDirection()
    {
        float yaw = GameObject.Find("Main Camera").transform.eulerAngles.y;
        if ((yaw >= 0 && yaw < 45) ||
            (yaw <= 360 && yaw > 315))
        {
            direction = "backward";
        }
        else if (yaw >= 45 && yaw < 135)
        {
            direction = "left";
        }
        else if (yaw >= 135 && yaw < 225)
        {
            direction = "forward";
        }
        else
        {
            direction = "right";
        }

        return direction;
    }
}

/*
 * Sits on each corner trigger of a build preview and tells its CheckBuild whether that corner
 * overlaps anything other than the pointer, build detector or battle royale controller. CheckBuild
 * then decides from pairs of triggered corners whether building is allowed.
 */
using UnityEngine;

public class CheckBuildColliders : MonoBehaviour
{
    public CheckBuild ActualRamp;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name != "Pointer" && other.gameObject.name != "BuildDetector" && other.gameObject.name != "BattleRoyaleController")
        {

            // The corner is chosen from this object's own name, tested in the order tr, tl, br,
            // bl, so a name containing more than one of these takes the first match.
            if (gameObject.name.Contains("tr"))
            {
                ActualRamp.setCollide("trs", "triggered");
            }
            else if (gameObject.name.Contains("tl"))
            {
                ActualRamp.setCollide("tls", "triggered");
            }
            else if (gameObject.name.Contains("br"))
            {
                ActualRamp.setCollide("brs", "triggered");
            }
            else if (gameObject.name.Contains("bl"))
            {
                ActualRamp.setCollide("bls", "triggered");
            }
        }

        
    }

    /// <summary>
    /// Any one qualifying object leaving marks the corner nottriggered, even if another still
    /// overlaps. The next OnTriggerStay from that remaining object marks it triggered again.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name != "Pointer" && other.gameObject.name != "BuildDetector" && other.gameObject.name != "BattleRoyaleController")
        {
            if (gameObject.name.Contains("tr"))
            {
                ActualRamp.setCollide("trs", "nottriggered");
            }
            else if (gameObject.name.Contains("tl"))
            {
                ActualRamp.setCollide("tls", "nottriggered");
            }
            else if (gameObject.name.Contains("br"))
            {
                ActualRamp.setCollide("brs", "nottriggered");
            }
            else if (gameObject.name.Contains("bl"))
            {
                ActualRamp.setCollide("bls", "nottriggered");
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// Tells whether a preview piece may be built. Corner triggers report "triggered" through
/// setCollide, and any two triggered corners allow building; all six pairs are listed.
/// </summary>
public class CheckBuild : MonoBehaviour
{

    //Required colliders to build
    public Collider tl, tr, br, bl;

    //States for if collider is triggered
    public string tls, trs, bls, brs;

    //material color of rampcheck or wall check
    private Material col;

    //bool if rampcheck/wallcheck is ready to build
    private bool canBuild;

    //bool if ramp/wall has already built a structure
    private bool built;

    // Use this for initialization
    void Start()
    {
        canBuild = false;
        built = false;
        col = GetComponentInChildren<Renderer>().material;
    }

    public bool getBuild()
    {
        return canBuild;
    }
    public void setBuild(bool b)
    {
        built = b;
    }

    /// <summary>
    /// Unknown keys are ignored.
    /// </summary>
    public void setCollide(string obj, string t)
    {
        if (obj == "tls")
        {
            tls = t;
        }
        else if (obj == "trs")
        {
            trs = t;
        }
        else if (obj == "brs")
        {
            brs = t;
        }
        else if (obj == "bls")
        {
            bls = t;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Green or red emission mirrors canBuild. After setBuild(true), dropping below two
        // triggered corners destroys this component, not its GameObject.
        if ((bls == "triggered" && brs == "triggered") ||
            (bls == "triggered" && tls == "triggered") ||
            (brs == "triggered" && trs == "triggered") ||
            (brs == "triggered" && tls == "triggered") ||
            (bls == "triggered" && trs == "triggered") ||
            (tls == "triggered" && trs == "triggered"))
        {
            if (!built)
            {
                //can build green color
                //DarkGreen.
                canBuild = true;
                col.SetColor("_EmissionColor", new Color(0.1520687f, 0.3382353f, 0.1367864f));
            }
        }
        else
        {
            if (!built)
            {
                //cant build - red color.
                canBuild = false;
                col.SetColor("_EmissionColor", new Color(0.3382353f, 0.1367864f, 0.1367864f));
            }
            else
            {
                DestroyObject(this);
            }
        }
    }
}

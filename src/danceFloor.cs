/*
 * Makes a floor tile bob and change colour. Every frame, hover moves it between local heights 83.2
 * and 84.2 at 0.8 units per second. Every 0.88 seconds, danceChange gives each child MeshRenderer
 * the shared materials of a random object named Dance_1 to Dance_4. The GameObject's name must be
 * an integer: even names start moving up and odd ones down.
 */
using UnityEngine;

public class danceFloor : MonoBehaviour
{
    private float startTime;
    private float actualTime;
    private float rand;
    private float rand2;
    private string dir;

    // Use this for initialization
    void Start()
    {
        startTime = rand;
        actualTime = 0;
        // Int32.Parse throws a FormatException if the object name is not a whole number.
        if (System.Int32.Parse(this.gameObject.name) % 2 == 0)
        {
            dir = "up";
        }
        else
        {
            dir = "down";
        }
    }

    // Update is called once per frame
    void Update()
    {
        actualTime += Time.deltaTime;
        if (actualTime >= 0.88f)
        {
            danceChange();
            actualTime = 0;
        }
        if (System.Int32.Parse(this.gameObject.name) % 2 == 0)
        {
            hover();
        }
        else
        {
            hover();
        }
    }

    void danceChange()
    {
        MeshRenderer[] rs = GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer r in rs)
        {
            // The integer overload of Range excludes its upper bound, giving 1 to 4.
            int rand = UnityEngine.Random.Range(1, 5);
            // The shared materials are swapped, so no new material copies are made.
            Material[] mats = GameObject.Find("Dance_" + rand).GetComponent<MeshRenderer>().sharedMaterials;

            r.sharedMaterials = mats;
        }
    }

    void hover()
    {
        if (dir == "up")
        {
            if (this.transform.localPosition.y <= 84.2)
            {
                this.transform.Translate(Vector3.up * Time.deltaTime * 0.8F);
                // The step can overshoot 84.2 slightly before the direction flips; rising from
                // 83.2 takes about 1.25 seconds.
                if (this.transform.localPosition.y >= 84.2)
                {
                    dir = "down";
                }
                return;
            }
        }

        if (dir == "down")
        {
            if (this.transform.localPosition.y >= 83.2)
            {
                this.transform.Translate(Vector3.down * Time.deltaTime * 0.8f);
                if (this.transform.localPosition.y <= 83.2)
                {
                    dir = "up";
                }
            }
        }
    }

}

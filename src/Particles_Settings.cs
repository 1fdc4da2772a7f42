/*
 * Makes this text label a toggle for four particle objects. While the object named Pointer is
 * inside its trigger, a mouse click or the GlobalVariables.Shoot key switches the label between
 * its ON and OFF texts and shows or hides all four objects. The label's renderer and collider are
 * switched on once more than four seconds have passed since Start, and again on every frame after
 * that.
 */
using UnityEngine;

public class Particles_Settings : MonoBehaviour {

    private GameObject Name_Field;
    private bool Selected;
    private string Name_Field_Text;

    public GameObject particle1;
    public GameObject particle2;
    public GameObject particle3;
    public GameObject particle4;
    private float count;

    void Start()
    {
        Selected = false;
        gameObject.name = "";
        count = 0f;
    }

    void Update()
    {
        count += Time.deltaTime;
        if (count > 4f)
        {
            GetComponent<MeshRenderer>().enabled = true;
            GetComponent<BoxCollider>().enabled = true;
        }

        if ((Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(0) ||
            (GlobalVariables.Shoot != null && Input.GetKeyDown(GlobalVariables.Shoot))))
        {
            if (Selected)
            {
                // The label text itself holds the state. Only the two exact strings are
                // recognised, so any other text makes shots do nothing.
                if (GetComponent<TextMesh>().text == "OFF (Shoot to Change)")
                {
                    GetComponent<TextMesh>().text = "ON (Shoot to Change)";
                    GetComponent<TextMesh>().color = Color.green;
                    particle1.SetActive(true);
                    particle2.SetActive(true);
                    particle3.SetActive(true);
                    particle4.SetActive(true);
                }else if(GetComponent<TextMesh>().text == "ON (Shoot to Change)")
                {
                    GetComponent<TextMesh>().text = "OFF (Shoot to Change)";
                    GetComponent<TextMesh>().color = Color.red;
                    particle1.SetActive(false);
                    particle2.SetActive(false);
                    particle3.SetActive(false);
                    particle4.SetActive(false);
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Pointer")
        {
            Selected = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Pointer")
        {
            Selected = false;
        }
    }
}

/*
 * Makes a text label act as a gun picker. While the pointer is inside the label, a mouse click or
 * the Shoot key activates the gun object named by the label's text and deactivates the other two.
 */
using UnityEngine;

public class Gun_Selection : MonoBehaviour {

    public GameObject pistol;
    public GameObject smg;
    public GameObject sniper;
    private bool Selected;

    // Use this for initialization
    void Start () {
        Selected = false;
	}
	
	// Update is called once per frame
	void Update () {
        // The keyboard check is skipped when no Shoot key name is set.
        if (Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(0) || (GlobalVariables.Shoot != null && Input.GetKeyDown(GlobalVariables.Shoot)))
        {
            if (Selected == true)
            {
				// Only the texts Pistol, Sniper and SMG do anything; any other label leaves all
				// three guns as they are.
				if (GetComponent<TextMesh>().text == "Pistol")
				{
					pistol.SetActive(true);
					smg.SetActive (false);
					sniper.SetActive (false);
				}
				if (GetComponent<TextMesh>().text == "Sniper")
				{
					pistol.SetActive(false);
					smg.SetActive (false);
					sniper.SetActive (true);
				}
				if (GetComponent<TextMesh>().text == "SMG")
				{
					pistol.SetActive(false);
					smg.SetActive (true);
					sniper.SetActive (false);
				}
            }
        }
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Pointer")
        {
            // Green text marks the label as the one a click will apply.
            GetComponent<TextMesh>().color = Color.green;
            Selected = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Pointer")
        {
            GetComponent<TextMesh>().color = Color.white;
            Selected = false;
        }
    }
}

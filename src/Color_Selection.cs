/*
 * Lets the pointer pick a head or body color for a preview model. The trigger callbacks highlight
 * this swatch with green emission and mark it selected. While it is selected, a mouse button or
 * the shoot key runs Check_Name, which maps the object's name to a color index, applies it through
 * SetLook and saves it in PlayerPrefs under head or body.
 */
using UnityEngine;

public class Color_Selection : MonoBehaviour {
	private bool Selected;
	/// <summary>
	/// Emission color in place before the green highlight; it is restored on exit.
	/// </summary>
	private Color savedEmission;
	private float timer;

	public GameObject headMask;
	public GameObject nameText;
	public GameObject levelText;

    void Start()
    {
        Selected = false;
    }
		// Update is called once per frame
		void Update()
	{
		if (Selected == true) {
			// The shoot key counts only when the shoot type is keycode; either mouse button always
			// counts.
			if (Input.GetMouseButtonDown (1) || Input.GetMouseButtonDown (0) || (GlobalVariables.shootType == "keycode" && Input.GetKeyDown (GlobalVariables.shootCode))) {
					Check_Name (this.name);
				}
		}
	}

	private void Check_Name(string name)
	{
		// Colors map to indexes 1 to 8 in the order Purple, Blue, Red, Orange, Green, Yellow,
		// Pink, White. For example, Red_Head calls SetLook(3, 0, 0, 0) and stores 3. Names that
		// match no case change nothing.
		if (name == "Purple_Head")
		{
			SetLook (1, 0, 0, 0);
			PlayerPrefs.SetInt ("head", 1);
		}
		else if (name == "Blue_Head")
		{
			SetLook (2, 0, 0, 0);
			PlayerPrefs.SetInt ("head", 2);
		}
		else if (name == "Red_Head")
		{
			SetLook (3, 0, 0, 0);
			PlayerPrefs.SetInt ("head", 3);
		}
		else if (name == "Orange_Head")
		{
			SetLook (4, 0, 0, 0);
			PlayerPrefs.SetInt ("head", 4);
		}
		else if (name == "Green_Head")
		{
			SetLook (5, 0, 0, 0);
			PlayerPrefs.SetInt ("head", 5);
		}
		else if (name == "Yellow_Head")
		{
			SetLook (6, 0, 0, 0);
			PlayerPrefs.SetInt ("head", 6);
		}
		else if (name == "Pink_Head")
		{
			SetLook (7, 0, 0, 0);
			PlayerPrefs.SetInt ("head", 7);
		}	
		else if (name == "White_Head")
		{
			SetLook (8, 0, 0, 0);
			PlayerPrefs.SetInt ("head", 8);
		}

		// Body uses the same indexes in the second argument, so one name can set at most one head
		// and one body.
		if (name == "Purple_Body")
		{
			SetLook (0, 1, 0, 0);
			PlayerPrefs.SetInt ("body", 1);
		}
		else if (name == "Blue_Body")
		{
			SetLook (0, 2, 0, 0);
			PlayerPrefs.SetInt ("body", 2);
		}
		else if (name == "Red_Body")
		{
			SetLook (0, 3, 0, 0);
			PlayerPrefs.SetInt ("body", 3);
		}
		else if (name == "Orange_Body")
		{
			SetLook (0, 4, 0, 0);
			PlayerPrefs.SetInt ("body", 4);
		}
        else if (name == "Yellow_Body")
        {
            SetLook(0, 6, 0, 0);
            PlayerPrefs.SetInt("body", 6);
        }
        else if (name == "Green_Body")
        {
            SetLook(0, 5, 0, 0);
            PlayerPrefs.SetInt("body", 5);
        }
        else if (name == "Pink_Body")
        {
            SetLook(0, 7, 0, 0);
            PlayerPrefs.SetInt("body", 7);
        }
        else if (name == "White_Body")
        {
            SetLook(0, 8, 0, 0);
            PlayerPrefs.SetInt("body", 8);
        }
		
	}

	/// <summary>
	/// An index of 0 leaves that slot as it is. Otherwise a template object named head_ or body_
	/// plus the index supplies the materials; index 2 reads head_2.
	/// </summary>
	public void SetLook(int head, int body, int gun, int paintball)
	{
		GameObject head_mesh = null;
		GameObject chest_mesh = null;
		if (head != 0)
		{
			GameObject Head = GameObject.Find ("TutorialHead");
			head_mesh = GameObject.Find ("head_" + head);
            Renderer rend = headMask.GetComponent<MeshRenderer>();
            // The color of the template's second material tints the head mask emission and both
            // text labels before the whole material array is copied to the preview head.
            rend.material.SetColor("_EmissionColor", head_mesh.GetComponent<MeshRenderer>().materials[1].color);
            nameText.GetComponent<TextMesh>().color = head_mesh.GetComponent<MeshRenderer>().materials[1].color;
            levelText.GetComponent<TextMesh>().color = head_mesh.GetComponent<MeshRenderer>().materials[1].color;
            Material[] mat = head_mesh.GetComponent<MeshRenderer> ().materials;
			Head.GetComponent<MeshRenderer> ().materials = mat;
		}
		if (body != 0)
		{
			GameObject Chest = GameObject.Find ("TutorialChest");
			chest_mesh = GameObject.Find ("body_" + body);
			Material[] mat = chest_mesh.GetComponent<MeshRenderer> ().materials;
			Chest.GetComponent<MeshRenderer> ().materials = mat;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Pointer")
		{
			Renderer rend = GetComponent<Renderer> ();
			// Renderer.material gives this object its own material instance, so the saved and
			// restored emission affect only this swatch.
			savedEmission = rend.material.GetColor ("_EmissionColor");
			rend.material.SetColor ("_EmissionColor", Color.green);
			Selected = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "Pointer")
		{
			Renderer rend = GetComponent<Renderer> ();
			rend.material.SetColor ("_EmissionColor", savedEmission);
			Selected = false;
		}
	}
}

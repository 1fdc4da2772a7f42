/*
 * Runs a menu that players use by moving a pointer trigger onto objects tagged Clickable and
 * pressing the shoot key. The trigger callbacks record one selected object and tint its text.
 * Update waits for the key, and useSelected acts on the object's name: it buys items with the
 * Coins value kept in PlayerPrefs, changes the networked player's gun or colors, or leaves for
 * another scene. Start turns the Cardboard VR device back on when a Returning flag was left set,
 * and SwitchTo2D turns VR off before the purchase scene loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.VR;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Class : MonoBehaviour {

	private NetworkedPlayer netplayer;
	/// <summary>
	/// Text color the selected object had before it was tinted cyan; it is put back on trigger
	/// exit.
	/// </summary>
	private Color original;
	private bool oneTime;
	/// <summary>
	/// The Clickable object the pointer entered first, or null after any Clickable exit.
	/// </summary>
	private GameObject selected;
	void Start()
	{
        // The flag is cleared right after it is read, so each time it is set causes one switch to
        // VR.
        if (PlayerPrefs.GetInt("Returning") == 1)
        {
            StartCoroutine(SwitchToVR());
            PlayerPrefs.SetInt("Returning", 0);
        }
		oneTime = false;
	}
	// Update is called once per frame
	void Update () {
		// oneTime is true only while the pointer is inside a Clickable trigger, so selected has
		// been set whenever useSelected() runs.
		if (Input.GetKeyDown(PlayerGlobalVariables.shootCode) && oneTime == true)
		{
			useSelected();
		}
	}

	private IEnumerator SwitchToVR()
	{
        string[] DaydreamDevices = new string[] { "cardboard" };
        VRSettings.LoadDeviceByName(DaydreamDevices);
        // Unity loads the requested device at the end of the frame, so VR is enabled only after
        // one yielded frame.
        yield return null;
        VRSettings.enabled = true;
	}

	private IEnumerator SwitchTo2D()
    {
        VRSettings.LoadDeviceByName("");
        yield return null;
        VRSettings.enabled = false;
		// Runs after the frame yield, once VR is disabled.
		ResetCameras ();
	}

	private void ResetCameras()
    {
        // Only enabled cameras that render to an eye are reset. Their local position and rotation
        // go back to the origin, so the last tracked head pose does not stay on them in 2D.
        for (int index = 0; index < Camera.allCameras.Length; ++index)
        {
            Camera camera = Camera.allCameras[index];

            if (camera.enabled && camera.stereoTargetEye != StereoTargetEyeMask.None)
            {
                camera.transform.localPosition = Vector3.zero;
                camera.transform.localRotation = Quaternion.identity;
            }
        }
    }

	/// <summary>
	/// Each group of checks below tests the same selected name in turn, so one press fires at most
	/// one branch per group. A name that no branch matches does nothing.
	/// </summary>
	private void useSelected()
	{
		if (selected.name == "PurchaseCoinsText")
		{
			// Disconnects from Photon, turns VR off and loads the purchase scene.
			PhotonNetwork.Disconnect();
			StartCoroutine(SwitchTo2D());
			SceneManager.LoadScene ("IAP Demo");
		}
		if (selected.name == "OpenLootCrate")
		{
			// With 100 or more coins, 100 are taken and the crate scene loads; for example, 250
			// coins leaves 150. With fewer than 100 the press does nothing.
			if (PlayerPrefs.GetInt("Coins") >= 100)
			{
				PhotonNetwork.Disconnect();
				PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 100);
				SceneManager.LoadScene ("open_crate");
			}
		}
		if (selected.name == "ChoosePistol")
		{
			netplayer = GlobalVariables.NetPlayer;
			netplayer.Switch_Guns ("Pistol");
		}
		else if (selected.name == "ChooseAssault")
		{
			netplayer = GlobalVariables.NetPlayer;
			// The assault choice switches to the gun named SMG.
			netplayer.Switch_Guns ("SMG");
		}
		else if (selected.name == "ChooseSniper")
		{
			netplayer = GlobalVariables.NetPlayer;
			netplayer.Switch_Guns ("Sniper");
		}
		else if (selected.name == "ChooseShotgun")
		{
			netplayer = GlobalVariables.NetPlayer;
			netplayer.Switch_Guns ("Shotgun");
		}
		if (selected.name == "AssaultUnlock")
		{
			// Unlocking costs 1000 coins and stores 1 under the weapon's key. With 999 coins or
			// fewer nothing changes.
			if (PlayerPrefs.GetInt ("Coins") >= 1000)
			{
				PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 1000);
				PlayerPrefs.SetInt ("Assault", 1);
				// The red backing is hidden and the green one shown to mark the weapon as owned.
				GameObject.Find ("RedAssaultBack").GetComponent<MeshRenderer> ().enabled = false;
				GameObject.Find ("GreenAssaultBack").GetComponent<MeshRenderer> ().enabled = true;
				// GameObject.Find returns only active objects, so this relies on ChooseAssault
				// being active, with only its renderer and collider off until now.
				GameObject choose = GameObject.Find ("ChooseAssault");
				choose.GetComponent<MeshRenderer>().enabled = true;
				choose.GetComponent<BoxCollider>().enabled = true;
				GameObject lock_Assault = GameObject.Find ("AssaultLock");
				// The lock and this unlock button are both deactivated, so the purchase cannot be
				// selected again.
				lock_Assault.SetActive (false);
				GameObject unlock_Assault = GameObject.Find ("AssaultUnlock");
				unlock_Assault.SetActive (false);
				// The hidden button sends no trigger exit, so the selection is cleared here.
				oneTime = false;
			}
		}
		else if (selected.name == "SniperUnlock")
		{
			if (PlayerPrefs.GetInt ("Coins") >= 1000)
			{
				PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 1000);
				PlayerPrefs.SetInt ("Sniper", 1);
				GameObject.Find ("RedSniperBack").GetComponent<MeshRenderer> ().enabled = false;
				GameObject.Find ("GreenSniperBack").GetComponent<MeshRenderer> ().enabled = true;
				GameObject choose = GameObject.Find ("ChooseSniper");
				choose.GetComponent<MeshRenderer> ().enabled = true;
				choose.GetComponent<BoxCollider> ().enabled = true;
				GameObject lock_Sniper = GameObject.Find ("SniperLock");
				lock_Sniper.SetActive (false);
				GameObject unlock_Sniper = GameObject.Find ("SniperUnlock");
				unlock_Sniper.SetActive (false);
				oneTime = false;
			}
		}
		else if (selected.name == "ShotgunUnlock")
		{
			if (PlayerPrefs.GetInt ("Coins") >= 1000)
			{
				PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 1000);
				PlayerPrefs.SetInt ("Shotgun", 1);
				GameObject.Find ("RedShotgunBack").GetComponent<MeshRenderer> ().enabled = false;
				GameObject.Find ("GreenShotgunBack").GetComponent<MeshRenderer> ().enabled = true;
				GameObject choose = GameObject.Find ("ChooseShotgun");
				choose.GetComponent<MeshRenderer> ().enabled = true;
				choose.GetComponent<BoxCollider> ().enabled = true;
				GameObject lock_Shotgun = GameObject.Find ("ShotgunLock");
				lock_Shotgun.SetActive (false);
				GameObject unlock_Shotgun = GameObject.Find ("ShotgunUnlock");
				unlock_Shotgun.SetActive (false);
				oneTime = false;
			}
		}
		// A color swatch is named Lock_ plus a color and sits under a parent whose name marks the
		// slot. It is usable only once its renderer is off, which ColorPallete does for owned
		// colors. For example, Lock_Red under a Gun_ parent gives Red.
		if (selected.name.Contains("Lock_") && selected.transform.parent.name.Contains("Gun_")
			&& !selected.GetComponent<MeshRenderer> ().enabled)
		{
			netplayer = GlobalVariables.NetPlayer;
            string colorName = selected.name.Replace("Lock_", "");
            // The gun color is also stored globally, and the same name goes into the third and
            // fourth SetLook arguments.
            PlayerGlobalVariables.gunColor = colorName;
            netplayer.SetLook ("", "", colorName, colorName);
		}
        if (selected.name.Contains("Lock_") && selected.transform.parent.name.Contains("Head_")
            && !selected.GetComponent<MeshRenderer>().enabled)
        {
            netplayer = GlobalVariables.NetPlayer;
            string colorName = selected.name.Replace("Lock_", "");
            // The head color goes in the first SetLook argument, and the other slots get empty
            // strings.
            netplayer.SetLook(colorName, "", "", "");
        }
        if (selected.name.Contains("Lock_") && selected.transform.parent.name.Contains("Body_")
            && !selected.GetComponent<MeshRenderer>().enabled)
        {
            netplayer = GlobalVariables.NetPlayer;
            string colorName = selected.name.Replace("Lock_", "");
            netplayer.SetLook("", colorName, "", "");
        }
        if (selected.name.Contains("Lock_") && selected.transform.parent.name.Contains("Build_")
            && !selected.GetComponent<MeshRenderer>().enabled)
        {
            netplayer = GlobalVariables.NetPlayer;
            string colorName = selected.name.Replace("Lock_", "");
            // Build_ swatches set the wall color through SetWall instead of SetLook.
            netplayer.SetWall(colorName);
        }
    }

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Clickable")
		{
			// Only the first Clickable entered while nothing is selected becomes the selection and
			// has its color saved. Lock_ objects keep no text color.
			if (oneTime == false)
			{
				if (!other.gameObject.name.Contains("Lock_"))
				{
					original = other.gameObject.GetComponent<TextMesh> ().color;
				}
				selected = other.gameObject;
				oneTime = true;
			}
			// Every non-Lock Clickable entered is tinted cyan, even one entered while another
			// stays selected.
			if (!other.gameObject.name.Contains("Lock_"))
			{
				other.gameObject.GetComponent<TextMesh> ().color = Color.cyan;
			}
		}
	}
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Clickable")
		{
			// Leaving any Clickable clears the selection and restores the color saved for the
			// selected object.
			oneTime = false;
			if (!other.gameObject.name.Contains("Lock_"))
			{
				other.gameObject.GetComponent<TextMesh> ().color = original;
			}
			selected = null;
		}
	}
}

/*
 * Hides the lock mesh of each color the player already owns, which makes those swatches selectable
 * in Class.useSelected.
 */
using UnityEngine;

public class ColorPallete : MonoBehaviour {
    private void hideOwnedLocks(string key)
    {
        string checkingString = PlayerPrefs.GetString(key);

        MeshRenderer[] meshes = gameObject.GetComponentsInChildren<MeshRenderer>();

        foreach (MeshRenderer mesh in meshes)
        {
            string objectName = mesh.gameObject.name;
            string shortObjectName = objectName.Replace("Lock_", "");
            // Names match by substring. If the stored string holds Red, a child named Lock_Red
            // becomes Red and its renderer is turned off.
            if (checkingString.Contains(shortObjectName))
            {
                mesh.enabled = false;
            }
        }
    }

    void Start()
    {
        if (gameObject.name.Contains("Gun"))
        {
            hideOwnedLocks("gun");
        }
        if (gameObject.name.Contains("Head"))
        {
            hideOwnedLocks("head");
        }
        if (gameObject.name.Contains("Build"))
        {
            hideOwnedLocks("build");
        }
        if (gameObject.name.Contains("Body"))
        {
            hideOwnedLocks("body");
        }
    }

    void Update () {

    }
}

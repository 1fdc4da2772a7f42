using UnityEngine;

/// <summary>
/// Hides each child whose name, minus "Lock_", occurs in the saved string for this palette's
/// category. For example, "Lock_Red" is hidden when that string contains "Red".
/// </summary>
public class ColorPallete : MonoBehaviour {
    private void testMethod(string name)
    {
        string checkingString = PlayerPrefs.GetString(name);

        MeshRenderer[] temp3 = gameObject.GetComponentsInChildren<MeshRenderer>();

        foreach (MeshRenderer mesh in temp3)
        {
            string objectName = mesh.gameObject.name;
            string shortObjectName = objectName.Replace("Lock_", "");
            if (checkingString.Contains(shortObjectName))
            {
                mesh.enabled = false;
            }
        }
    }

    /// <summary>
    /// These checks are independent, so a name containing several words applies several keys.
    /// </summary>
    void Start()
    {
        if (gameObject.name.Contains("Gun"))
        {
            testMethod("gun");
        }
        if (gameObject.name.Contains("Head"))
        {
            testMethod("head");
        }
        if (gameObject.name.Contains("Build"))
        {
            testMethod("build");
        }
        if (gameObject.name.Contains("Body"))
        {
            testMethod("body");
        }
    }

    void Update () {

    }
}

using UnityEngine;

public class NetCamScript : MonoBehaviour
{
    /// <summary>
    /// Holds a camera assigned in the inspector. Nothing in this class reads it.
    /// </summary>
    public Camera MainCamera;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

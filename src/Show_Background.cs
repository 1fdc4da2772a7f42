/*
 * While an object named Pointer is inside this trigger, shows this object's mesh and spins the
 * assigned gun; leaving hides the mesh and stops the gun at its current angle.
 */
using UnityEngine;

public class Show_Background : MonoBehaviour
{
    public GameObject gun;
    private bool rotate_object = false;
    // Use this for initialization
    void Start()
    {
        rotate_object = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (rotate_object == true)
        {
            // Rotate works in local space and degrees, so this is 25 degrees per second about the
            // gun's own forward axis.
            gun.transform.Rotate(Vector3.forward * Time.deltaTime * 25);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Pointer")
        {
            this.GetComponent<MeshRenderer>().enabled = true;
            rotate_object = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Pointer")
        {
            this.GetComponent<MeshRenderer>().enabled = false;
            rotate_object = false;
        }
    }
}

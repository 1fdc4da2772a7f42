using UnityEngine;

/// <summary>
/// Walks its object forward along the main camera's facing on the ground plane, at speed units a
/// second. Stop_Autowalk sets speed to 0 on a collision and back to 5 when it ends.
/// </summary>
public class Autowalk : MonoBehaviour {

    public float speed = 5;

    void Update () {
        Vector3 facing = Camera.main.transform.forward;
        Vector3 ground = new Vector3(facing.x, 0, facing.z);
        if (ground.magnitude > 0)
        {
            transform.position = transform.position + ground * (speed * Time.deltaTime / ground.magnitude);
        }
    }
}

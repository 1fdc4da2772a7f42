/*
 * Eases this object's position and rotation toward the ui object every frame, closing 12 times the
 * frame time of the remaining gap.
 */
using UnityEngine;

public class HeadSetUI : MonoBehaviour
{

    public GameObject ui;

    void Start()
    {
        
    }

    void Update()
    {
        transform.rotation = Quaternion.Lerp(transform.rotation, ui.transform.rotation, 12f*Time.deltaTime);
        transform.position = Vector3.Lerp(transform.position, ui.transform.position, 12f * Time.deltaTime);
    }
}

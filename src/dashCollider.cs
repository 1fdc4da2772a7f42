using UnityEngine;

/// <summary>
/// Sits on the player's dash collider and tells whether something is inside it.
/// </summary>
public class dashCollider : MonoBehaviour {

    private bool triggered;

    public bool isTriggered()
    {
        return triggered;
    }

    public void switchTrigger(bool b)
    {
        triggered = b;
    }

    void OnTriggerEnter(Collider other)
    {
        triggered = true;
    }

    void OnTriggerExit(Collider other)
    {
        triggered = false;
    }
}

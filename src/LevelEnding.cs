/*
 * Marks a level end point: the first collision from layer 10 shows an effect, hides a line,
 * detaches the player and raises On_LevelEnding.
 */
using UnityEngine;

public class LevelEnding : MonoBehaviour {

    public GameObject effect;
    public GameObject line;
    private bool isActive;
    private void OnEnable()
    {
        // Re-arms on every enable, so a reused copy can trigger again.
        isActive = true;
        if (effect != null) effect.SetActive(false);
        if (line != null) line.SetActive(true);
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == 10 && isActive)
        {
            if (effect != null) effect.gameObject.SetActive(true);
            // Cleared so further collisions do nothing until the next enable.
            isActive = false;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_LevelEnding, true);
            PlayerController.instance.transform.parent = null;
            if (line != null) line.SetActive(false);
        }
    }
}

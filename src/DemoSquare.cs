/*
 * A component with empty Start and Update, adding no behaviour.
 */
using UnityEngine;

public class DemoSquare : MonoBehaviour {
    private void Start()
    {
    }

    private void Update () {
		
	}
}

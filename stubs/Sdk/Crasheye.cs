// Stand-in for the Crasheye crash-reporting SDK: logs the call; nothing is reported.
using UnityEngine;

public class Crasheye : MonoBehaviour
{
    public static void RegisterLogCallback()
    {
        Debug.Log("Crasheye.RegisterLogCallback");
    }
}

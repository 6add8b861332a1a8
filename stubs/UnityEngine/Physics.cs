// Stand-in for the Unity engine: physics queries and the per-frame contact pass.
namespace UnityEngine
{
    public static partial class Physics
    {
        // Called by the frame loop once a frame, after Update: sends the contact messages.
        internal static void StepWorld()
        {
        }
    }
}

// Stand-in for the Unity engine: the UnityEngine.UI namespace, imported by five files that use
// nothing from it; one type keeps the namespace in existence.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { }
}

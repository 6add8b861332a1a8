// Stand-in for the Camera Filter Pack asset's movie blur camera effect: a component with nothing drawn.
using UnityEngine;

public class CameraFilterPack_Blur_Movie : MonoBehaviour
{
}

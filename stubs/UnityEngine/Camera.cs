// Stand-in for the Unity engine: Camera. Nothing is drawn; it holds its projection and maps points
// between world, viewport (0..1) and screen (Screen.width x Screen.height pixels) with the plain
// orthographic or perspective projection, looking along the transform's forward axis.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public RenderTexture targetTexture;

        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera camera in EngineLoop.AllLive<Camera>())
                {
                    if (camera.enabled && camera.gameObject.activeInHierarchy && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        float Aspect { get { return (float)Screen.width / Screen.height; } }

        // Half the height of the view at the given depth.
        float HalfHeight(float depth)
        {
            return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformDirection(position - transform.position);
            float half = HalfHeight(local.z);
            return new Vector3(0.5f + local.x / (half * Aspect) / 2f, 0.5f + local.y / half / 2f, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 viewport = WorldToViewportPoint(position);
            return new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, viewport.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float half = HalfHeight(position.z);
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * half * Aspect, (position.y / Screen.height * 2f - 1f) * half, position.z);
            return transform.position + transform.TransformDirection(local);
        }
    }
}

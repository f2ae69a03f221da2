// Stand-in for the UnityEngine engine API (not the real engine): Camera with real perspective/orthographic projection; it renders nothing.
using System;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1 }

    [Flags]
    public enum DepthTextureMode { DepthNormals = 2 }

    /// <summary>
    /// Looks along +z of its transform. Viewport (0,0) is bottom-left and (1,1) top-right, screen points are
    /// viewport points times pixelWidth/pixelHeight, and z is the distance along the camera's forward axis.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float depth;
        public DepthTextureMode depthTextureMode;

        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        /// <summary>Width over height.</summary>
        public float aspect => (float)pixelWidth / pixelHeight;

        /// <summary>Half the view's height and width at distance z in front of the camera.</summary>
        Vector2 HalfSize(float z)
        {
            float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfSize(p.z);
            return new Vector3(p.x / half.x * 0.5f + 0.5f, p.y / half.y * 0.5f + 0.5f, p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfSize(position.z);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>Ray from the near plane through the viewport point.</summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(origin, orthographic ? transform.rotation * Vector3.forward : origin - transform.position);
        }

        public Ray ScreenPointToRay(Vector3 position)
            => ViewportPointToRay(new Vector3(position.x / pixelWidth, position.y / pixelHeight, 0f));

        /// <summary>Copies the other camera's settings and places this camera where it is.</summary>
        public void CopyFrom(Camera other)
        {
            fieldOfView = other.fieldOfView; nearClipPlane = other.nearClipPlane; farClipPlane = other.farClipPlane;
            orthographic = other.orthographic; orthographicSize = other.orthographicSize;
            cullingMask = other.cullingMask; clearFlags = other.clearFlags; backgroundColor = other.backgroundColor;
            depth = other.depth; depthTextureMode = other.depthTextureMode;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
        }
    }
}

// Stand-in for the Unity engine: Input (one pointer as a phone's finger, keys), Camera, Screen and SystemInfo.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, Space = 32 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        static Vector2 pendingPos, pos, prevPos;
        static bool pendingDown, down, prevDown;
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>(), prevKeys = new HashSet<KeyCode>();

        internal static void SetPointer(Vector2 p, bool pressed) { pendingPos = p; pendingDown = pressed; }
        internal static void SetKey(KeyCode k, bool pressed) { if (pressed) pendingKeys.Add(k); else pendingKeys.Remove(k); }

        internal static void NextFrame()
        {
            prevPos = pos; prevDown = down;
            pos = pendingPos; down = pendingDown;
            prevKeys.Clear(); prevKeys.UnionWith(keys);
            keys.Clear(); keys.UnionWith(pendingKeys);
        }

        internal static void Reset()
        {
            pendingPos = pos = prevPos = Vector2.zero;
            pendingDown = down = prevDown = false;
            pendingKeys.Clear(); keys.Clear(); prevKeys.Clear();
        }

        public static Vector3 mousePosition => new Vector3(pos.x, pos.y, 0f);
        public static bool GetMouseButton(int button) => button == 0 && down;
        public static bool GetMouseButtonDown(int button) => button == 0 && down && !prevDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && !down && prevDown;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !prevKeys.Contains(key);

        public static int touchCount => down || prevDown ? 1 : 0;
        public static Touch GetTouch(int index)
        {
            if (index != 0 || touchCount == 0) throw new System.ArgumentException("Index out of bounds.");
            TouchPhase phase = !prevDown ? TouchPhase.Began : !down ? TouchPhase.Ended
                : pos != prevPos ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch
            {
                position = pos,
                deltaPosition = phase == TouchPhase.Began ? Vector2.zero : pos - prevPos,
                phase = phase
            };
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static Resolution currentResolution => new Resolution { width = 1080, height = 1920 };
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height;
        }
        internal static void Reset() => SetResolution(1080, 1920, true);
    }

    // a fixed phone (8 cores at 2 GHz), so that runs repeat on any machine
    public static class SystemInfo
    {
        public static int processorCount => 8;
        public static int processorFrequency => 2000;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in World.objects)
                    if (g.tag == "MainCamera" && g.activeInHierarchy)
                    {
                        Camera c = g.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        public float aspect => Screen.width / (float)Screen.height;

        /// <summary>
        /// The camera's rotation and its orthographic flag are ignored: points always map as for an
        /// unrotated orthographic camera, and ScreenPointToRay always points along world +z,
        /// whereas Unity follows the camera's orientation and uses a perspective projection when
        /// orthographic is false.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
                c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2f * orthographicSize * aspect) + 0.5f,
                (p.y - c.y) / (2f * orthographicSize) + 0.5f, p.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 o = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            return new Ray(o, Vector3.forward);
        }
    }
}

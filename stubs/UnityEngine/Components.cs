// Stand-in for the Unity engine's built-in components (not Unity): camera, rigid body, collider,
// animation, audio and renderer parts, plus the uGUI slider and event system that the scripts use.
using System;

namespace UnityEngine
{
    /// <summary>A perspective camera looking along its forward.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The enabled camera tagged "MainCamera", else the first enabled one.</summary>
        public static Camera main
        {
            get
            {
                var cameras = Host.FindAll<Camera>().FindAll(c => c.enabled);
                return cameras.Find(c => c.tag == "MainCamera") ?? (cameras.Count > 0 ? cameras[0] : null);
            }
        }

        float HalfHeight => (float)Math.Tan(fieldOfView * Math.PI / 360);
        float Aspect => (float)Screen.width / Screen.height;

        /// <summary>Pixels from the bottom left, with z the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(
                (v.x / (v.z * HalfHeight * Aspect) + 1) * 0.5f * Screen.width,
                (v.y / (v.z * HalfHeight) + 1) * 0.5f * Screen.height,
                v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var v = new Vector3(
                (position.x / Screen.width * 2 - 1) * HalfHeight * Aspect * position.z,
                (position.y / Screen.height * 2 - 1) * HalfHeight * position.z,
                position.z);
            return transform.position + transform.rotation * v;
        }

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
    }

    public enum ForceMode
    {
        Force,
        Acceleration,
    }

    /// <summary>A body of mass 1; each fixed step moves it by its velocity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;

        /// <summary>With a mass of 1, a force and an acceleration change the velocity alike over one fixed step.</summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force * Time.fixedDeltaTime;
    }

    /// <summary>A sphere; overlapping spheres send OnTriggerEnter and OnTriggerExit to each other's objects.</summary>
    public class Collider : Behaviour
    {
        public float radius = 0.5f;
    }

    /// <summary>A clip counts as playing for length seconds after Play.</summary>
    public class Animation : Behaviour
    {
        public float length = 1f;
        string clip;
        float started;

        public void Play(string animation)
        {
            clip = animation;
            started = Time.time;
        }

        public bool IsPlaying(string animation) => clip == animation && Time.time - started < length;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
    }

    public class MeshRenderer : Behaviour
    {
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        void OnEnable() => current = this;
    }
}

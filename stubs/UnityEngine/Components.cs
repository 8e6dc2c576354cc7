// Stand-in for the engine components the scripts use: Camera, Canvas, AudioSource, colliders and
// CharacterController (no physics: Move moves the transform), RectTransformUtility, the Android
// bridge (calls are recorded) and the attributes the scripts carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns any Camera, with no tag check; Unity's Camera.main gives the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        /// <summary>UI space is screen space here: points pass through.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Every clip played on this source, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip c) { if (c != null) played.Add(c); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public struct Ray { public Vector3 origin, direction; }
    public struct RaycastHit { public Transform transform; public Vector3 point; }

    public enum CollisionFlags { None = 0 }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Never collides and always returns None; Unity's CharacterController stops at colliders
        /// and reports Sides, Above or Below.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            return CollisionFlags.None;
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores cam and always returns true; Unity casts a ray through cam and returns false
            // when it misses the rectangle's plane.
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }

    /// <summary>The device bridge: every call is recorded; CallStatic&lt;T&gt; answers what the host set for that method.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> Calls = new List<string>();
        public static readonly Dictionary<string, object> Answers = new Dictionary<string, object>();
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        object Record(string method, object[] args)
        {
            Calls.Add(className + "." + method + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => a is AndroidJavaObject j ? j.className : a + "")) + ")");
            return Answers.TryGetValue(method, out object v) ? v : null;
        }
        public void Call(string method, params object[] args) { Record(method, args); }
        public T Call<T>(string method, params object[] args) { return (T)(Record(method, args) ?? default(T)); }
        public void CallStatic(string method, params object[] args) { Record(method, args); }
        public T CallStatic<T>(string method, params object[] args) { return (T)(Record(method, args) ?? default(T)); }
        public T GetStatic<T>(string field)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + field);
            return default(T);
        }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// These attributes drop their arguments, unlike Unity's, which keep them in fields such as
    /// RangeAttribute.min and max.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.Animations { internal static class AnimationsNamespace { } }
namespace Unity.Collections.LowLevel.Unsafe { internal static class UnsafeNamespace { } }

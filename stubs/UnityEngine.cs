// Stand-in for the Unity engine: only the members that the plugin and its host call.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        /// <summary>The key that the host put down this frame.</summary>
        public static KeyCode KeyDown;

        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == KeyDown;
    }

    public class Object
    {
        bool destroyed;

        public string name { get; set; }

        public static void Destroy(Object obj) => obj.destroyed = true;

        // As in Unity, false both for null and for a destroyed object.
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
}

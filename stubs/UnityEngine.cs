// Stand-in for the Unity engine (and DOTween's namespace): the members the scripts call, and a player loop that plays them.
global using Vector3 = System.Numerics.Vector3;
using System.Collections;
using System.Reflection;

namespace DG.Tweening { }

namespace UnityEngine.Events
{
    public class UnityEvent(System.Action call) { public void Invoke() => call(); }
}

namespace UnityEngine
{
    public class SerializeField : System.Attribute { }
    public class RequireComponent(System.Type type) : System.Attribute { }
    public class WaitForSeconds(float seconds) { internal decimal seconds = (decimal)seconds; }
    public class Transform { public Vector3 position; }
    public class GameObject
    {
        public Transform transform = new();
        List<Component> components = [];
        public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp01(float f) => Math.Clamp(f, 0, 1);
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        // Sets a [SerializeField] field by its name, as a saved scene does.
        public void SetField(string name, object value) => GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, value);
    }

    public class AudioSource : Component { public float volume = 1; public int timeSamples; public bool isPlaying = true; }

    public class Coroutine(IEnumerator routine)
    {
        // Seconds left before it resumes; decimal, so that waits of 0.1 s add up exactly.
        internal decimal wait;
        internal bool Step()
        {
            if (!routine.MoveNext()) return false;
            wait = (routine.Current as WaitForSeconds)?.seconds ?? 0;
            return true;
        }
    }

    public class MonoBehaviour : Component
    {
        internal List<Coroutine> coroutines = [];
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(routine);
            if (c.Step()) coroutines.Add(c);
            return c;
        }
        public void StopCoroutine(Coroutine c) => coroutines.Remove(c);
    }

    // The engine's part: each frame Start once, then Update, the coroutines whose wait is over, then LateUpdate.
    public class PlayerLoop(params MonoBehaviour[] behaviours)
    {
        bool started;
        public void Frame(float deltaTime)
        {
            foreach (var b in behaviours) b.coroutines.ForEach(c => c.wait -= (decimal)deltaTime);
            if (!started) Send("Start");
            started = true;
            Send("Update");
            foreach (var b in behaviours)
                foreach (var c in b.coroutines.ToList())
                    if (c.wait <= 0 && !c.Step()) b.coroutines.Remove(c);
            Send("LateUpdate");
        }

        void Send(string message)
        {
            foreach (var b in behaviours) b.GetType().GetMethod(message, BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(b, null);
        }
    }
}

// The host's part of the Unity engine stand-in: the frame loop that the Unity player runs, and
// clearing the scene.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();

        /// <summary>The objects of the scene.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>
        /// One frame: time moves on; new scripts on active objects wake, then start; enabled scripts on
        /// active objects get FixedUpdate and Update; due Invokes run, coroutines whose wait is over go
        /// on, and due destroys take effect.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                behaviour.Call("Awake", null);
            }
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started && b.enabled).ToList())
            {
                behaviour.started = true;
                behaviour.Call("Start", null);
            }
            Send(live, "FixedUpdate");
            Send(live, "Update");
            foreach (var invoke in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.owner != null)
                    invoke.owner.Call(invoke.method, null);
            }
            foreach (var routine in routines.Where(r => r.due <= Time.time).ToList())
            {
                routines.Remove(routine);
                Resume(routine.owner, routine.routine);
            }
            foreach (var destroy in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(destroy);
                if (destroy.target != null)
                    destroy.target.Kill();
            }
        }

        static void Send(List<MonoBehaviour> live, string message)
        {
            foreach (MonoBehaviour behaviour in live)
                if (behaviour.started && behaviour.enabled && behaviour != null && behaviour.gameObject.activeInHierarchy)
                    behaviour.Call(message, null);
        }

        /// <summary>Empties the scene and the engine's state: time, saved prefs, sounds, scene requests.</summary>
        public static void Clear()
        {
            foreach (GameObject o in objects.ToList())
                o.Kill();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            Time.time = 0f;
            PlayerPrefs.ints.Clear();
            AudioSource.Played.Clear();
            Application.LevelAsked = null;
            Application.QuitAsked = false;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));

        internal static void CancelInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.owner == owner && i.method == method);

        internal static void Destroy(Object target, float delay) => destroys.Add((target, Time.time + delay));

        /// <summary>Runs the coroutine to its first wait, then on each frame once the wait is over.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) => Resume(owner, routine);

        static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner != null && routine.MoveNext())
                routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f)));
        }
    }
}

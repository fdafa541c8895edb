// Stand-in for Unity's scene loading and player loop: the host registers each build index's scene,
// built in code, and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour owner, string method, float time)> invokes = new();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<(GameObject obj, float time)> destroys = new();
        internal static int? pending;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resume;

            // Runs to the next yield; false once the coroutine has ended.
            public bool Step()
            {
                if (!body.MoveNext()) return false;
                if (body.Current is WaitForSeconds wait) resume = Time.time + wait.seconds;
                return true;
            }
        }

        // Every object of the old scene goes, static fields stay, and the registered scene is built.
        public static void LoadScene(int index)
        {
            if (!scenes.TryGetValue(index, out var build))
            {
                Console.WriteLine("Scene with build index " + index + " couldn't be loaded: it is not registered.");
                return;
            }
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            Application.loadedLevel = index;
            build();
        }

        static List<MonoBehaviour> Live() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Each(string message)
        {
            foreach (var b in Live().Where(b => b.started))
            {
                if (b && b.gameObject.activeInHierarchy) b.Call(message);
            }
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> waking;
            // Awake runs at the start of the next frame here, unlike Unity, which calls it when an
            // active script is added; no OnEnable is sent.
            while ((waking = Live().Where(b => !b.awoken).ToList()).Count > 0)
            {
                foreach (var b in waking)
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
            }
            foreach (var b in Live().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            Each("Update");
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.owner) i.owner.Call(i.method);
            }
            foreach (var r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy || (r.resume <= Time.time && !Step(r))) routines.Remove(r);
            }
            Each("LateUpdate");
            foreach (var d in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(d);
                Remove(d.obj);
            }
            Input.pressed = null;
            if (pending is int index)
            {
                pending = null;
                LoadScene(index);
            }
        }

        static bool Step(Routine r)
        {
            try
            {
                return r.Step();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
                return false;
            }
        }

        static void Remove(GameObject obj)
        {
            foreach (Transform c in obj.transform) Remove(c.gameObject);
            obj.destroyed = true;
            obj.transform.parent = null;
            objects.Remove(obj);
        }
    }
}

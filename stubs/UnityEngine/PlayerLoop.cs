// Stand-in for the Unity engine, written for this game from what its scripts call; not Unity's code.
// The host's side: the scene, the lifecycle of scripts and the frame loop that the player drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<(MonoBehaviour owner, string method, float time, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
        internal static readonly List<(GameObject obj, float time)> destroys = new List<(GameObject, float)>();
        internal static bool loadPending;
        private static Action _buildScene;
        private static bool _building;
        private static float _fixedAcc;

        /// The scene's root objects, kept ones included
        public static IReadOnlyList<GameObject> Roots => roots;

        /// Registers the builder of scene 0 and loads it
        public static void Start(Action buildScene)
        {
            _buildScene = buildScene;
            Load();
        }

        /// Takes an object the player built out of the scene: an asset that is never alive
        public static GameObject Prefab(GameObject asset)
        {
            // Unity keeps prefab assets out of the scene from the start; here the built object is
            // only taken out of roots afterwards.
            roots.Remove(asset);
            return asset;
        }

        /// Runs one frame; true when it ended by loading the scene anew
        public static bool Frame(float seconds)
        {
            var scaled = seconds * Time.timeScale;
            Time.time += scaled;
            for (_fixedAcc += scaled; _fixedAcc >= Time.fixedDeltaTime; _fixedAcc -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var script in Scripts()) if (script.started) Run(script, "FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }

            Time.deltaTime = seconds * Time.timeScale;
            foreach (var script in Scripts())
            {
                if (script.started || !Alive(script)) continue;
                script.started = true;
                script.Send("Start");
            }
            foreach (var script in Scripts()) if (script.started) Run(script, "Update");

            foreach (var (owner, routine) in routines.ToList())
            {
                if (!routines.Contains((owner, routine))) continue;
                // A routine moves one step each frame, whatever it yielded. Unity instead holds it
                // for a yielded wait such as WaitForSeconds.
                if (!Alive(owner) || !routine.MoveNext()) routines.Remove((owner, routine));
            }

            foreach (var call in invokes.ToList().Where(i => i.time <= Time.time))
            {
                if (!invokes.Remove(call) || !call.owner) continue;
                if (call.rate >= 0) invokes.Add((call.owner, call.method, Time.time + call.rate, call.rate));
                call.owner.Send(call.method);
            }

            DestroyDue();
            if (!loadPending) return false;
            foreach (var root in roots.Where(r => !kept.Contains(r)).ToList()) DestroyNow(root);
            Load();
            DestroyDue();
            return true;
        }

        private static void Load()
        {
            loadPending = false;
            var before = roots.ToList();
            _building = true;
            _buildScene();
            _building = false;
            foreach (var root in roots.Except(before).ToList()) Wake(root);
        }

        private static void Run(MonoBehaviour script, string method)
        {
            if (Alive(script)) script.Send(method);
        }

        private static bool Alive(MonoBehaviour script) => script && script.gameObject.activeInHierarchy;

        private static void DestroyDue()
        {
            foreach (var due in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(due);
                if (due.obj) DestroyNow(due.obj);
            }
        }

        private static void DestroyNow(GameObject obj)
        {
            Disable(obj);
            foreach (var go in Tree(obj))
            {
                go.destroyed = true;
                foreach (var component in go.components) component.destroyed = true;
            }
            if (obj.transform.parent is null) roots.Remove(obj);
            else obj.transform.parent.children.Remove(obj.transform);
            kept.Remove(obj);
        }

        internal static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(child => Tree(child.gameObject)));

        private static IEnumerable<GameObject> ActiveTree(GameObject go) =>
            go.activeSelf ? new[] { go }.Concat(go.transform.children.ToList().SelectMany(child => ActiveTree(child.gameObject))) : Enumerable.Empty<GameObject>();

        /// Components of the active objects of the scene, parents before children
        internal static IEnumerable<Component> Live() => roots.ToList().SelectMany(ActiveTree).SelectMany(go => go.components.ToList());

        private static List<MonoBehaviour> Scripts() => Live().OfType<MonoBehaviour>().ToList();

        private static bool InScene(GameObject go)
        {
            while (go.transform.parent is not null) go = go.transform.parent.gameObject;
            return roots.Contains(go);
        }

        // Awake and OnEnable for the active scripts of a tree that has just come alive
        private static void Wake(GameObject go)
        {
            foreach (var script in Tree(go).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!Alive(script)) continue;
                if (!script.awoken)
                {
                    script.awoken = true;
                    script.Send("Awake");
                }
                if (!script.onEnabled && Alive(script))
                {
                    script.onEnabled = true;
                    script.Send("OnEnable");
                }
            }
        }

        private static void Disable(GameObject go)
        {
            foreach (var script in Tree(go).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.onEnabled).ToList())
            {
                script.onEnabled = false;
                routines.RemoveAll(r => r.owner == script);
                script.Send("OnDisable");
            }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.active == value) return;
            var alive = !_building && InScene(go) && (go.transform.parent is null || go.transform.parent.gameObject.activeInHierarchy);
            if (alive && !value) Disable(go);
            go.active = value;
            if (alive && value) Wake(go);
        }

        // Instantiate: copies the tree, points references into it at the copy, and wakes the copy
        internal static GameObject Clone(GameObject original, Transform parent, Vector3 position, bool worldPositionStays)
        {
            var map = new Dictionary<Object, Object>();
            var clone = Copy(original, map);
            clone.name = original.name + "(Clone)";
            clone.transform.localPosition = position;
            if (parent is not null) clone.transform.SetParent(parent, worldPositionStays);

            // Every public, writable instance field is copied here, unlike Unity's Instantiate,
            // which copies serialized fields. So private [SerializeField] fields stay at their
            // defaults here, while public fields of types Unity does not serialize are copied.
            foreach (var (from, to) in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
            foreach (var field in from.GetType().GetFields().Where(f => !f.IsInitOnly && !f.IsStatic))
            {
                var value = field.GetValue(from);
                if (value is Object obj && map.TryGetValue(obj, out var copied)) value = copied;
                else if (value is UnityEvent unityEvent) value = unityEvent.Copy(map);
                field.SetValue(to, value);
            }

            if (clone.activeInHierarchy) Wake(clone);
            return clone;
        }

        private static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { layer = original.layer, active = original.active };
            map[original] = copy;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
                map[component] = copy.AddComponent(component.GetType());
            foreach (var child in original.transform.children)
            {
                var childCopy = Copy(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }
    }
}

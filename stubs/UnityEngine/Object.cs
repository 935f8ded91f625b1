// Stand-in for the game engine: objects, game objects, Instantiate and Destroy.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string ownName;
        internal bool destroyed;

        public virtual string name { get => ownName; set => ownName = value; }

        // A destroyed object counts as false, as in the engine.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static GameObject Instantiate(GameObject original) => Clone(original);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Clone(original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public static T FindObjectOfType<T>(bool includeInactive) where T : Object
        {
            foreach (Component c in Engine.components)
                if (c is T found && (includeInactive || c.gameObject.activeInHierarchy)) return found;
            return null;
        }

        // Destroyed at the end of the frame.
        public static void Destroy(Object obj) => Engine.toDestroy.Add(obj);

        static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, null, map);
            clone.name = original.name + "(Clone)";
            // References inside the copied hierarchy point at the copies, as the engine does.
            foreach (Object copy in new List<Object>(map.Values))
            {
                if (copy is not Component || copy is Transform) continue;
                for (System.Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(copy) is Object o && map.TryGetValue(o, out Object mapped))
                            f.SetValue(copy, mapped);
            }
            clone.transform.position = original.transform.position;
            clone.transform.rotation = original.transform.rotation;
            if (clone.activeInHierarchy) Engine.Wake(clone);
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = go;
            map[original.transform] = go.transform;
            if (parent != null) go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component copy = c.CloneFor(go);
                map[c] = copy;
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, go.transform, map);
            return go;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was == activeInHierarchy || Engine.building) return;
            if (value) Engine.Wake(this); else Engine.Sleep(this);
        }

        public bool CompareTag(string other) => tag == other;

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.Attach(this);
            if (!Engine.building && activeInHierarchy) c.Enable();
            return c;
        }
    }
}

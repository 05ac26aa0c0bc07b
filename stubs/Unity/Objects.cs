// Stand-in for Unity's object model (UnityEngine.CoreModule): objects with instance ids, game objects
// holding components and children, rect transforms laid out in screen units. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model: objects with ids kept in a live list, game objects holding
    /// components and a transform tree, and messages such as Awake called by reflection.
    /// </summary>
    public class Object
    {
        private static readonly List<Object> Live = new List<Object>();
        private static int _nextId;
        private int _id;

        public Object()
        {
            Register();
        }

        public string name { get; set; }

        public int GetInstanceID()
        {
            return _id;
        }

        /// <summary>
        /// The stub ignores worldPositionStays and runs no Awake on the copy, unlike Unity, which
        /// wakes the clone's active components.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
        {
            GameObject copy = original.Copy();
            copy.name = original.name + "(Clone)";
            copy.transform.parent = parent;
            return copy;
        }

        /// <summary>Destroys at once; a component leaves its game object, a game object its parent.</summary>
        public static void Destroy(Object obj)
        {
            // Unity delays destruction until after the current Update loop and then also destroys
            // a game object's children and components; here only the links are cut, and a
            // destroyed object still compares unequal to null, unlike in Unity.
            if (obj is Component component) component.gameObject.Detach(component);
            if (obj is GameObject go) go.transform.parent = null;
            Live.Remove(obj);
        }

        internal static IEnumerable<Object> All => Live;

        internal Object CopyObject()
        {
            var copy = (Object)MemberwiseClone();
            copy.Register();
            return copy;
        }

        private void Register()
        {
            _id = ++_nextId;
            Live.Add(this);
        }
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Object.All.OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        private List<Component> _components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (var type in components)
            {
                if (type != typeof(RectTransform)) AddComponent(type);
            }
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Setting true calls no Awake on components added while inactive, unlike Unity, which
        /// wakes them the first time the object becomes active.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>As the engine does, Awake runs at once when the game object is active.</summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (activeSelf) Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        /// <summary>Calls the named method, of any visibility, on each component that has it.</summary>
        public void SendMessage(string methodName)
        {
            foreach (var component in _components.ToArray()) Call(component, methodName);
        }

        internal void Detach(Component component)
        {
            _components.Remove(component);
        }

        internal GameObject Copy()
        {
            var copy = (GameObject)CopyObject();
            copy._components = new List<Component>();
            foreach (var component in _components)
            {
                var part = (Component)component.CopyObject();
                part.OnCopied();
                copy.Attach(part);
                if (component == transform) copy.transform = (Transform)part;
            }

            foreach (var child in transform.Children) child.gameObject.Copy().transform.parent = copy.transform;
            return copy;
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!activeSelf && !includeInactive) return;
            found.AddRange(_components.OfType<T>());
            foreach (var child in transform.Children) child.gameObject.Collect(found, includeInactive);
        }

        private static void Call(Component component, string methodName)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = component.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(methodName, flags, null, Type.EmptyTypes, null);
                if (method == null) continue;
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
                return;
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        /// <summary>Runs on the copy that Instantiate makes; a component copies here what it must not share.</summary>
        protected internal virtual void OnCopied()
        {
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        private List<Transform> _children = new List<Transform>();
        private Transform _parent;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) _parent._children.Remove(this);
                _parent = value;
                if (_parent != null) _parent._children.Add(this);
            }
        }

        internal IEnumerable<Transform> Children => _children.ToArray();

        public Transform Find(string name)
        {
            return _children.FirstOrDefault(child => child.gameObject.name == name);
        }

        protected internal override void OnCopied()
        {
            _children = new List<Transform>();
            _parent = null;
        }
    }

    /// <summary>
    /// Laid out from the parent's rect, in screen units with y growing upwards; a root's parent is the
    /// screen. No rotation or scale.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = WorldRect();
            fourCornersArray[0] = new Vector3(r.x, r.y, 0f);
            fourCornersArray[1] = new Vector3(r.x, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.y, 0f);
        }

        private Rect WorldRect()
        {
            Rect outer = parent is RectTransform rect ? rect.WorldRect() : new Rect(0f, 0f, Screen.width, Screen.height);
            float width = (anchorMax.x - anchorMin.x) * outer.width + sizeDelta.x;
            float height = (anchorMax.y - anchorMin.y) * outer.height + sizeDelta.y;
            float pivotX = outer.x + (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x) * outer.width + anchoredPosition.x;
            float pivotY = outer.y + (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y) * outer.height + anchoredPosition.y;
            return new Rect(pivotX - pivot.x * width, pivotY - pivot.y * height, width, height);
        }
    }
}

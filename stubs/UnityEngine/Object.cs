// Plain stand-in for the Unity engine, which is not rebuilt here: scene objects, their components and scripts.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // clones the original's object and its components into the scene at that place
        public static Transform Instantiate(Transform original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.gameObject.name + "(Clone)");
            copy.tag = original.gameObject.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in original.gameObject.components)
            {
                if (!(c is Transform))
                {
                    copy.Attach(c.Clone());
                }
            }
            return copy.transform;
        }

        // takes the object out of the scene t seconds of game time later
        public static void Destroy(GameObject obj, float t)
        {
            Engine.destroyAt[obj] = Engine.now + t;
        }

        // the components of type T on the scene's objects that are active in hierarchy
        public static T[] FindObjectsOfType<T>()
        {
            return Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name) : this(name, true) { }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = Attach(new Transform());
            if (inScene)
            {
                Engine.scene.Add(this);
            }
        }

        // an object kept out of the scene, to be cloned by Instantiate
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // deactivating stops the coroutines of the object and of its children, as in Unity
        public void SetActive(bool value)
        {
            active = value;
            Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return Attach(new T());
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    // Unity's messages (Awake, Start, FixedUpdate, Update) are the scripts' private methods, found by name
    public class MonoBehaviour : Component
    {
        const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal void Send(string message)
        {
            GetType().GetMethod(message, Methods, null, new System.Type[0], null)?.Invoke(this, null);
        }

        // runs the IEnumerator method of that name at once to its first yield
        public void StartCoroutine(string methodName)
        {
            Engine.Routine routine = new Engine.Routine();
            routine.owner = this;
            routine.body = (IEnumerator)GetType().GetMethod(methodName, Methods).Invoke(this, null);
            if (routine.Step())
            {
                Engine.routines.Add(routine);
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            this.parent = parent;
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        // about its own axes
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }
    }
}

// Stand-in for the Unity engine (not Unity's code): the scene's objects, components and transforms,
// with only the members that Pulsator's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Host.Clone(original, null, null);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Host.Clone(original, parent, null);
        }

        /// <summary>
        /// The rotation is ignored here, whereas Unity gives the clone that rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Host.Clone(original, null, position);
        }

        /// <summary>
        /// Only GameObjects are handled; passing a component does nothing here, whereas Unity
        /// removes that component from its object.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go && !go.destroyed)
            {
                if (go.activeInHierarchy)
                {
                    Host.Activation(go, false);
                }
                Host.MarkDestroyed(go);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool destroyed;

        public string tag = "Untagged";

        public Transform transform { get; }

        public GameObject gameObject => this;

        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            Type transformType = Array.Find(componentTypes, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform)Attach(transformType);
            Host.objects.Add(this);
            foreach (Type type in componentTypes)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    AddComponent(type);
                }
            }
        }

        public bool activeSelf => activeSelfField;

        public bool activeInHierarchy => !destroyed && activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal Component Attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            Component component = Attach(type);
            if (!Host.loading && activeInHierarchy)
            {
                Host.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelfField = value;
            if (was != activeInHierarchy)
            {
                Host.Activation(this, !was);
            }
        }

        public static GameObject Find(string name)
        {
            return Host.objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        /// <summary>
        /// An unknown tag simply gives null here, whereas Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return Host.objects.Find(go => go.tag == tag && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        internal bool awoken;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value)
                {
                    return;
                }
                enabledField = value;
                if (awoken && gameObject.activeInHierarchy)
                {
                    Host.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartRoutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.time + time, repeat = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }
    }

    public class Transform : Component
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 positionField;

        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 eulerAngles { get; set; }

        /// <summary>
        /// It is the same value as eulerAngles whatever the parent, whereas Unity's local angles
        /// are relative to the parent.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get { return eulerAngles; }
            set { eulerAngles = value; }
        }

        public Vector3 position
        {
            get { return positionField; }
            set
            {
                Vector3 delta = value - positionField;
                positionField = value;
                foreach (Transform child in children)
                {
                    child.position += delta;
                }
            }
        }

        /// <summary>
        /// Only the z angle is used; x and y rotations are ignored, whereas Unity derives right
        /// from the full rotation.
        /// </summary>
        public Vector3 right
        {
            get
            {
                float angle = eulerAngles.z * Mathf.Deg2Rad;
                return new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0);
            }
            set { eulerAngles = new Vector3(eulerAngles.x, eulerAngles.y, (float)Math.Atan2(value.y, value.x) * Mathf.Rad2Deg); }
        }

        public Transform parent
        {
            get { return parentField; }
            set
            {
                bool was = gameObject.activeInHierarchy;
                parentField?.children.Remove(this);
                parentField = value;
                value?.children.Add(this);
                if (was != gameObject.activeInHierarchy)
                {
                    Host.Activation(gameObject, !was);
                }
            }
        }

        public int childCount => children.Count;

        /// <summary>
        /// Adds to the Euler angles of this transform only; children neither turn nor move, whereas
        /// in Unity they follow the parent's rotation.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            eulerAngles += eulers;
        }

        /// <summary>
        /// Moves along world axes whatever the rotation, whereas Unity's Translate uses local axes
        /// by default.
        /// </summary>
        public void Translate(float x, float y, float z)
        {
            position += new Vector3(x, y, z);
        }
    }

    public class RectTransform : Transform
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}

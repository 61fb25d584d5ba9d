// Stand-in for the engine, not the engine: scene objects, components and scripts, with only the
// members that the game's scripts and the example host call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Builds a new object from a prefab that the host registered with Resources.Add.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject made = ((Resources.Prefab)original).build();
            made.transform.position = position;
            made.transform.rotation = rotation;
            return made;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add((GameObject)obj);
        }

        /// <summary>
        /// Finds active objects only.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Live())
            {
                T found = go.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// In the scene from its construction until destroyed; every one holds a Transform first.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; }
        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// A script gets Awake at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T added = new T();
            added.gameObject = this;
            components.Add(added);
            Engine.Send(added, "Awake");
            return added;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// The local x axis, turned by the rotation about z.
        /// </summary>
        public Vector3 right
        {
            get { return new Vector3(1f - 2f * rotation.z * rotation.z, 2f * rotation.z * rotation.w, 0f); }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Runs the routine to its first yield now, then resumes it once a frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.coroutines.Add((this, routine));
            }
        }
    }

    public class SerializeFieldAttribute : System.Attribute
    {
    }

    public class WaitForEndOfFrame
    {
    }
}

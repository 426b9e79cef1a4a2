// Stand-in for the Unity engine (not the engine): a scene of GameObjects and their components,
// and Engine.Frame, which plays one frame the way the engine does for the scripts in src/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name = "";

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Removal is immediate here, while Unity waits until the end of the current frame; a
        /// destroyed object also never compares equal to null here, as it does in Unity.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            Component component = obj as Component;
            if (gameObject != null)
            {
                GameObject.s_objects.Remove(gameObject);
                foreach (Component each in gameObject.m_components.ToArray())
                    Engine.Send(each, "OnDestroy");
            }
            else if (component != null)
            {
                component.gameObject.m_components.Remove(component);
                Engine.Send(component, "OnDestroy");
            }
        }

        // Every live object is searched, active or not.
        public static T FindObjectOfType<T>() where T : Object
        {
            // Inactive objects are found too, unlike Unity's FindObjectOfType, which skips them
            // unless asked to include them.
            foreach (GameObject gameObject in GameObject.s_objects)
            {
                T found = gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> s_objects = new List<GameObject>();
        internal List<Component> m_components = new List<Component>();
        bool m_active = true;

        public GameObject(string name)
        {
            this.name = name;
            s_objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform { get { return (Transform)m_components[0]; } }

        public bool activeSelf { get { return m_active; } }

        public void SetActive(bool value)
        {
            m_active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            m_components.Add(component);
            // Awake is sent even on an inactive GameObject; Unity holds it back until the object
            // is activated.
            Engine.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in m_components)
                if (component is T)
                    return component as T;
            return null;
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

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        Transform m_parent;
        List<Transform> m_children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Vector3 localPosition;

        public void SetParent(Transform parent)
        {
            if (m_parent != null)
                m_parent.m_children.Remove(this);
            m_parent = parent;
            if (parent != null)
                parent.m_children.Add(this);
        }

        // A path such as "A/B" walks down one child name a step; null when a step is missing.
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.m_children.Find(child => child.name == part);
                if (found == null)
                    return null;
            }
            return found;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool m_started;

        public void Invoke(string methodName, float time)
        {
            Engine.s_invokes.Add((this, methodName, Time.time + time));
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.s_invokes.Exists(invoke => invoke.owner == this && invoke.method == methodName);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.s_invokes.RemoveAll(invoke => invoke.owner == this && invoke.method == methodName);
        }

        // Runs to the first yield now; each `yield return null` resumes on the next frame.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.s_coroutines.Add((this, routine));
        }
    }

    public static class Engine
    {
        internal static List<(MonoBehaviour owner, string method, float time)> s_invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<(MonoBehaviour owner, IEnumerator routine)> s_coroutines = new List<(MonoBehaviour, IEnumerator)>();

        // One frame: time advances, Start runs once before a component's first Update, Update runs
        // on active objects, due invokes are called, then the coroutines started before this frame
        // resume.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var coroutines = s_coroutines.ToArray();

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            // Only the object's own flag is read, so children of an inactive parent still update
            // here, which Unity does not do.
            foreach (GameObject gameObject in GameObject.s_objects.ToArray())
                if (gameObject.activeSelf)
                    foreach (Component component in gameObject.m_components)
                        if (component is MonoBehaviour)
                            behaviours.Add((MonoBehaviour)component);

            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.m_started)
                {
                    behaviour.m_started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
                Send(behaviour, "Update");

            foreach (var invoke in s_invokes.ToArray())
                if (invoke.time <= Time.time && s_invokes.Remove(invoke) && Alive(invoke.owner))
                    Send(invoke.owner, invoke.method);

            // Whatever a coroutine yields waits one frame, and an inactive owner only pauses it;
            // Unity honours waits such as WaitForSeconds and stops the coroutines of a deactivated
            // object.
            foreach (var coroutine in coroutines)
                if (!Alive(coroutine.owner) || (coroutine.owner.gameObject.activeSelf && !coroutine.routine.MoveNext()))
                    s_coroutines.Remove(coroutine);
        }

        // Empties the scene and winds the clock back to 0.
        public static void Reset()
        {
            GameObject.s_objects.Clear();
            s_invokes.Clear();
            s_coroutines.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
        }

        static bool Alive(Component component)
        {
            return GameObject.s_objects.Contains(component.gameObject) && component.gameObject.m_components.Contains(component);
        }

        // Calls the named parameterless method, public or private, where the component has one.
        internal static void Send(Component component, string methodName)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
                method.Invoke(component, null);
        }
    }
}

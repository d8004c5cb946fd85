// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// RequireComponent. Not Unity: only the members the game's scripts call, with Unity's semantics
// where the scripts depend on them. The lifecycle itself lives in Engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string m_name;

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		internal virtual bool alive
		{
			get { return !destroyed; }
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && o.alive;
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Clone((GameObject)original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone((GameObject)original, position, rotation);
		}

		public static void Destroy(Object o)
		{
			Destroy(o, 0f);
		}

		public static void Destroy(Object o, float t)
		{
			Engine.destroys.Add(new KeyValuePair<GameObject, float>((GameObject)o, t));
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? ((Component)o).gameObject;
			g.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_active = true;
		internal bool keep;
		internal readonly bool prefab;
		public int layer;

		public GameObject(string name) : this(name, Engine.inPrefab)
		{
		}

		internal GameObject(string name, bool outside)
		{
			this.name = name;
			prefab = outside;
			if (!outside)
				Engine.objects.Add(this);
			Attach(new Transform());
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_active; }
		}

		public bool activeInHierarchy
		{
			get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_active == value)
				return;
			bool was = activeInHierarchy;
			m_active = value;
			if (!was && activeInHierarchy)
				Engine.Activate(this);
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponentOf(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component c = Attach((Component)Activator.CreateInstance(type));
			// Unity's serializer leaves no public string field null.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.FieldType == typeof(string) && f.GetValue(c) == null)
					f.SetValue(c, "");
			if (!prefab && !Engine.building && activeInHierarchy)
				Engine.Wake(c);
			return c;
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (!prefab)
				Engine.components.Add(c);
			return c;
		}

		private Component GetComponentOf(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					Engine.Invoke(c, methodName, value);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects)
				if (g.name == name && g.alive && g.activeInHierarchy)
					return g;
			return null;
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		internal override bool alive
		{
			get { return !destroyed && !gameObject.destroyed; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}
	}

	public class Behaviour : Component
	{
		private bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				if (value && awoken && gameObject.activeInHierarchy)
					Engine.Invoke(this, "OnEnable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}

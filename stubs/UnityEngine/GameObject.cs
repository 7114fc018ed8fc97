// Stand-in for the Unity engine (UnityEngine): GameObject, its components, activation and messages. Not the engine's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		public int layer;
		public string tag = "Untagged";
		internal bool self = true;
		internal List<Component> comps = new List<Component>();

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			EngineHost.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get { return self; } }

		public bool activeInHierarchy { get { return self && (transform.p == null || transform.p.go.activeInHierarchy); } }

		// OnEnable/OnDisable (and a first Awake) for the behaviours that change state.
		public void SetActive(bool value)
		{
			if (self != value) EngineHost.Change(this, () => self = value);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = (T)Attach(new T());
			Behaviour b = c as Behaviour;
			if (b != null && activeInHierarchy) EngineHost.Wake(b);
			return c;
		}

		internal Component Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
			if (c is Behaviour) EngineHost.all.Add((Behaviour)c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		// Self, then the descendants depth first, active or not.
		public T GetComponentInChildren<T>()
		{
			T c = GetComponent<T>();
			if (c != null) return c;
			foreach (Transform k in transform.kids)
			{
				c = k.go.GetComponentInChildren<T>();
				if (c != null) return c;
			}
			return c;
		}

		// Calls the method of that name on every component that has one.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in comps.ToArray()) EngineHost.Call(c, methodName, value);
		}
	}
}

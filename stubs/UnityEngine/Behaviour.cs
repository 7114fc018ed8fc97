// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour and Transform. Not the engine's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string tag) { return go.tag == tag; }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Behaviour : Component
	{
		internal bool on = true, awoken, started;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (awoken && go.activeInHierarchy) EngineHost.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { EngineHost.Add(this, methodName, null, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.Add(this, methodName, null, time, repeatRate); }
		public void CancelInvoke(string methodName) { EngineHost.Kill(this, methodName, true); }

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.Add(this, null, routine, 0, -1); }
		public Coroutine StartCoroutine(string methodName)
		{
			return EngineHost.Add(this, methodName, (IEnumerator)EngineHost.Run(EngineHost.Find(GetType(), methodName), this, null), 0, -1);
		}
		public void StopCoroutine(string methodName) { EngineHost.Kill(this, methodName, false); }
	}

	// A child's position is its parent's position plus its localPosition (no rotation or scale).
	public class Transform : Component
	{
		internal Transform p;
		internal List<Transform> kids = new List<Transform>();

		/// <summary>
		/// In this stub, localEulerAngles and rotation are separate fields, so setting one leaves
		/// the other unchanged. In Unity, both describe the same orientation.
		/// </summary>
		public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get { return p == null ? localPosition : p.position + localPosition; }
			set { localPosition = p == null ? value : value - p.position; }
		}

		// Keeps the world position; moving under an inactive (or active) parent disables (enables) as the engine does.
		public Transform parent
		{
			get { return p; }
			set
			{
				EngineHost.Change(go, () =>
				{
					Vector3 w = position;
					if (p != null) p.kids.Remove(this);
					p = value;
					if (value != null) value.kids.Add(this);
					position = w;
				});
			}
		}

		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }
	}
}

// Stand-in for the Unity engine (UnityEngine): Object, Instantiate (the deep clone) and Destroy. Not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// False for null and for destroyed objects.
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static Object Instantiate(Object original) { return Clone(original, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, t => { t.position = position; t.rotation = rotation; });
		}

		public static void Destroy(Object obj)
		{
			if (!obj) return;
			GameObject g = obj as GameObject;
			if (g == null) { Kill((Component)obj); return; }
			Kill(g);
			Transform t = g.transform;
			if (t.p != null) t.p.kids.Remove(t);
			t.p = null;
		}

		// Parents before children: OnDisable and OnDestroy per behaviour, then gone.
		static void Kill(GameObject g)
		{
			foreach (Component c in g.comps.ToArray()) Kill(c);
			g.destroyed = true;
			EngineHost.objects.Remove(g);
			foreach (Transform k in g.transform.kids.ToArray()) Kill(k.go);
		}

		static void Kill(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null)
			{
				if (b.awoken)
				{
					if (b.on && b.go.activeInHierarchy) EngineHost.Call(b, "OnDisable");
					EngineHost.Call(b, "OnDestroy");
				}
				EngineHost.Kill(b, null, null);
				EngineHost.all.Remove(b);
			}
			if (!(c is Transform)) c.go.comps.Remove(c);
			c.destroyed = true;
		}

		static Object Clone(Object original, Action<Transform> place)
		{
			GameObject src = original as GameObject ?? ((Component)original).go;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject g = Build(src, map);
			g.self = false;
			g.name += "(Clone)";
			foreach (var kv in map.ToArray())
				if (kv.Key is Component && !(kv.Key is Transform)) Copy(kv.Key, kv.Value, map);
			if (place != null) place(g.transform);
			g.SetActive(src.self);
			return (Object)map[original];
		}

		static GameObject Build(GameObject s, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(s.name) { layer = s.layer, tag = s.tag, self = s.self };
			Transform t = g.transform, st = s.transform;
			map[s] = g;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.rotation = st.rotation;
			t.localScale = st.localScale;
			t.localEulerAngles = st.localEulerAngles;
			foreach (Component c in s.comps)
				if (!(c is Transform)) map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform k in st.kids)
			{
				Transform kt = Build(k.go, map).transform;
				kt.p = t;
				t.kids.Add(kt);
			}
			return g;
		}

		// Every instance field of the user's types (the engine's bookkeeping is set up anew).
		static void Copy(object s, object d, Dictionary<object, object> map)
		{
			for (Type t = s.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(d, Value(f.GetValue(s), map));
			if (s is Behaviour) ((Behaviour)d).on = ((Behaviour)s).on;
		}

		// References into the original hierarchy go to the copy's counterparts; lists, arrays and
		// [Serializable] plain classes are copied by value; anything else is shared.
		static object Value(object v, Dictionary<object, object> map)
		{
			object r;
			if (v == null) return null;
			if (map.TryGetValue(v, out r)) return r;
			Type t = v.GetType();
			Array a = v as Array;
			if (a != null)
			{
				Array c = (Array)a.Clone();
				map[v] = c;
				for (int i = 0; i < a.Length; i++) c.SetValue(Value(a.GetValue(i), map), i);
				return c;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				map[v] = l;
				foreach (object e in (IList)v) l.Add(Value(e, map));
				return l;
			}
			if (v is Object || v is Delegate || t.IsValueType || t.Assembly == typeof(object).Assembly
				|| !t.IsDefined(typeof(SerializableAttribute), false)) return v;
			r = RuntimeHelpers.GetUninitializedObject(t);
			map[v] = r;
			Copy(v, r, map);
			return r;
		}
	}
}

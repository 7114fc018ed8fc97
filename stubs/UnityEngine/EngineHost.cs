// Stand-in for the Unity engine (UnityEngine): the player loop (frames, life cycle, messages, invokes, coroutines). Not the engine's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine; an Invoke is the same record without a routine.
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator it;
		internal double due;
		internal int frame;
		internal float rate;
		internal bool done;
	}

	// The host's part: runs frames and resets the scene.
	public static class EngineHost
	{
		const double Eps = 1e-5;
		static readonly string[] Loop = { "FixedUpdate", "Update", "LateUpdate" };
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static double now;
		internal static int frame;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Behaviour> all = new List<Behaviour>();
		internal static List<Coroutine> tasks = new List<Coroutine>();

		// One frame of the given length (scaled by Time.timeScale).
		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			foreach (Behaviour b in all.ToArray())
				if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
			foreach (string m in Loop)
				foreach (Behaviour b in all.ToArray())
					if (b.started && Live(b)) Call(b, m);
			Due(true);
			Due(false);
		}

		// Destroys every object and sets the clock back.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.p == null) Object.Destroy(g);
			objects.Clear();
			all.Clear();
			tasks.Clear();
			now = 0;
			frame = 0;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
		}

		static bool Live(Behaviour b) { return !b.destroyed && b.on && b.go.activeInHierarchy; }

		// Runs a change of hierarchy or activeSelf and the OnEnable/OnDisable it causes.
		internal static void Change(GameObject g, Action change)
		{
			List<Behaviour> was = g.activeInHierarchy ? Walk(g, new List<Behaviour>()) : null;
			change();
			bool act = g.activeInHierarchy;
			if (was != null && !act)
				foreach (Behaviour b in was)
				{
					if (b.awoken && b.on) Call(b, "OnDisable");
					Kill(b, null, null);
				}
			else if (was == null && act)
				foreach (Behaviour b in Walk(g, new List<Behaviour>()))
					if (!b.destroyed && b.go.activeInHierarchy) Wake(b);
		}

		internal static void Wake(Behaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.on && b.go.activeInHierarchy) Call(b, "OnEnable");
		}

		// Behaviours of g and of its active descendants, parents first.
		static List<Behaviour> Walk(GameObject g, List<Behaviour> l)
		{
			foreach (Component c in g.comps)
				if (c is Behaviour) l.Add((Behaviour)c);
			foreach (Transform k in g.transform.kids)
				if (k.go.self) Walk(k.go, l);
			return l;
		}

		internal static Coroutine Add(MonoBehaviour o, string name, IEnumerator it, float delay, float rate)
		{
			Coroutine t = new Coroutine { owner = o, name = name, it = it, due = now + delay, frame = frame, rate = rate };
			tasks.Add(t);
			if (it != null) Step(t);
			return t;
		}

		// Runs a coroutine to its next yield: WaitForSeconds waits scaled time, anything else one frame.
		static void Step(Coroutine t)
		{
			if (!t.it.MoveNext()) { t.done = true; return; }
			WaitForSeconds w = t.it.Current as WaitForSeconds;
			t.due = now + (w != null ? w.seconds : 0);
			t.frame = frame;
		}

		// Stops o's invokes (invokes true), coroutines (false) or both (null), all or by name.
		internal static void Kill(Behaviour o, string name, bool? invokes)
		{
			foreach (Coroutine t in tasks)
				if (t.owner == o && (name == null || t.name == name) && (invokes == null || (t.it == null) == invokes)) t.done = true;
		}

		// Due ones only, and never in the frame they were made or last ran in.
		static void Due(bool invokes)
		{
			foreach (Coroutine t in tasks.ToArray())
				if (!t.done && (t.it == null) == invokes && t.frame < frame && now >= t.due - Eps)
				{
					if (!invokes) { Step(t); continue; }
					if (t.rate < 0) t.done = true;
					else { t.due += t.rate; t.frame = frame; }
					Call(t.owner, t.name);
				}
			tasks.RemoveAll(t => t.done);
		}

		// A message: the named method of c's class or a base class, with the value if it takes one;
		// one returning IEnumerator runs as a coroutine.
		internal static void Call(Component c, string m, object arg = null)
		{
			IEnumerator e = Run(Find(c.GetType(), m), c, arg) as IEnumerator;
			if (e != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(e);
		}

		internal static object Run(MethodInfo mi, object o, object arg)
		{
			if (mi == null) return null;
			return mi.Invoke(o, BindingFlags.DoNotWrapExceptions, null, mi.GetParameters().Length == 1 ? new[] { arg } : null, null);
		}

		// Public or not, up the user's base classes (the engine's own classes take no messages).
		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo r;
			if (methods.TryGetValue((type, name), out r)) return r;
			for (Type t = type; r == null && t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
				r = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
					q => q.Name == name && q.GetParameters().Length < 2);
			return methods[(type, name)] = r;
		}
	}
}

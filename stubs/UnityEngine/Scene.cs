// Stand-in for the Unity engine's player loop: the scene's objects, messages found by name
// (Awake, Main, OnEnable, Start, Update, LateUpdate, OnGUI), coroutines, invokes (which, as in
// Unity, go on while their object is inactive), Instantiate's deep copy, end-of-frame Destroy and
// level loads (both with OnDisable).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Scene
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<(float due, Object obj)> delayedDestroy = new List<(float, Object)>();
		internal static int pendingLevel = -1;
		internal static int frame;

		internal static void Clear()
		{
			foreach (var g in objects) g.destroyed = true;
			objects.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear(); delayedDestroy.Clear();
			pendingLevel = -1; frame = 0;
		}

		internal static void Add(GameObject g)
		{
			g.inScene = true;
			objects.Add(g);
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[(type, name, args)] = m;
		}

		internal static object Call(Component c, string name, params object[] args)
		{
			var m = Find(c.GetType(), name, args.Length);
			if (m == null) return null;
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		// Awake, then Main, then OnEnable, as a component joins an active object of the scene.
		internal static void Wake(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			Call(c, "Awake");
			Call(c, "Main");
			if (!(c is Behaviour b) || b.enabled) Call(c, "OnEnable");
		}

		internal static void ActivationChanged(GameObject g, bool active)
		{
			foreach (var t in g.transform.Hierarchy().ToArray())
			{
				if (t != g.transform && !t.gameObject.activeSelf) continue;
				foreach (var c in t.gameObject.components.ToArray())
				{
					if (active) { if (!c.awoken) Wake(c); else if (!(c is Behaviour b) || b.enabled) Call(c, "OnEnable"); }
					else { if (!(c is Behaviour d) || d.enabled) Call(c, "OnDisable"); coroutines.RemoveAll(r => r.owner == c); }
				}
			}
		}

		internal static bool Live(Component c) => !c.destroyed && c.gameObject.inScene && c.gameObject.activeInHierarchy;

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			co.Advance();
			if (!co.done) coroutines.Add(co);
			return co;
		}

		// One frame of the player loop.
		internal static void Step()
		{
			frame++;
			foreach (var (due, obj) in delayedDestroy.Where(d => d.due <= Time.time).ToList())
			{
				delayedDestroy.Remove((due, obj));
				pendingDestroy.Add(obj);
			}
			var behaviours = Behaviours();
			foreach (var b in behaviours)
			{
				if (!Live(b) || !b.enabled || b.started) continue;
				b.started = true;
				if (Call(b, "Start") is IEnumerator e) StartCoroutine((MonoBehaviour)b, e);
			}
			foreach (var b in behaviours) if (Live(b) && b.enabled) Call(b, "Update");
			foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
			{
				if (i.rate < 0) invokes.Remove(i); else i.due += Math.Max(i.rate, 1e-4f);
				if (!i.owner.destroyed && i.owner.gameObject.inScene) Call(i.owner, i.method);
			}
			foreach (var co in coroutines.ToList())
			{
				if (!Live(co.owner)) { coroutines.Remove(co); continue; }
				if (co.lastFrame < frame && co.Ready()) co.Advance();
				if (co.done) coroutines.Remove(co);
			}
			foreach (var b in Behaviours()) if (Live(b) && b.enabled && b.started) Call(b, "LateUpdate");
			// OnGUI runs once per frame here, while Unity calls it once per GUI event, so at least
			// twice a frame, for layout and for repaint.
			foreach (var b in Behaviours()) if (Live(b) && b.enabled) Call(b, "OnGUI");
			EndOfFrame();
		}

		static List<Behaviour> Behaviours() =>
			objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();

		static void EndOfFrame()
		{
			// No OnDestroy message is sent here, and a component destroyed on its own gets no
			// OnDisable either; Unity sends OnDisable to an enabled script and OnDestroy to each
			// script being destroyed.
			while (pendingDestroy.Count > 0)
			{
				var obj = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				if (obj is GameObject g) Remove(g);
				else if (obj is Component c && !(c is Transform)) { c.destroyed = true; c.gameObject.components.Remove(c); }
				else obj.destroyed = true;
			}
			if (pendingLevel >= 0)
			{
				Application.loadedLevel = pendingLevel;
				pendingLevel = -1;
				foreach (var g in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) Remove(g);
			}
		}

		static void Remove(GameObject g)
		{
			// As in Unity, an active object's enabled scripts get OnDisable as it goes.
			if (g.activeInHierarchy) ActivationChanged(g, false);
			g.transform.parentT?.children.Remove(g.transform);
			foreach (var t in g.transform.Hierarchy().ToList())
			{
				t.gameObject.destroyed = true;
				foreach (var c in t.gameObject.components) c.destroyed = true;
				objects.Remove(t.gameObject);
			}
			coroutines.RemoveAll(c => c.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		// Instantiate: a deep copy of the object's hierarchy with its components' serialized fields,
		// references into the copied hierarchy pointing at the copies; the copy joins the scene and wakes.
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var source = original as GameObject ?? (original as Component)?.gameObject;
			// An Object that is neither a GameObject nor a Component, such as a TextAsset, comes
			// back as the same instance here, while Unity returns a copy.
			if (source == null) return original;
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(source.transform, null, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.localPos = position.Value;
			if (rotation.HasValue) copy.transform.localRot = rotation.Value;
			foreach (var t in copy.transform.Hierarchy()) Add(t.gameObject);
			foreach (var t in copy.transform.Hierarchy().ToList())
				if (t.gameObject.activeInHierarchy) foreach (var c in t.gameObject.components.ToList()) Wake(c);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(Transform from, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(from.gameObject.name, false)
			{
				activeSelf = from.gameObject.activeSelf, layer = from.gameObject.layer, tag = from.gameObject.tag
			};
			var t = g.transform;
			t.localPos = from.localPos; t.localRot = from.localRot; t.scale = from.scale;
			t.parentT = parent;
			parent?.children.Add(t);
			map[from.gameObject] = g;
			map[from] = t;
			foreach (var c in from.gameObject.components.Where(c => !(c is Transform)))
			{
				var nc = (Component)Activator.CreateInstance(c.GetType());
				nc.gameObject = g;
				g.components.Add(nc);
				map[c] = nc;
			}
			foreach (var child in from.children) CopyTree(child, t, map);
			return g;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
						yield return f;
		}

		static bool Serializable(Type t) =>
			t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) ||
			(t.IsArray && Serializable(t.GetElementType())) ||
			(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])) ||
			(t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (var f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case string _: return v;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
					return arr;
				case IList l when v.GetType().IsGenericType:
					var list = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in l) list.Add(CopyValue(e, map));
					return list;
			}
			var type = v.GetType();
			if (type.IsPrimitive || type.IsEnum) return v;
			var copy = type.IsValueType ? v : Activator.CreateInstance(type, true);
			CopyFields(v, copy, map);
			return copy;
		}
	}
}

// The engine stand-in's world (host API of the UnityEngine stand-in, not Unity's own API):
// every live GameObject, components' lifecycle messages found by name as Unity does (Awake,
// OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy...), activation, destruction,
// scenes' membership. The frame loop is in EngineFrame.cs. Not a renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
	public static partial class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> assets = new List<GameObject>();
		internal static bool loadingAsset;
		static int deferDepth;
		static readonly List<Component> pendingActivation = new List<Component>();
		static readonly List<(Object obj, float at)> toDestroy = new List<(Object, float)>();

		internal static IEnumerable<GameObject> LiveObjects() => objects.ToArray();
		internal static IEnumerable<Object> AllObjects(Type type, bool includeInactiveAndAssets)
		{
			var gos = includeInactiveAndAssets ? objects.Concat(assets) : objects.Where(g => g.activeInHierarchy);
			foreach (var g in gos.ToArray())
			{
				if (g.destroyed) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (var c in g.components.ToArray())
					if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
			}
		}
		internal static List<GameObject> Subtree(GameObject g)
		{
			var list = new List<GameObject> { g };
			for (int i = 0; i < list.Count; i++) list.AddRange(list[i].transform.children.Select(t => t.gameObject));
			return list;
		}

		internal static void Register(GameObject g)
		{
			g.isAsset = loadingAsset;
			if (loadingAsset) assets.Add(g);
			else { objects.Add(g); g.sceneHandle = buildingScene ?? activeScene; }
		}
		internal static void Attach(GameObject g, Component c) { c.go = g; g.components.Add(c); }

		#region messages
		static readonly Dictionary<(Type, string, int), MethodInfo> messageCache = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo FindMessage(Type type, string name, int argCount = 0)
		{
			var key = (type, name, argCount);
			if (messageCache.TryGetValue(key, out var found)) return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
				found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
			return messageCache[key] = found;
		}
		/// <summary>Calls a message by name if the component has it; exceptions are logged.</summary>
		internal static bool Send(Component c, string name, params object[] args)
		{
			var m = FindMessage(c.GetType(), name, args.Length);
			if (m == null) return false;
			Guard(() => m.Invoke(c, args));
			return true;
		}
		internal static void Guard(Action a)
		{
			try { a(); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
		}
		#endregion

		internal static Component AddComponent(GameObject g, Type type)
		{
			if (type == typeof(RectTransform)) return ToRectTransform(g);
			if (g.components.Count > 0 && typeof(Transform).IsAssignableFrom(type)) return g.transform;
			// Only m_Type0 is read, so a second or third type named in RequireComponent is not
			// added here, unlike Unity, which adds every type the attribute lists.
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (g.GetComponent(r.m_Type0) == null) AddComponent(g, r.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(g, c);
			if (!g.isAsset && g.activeInHierarchy) Activate(c);
			return c;
		}
		static RectTransform ToRectTransform(GameObject g)
		{
			if (g.transform is RectTransform rt) return rt;
			var old = g.transform;
			rt = new RectTransform { go = g, parentT = old.parentT };
			rt.localPos = old.localPos; rt.localRotation = old.localRotation; rt.localScale = old.localScale;
			rt.children.AddRange(old.children);
			foreach (var ch in rt.children) ch.parentT = rt;
			if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
			g.components[0] = rt;
			old.destroyed = true;
			return rt;
		}

		/// <summary>Runs a batch of creations whose Awake/OnEnable wait until the batch ends.</summary>
		internal static void Deferred(Action a)
		{
			deferDepth++;
			try { a(); }
			finally { deferDepth--; }
			while (deferDepth == 0 && pendingActivation.Count > 0)
			{
				var list = pendingActivation.ToArray();
				pendingActivation.Clear();
				foreach (var c in list) Activate(c);
			}
		}
		internal static void Activate(Component c)
		{
			if (deferDepth > 0) { if (!pendingActivation.Contains(c)) pendingActivation.Add(c); return; }
			if (c.destroyed || !c.go.activeInHierarchy) return;
			if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
			if (c is Behaviour b && b.enabledFlag && !b.onEnabled && !c.destroyed && c.go.activeInHierarchy)
			{
				b.onEnabled = true;
				Send(b, "OnEnable");
			}
		}
		static void Deactivate(Component c, bool objectInactive)
		{
			if (c is Behaviour b && b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
			if (objectInactive && c is MonoBehaviour m) StopCoroutines(m, co => true);
		}
		static void Propagate(GameObject g, bool nowActive)
		{
			foreach (var c in g.components.ToArray())
				if (nowActive) Activate(c); else Deactivate(c, true);
			foreach (var t in g.transform.children.ToArray())
				if (t.gameObject.active) Propagate(t.gameObject, nowActive);
		}
		internal static void SetActive(GameObject g, bool value)
		{
			if (g.active == value) return;
			bool was = g.activeInHierarchy;
			g.active = value;
			if (!g.isAsset && was != g.activeInHierarchy) Propagate(g, !was);
		}
		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.enabledFlag == value) return;
			b.enabledFlag = value;
			if (b.go == null || b.go.isAsset || !b.go.activeInHierarchy) return;
			if (value) Activate(b); else Deactivate(b, false);
		}

		internal static void SetParent(Transform t, Transform p, bool worldPositionStays)
		{
			if (p == t.parentT) return;
			if (p != null && p.IsChildOf(t)) { Debug.LogError("Cannot parent a transform under its own child"); return; }
			var g = t.gameObject;
			bool was = g.activeInHierarchy;
			Vector3 pos = t.position, scale = t.lossyScale; var rot = t.rotation;
			if (t.parentT != null) g.sceneHandle = t.root.gameObject.sceneHandle;
			t.parentT?.children.Remove(t);
			t.parentT = p;
			p?.children.Add(t);
			if (worldPositionStays)
			{
				t.rotation = rot;
				var ps = p != null ? p.lossyScale : Vector3.one;
				t.localScale = new Vector3(ps.x != 0 ? scale.x / ps.x : 0, ps.y != 0 ? scale.y / ps.y : 0, ps.z != 0 ? scale.z / ps.z : 0);
				t.position = pos;
			}
			if (g.isAsset) return;
			if (was != g.activeInHierarchy) Propagate(g, !was);
			foreach (var sub in Subtree(g))
				foreach (var c in sub.components.ToArray())
					if (c is Behaviour b && b.onEnabled) Send(c, "OnTransformParentChanged");
			CheckRects(t);
		}

		internal static void ScheduleDestroy(Object o, float t)
		{
			if (!toDestroy.Any(d => ReferenceEquals(d.obj, o))) toDestroy.Add((o, Time.time + t));
		}
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			switch (o)
			{
				case GameObject g:
					var all = Subtree(g);
					if (!g.isAsset)
					{
						foreach (var sub in all.Where(s => s.activeInHierarchy).ToArray())
							foreach (var c in sub.components.ToArray()) Deactivate(c, true);
						foreach (var sub in all)
							foreach (var c in sub.components.ToArray())
							{
								if (c.awoken) Send(c, "OnDestroy");
								Forget(c);
							}
					}
					foreach (var sub in all)
					{
						sub.destroyed = true;
						foreach (var c in sub.components) c.destroyed = true;
						objects.Remove(sub); assets.Remove(sub);
					}
					g.transform.parentT?.children.Remove(g.transform);
					break;
				case Transform _:
					Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead.");
					break;
				case Component c:
					Deactivate(c, true);
					if (c.awoken) Send(c, "OnDestroy");
					Forget(c);
					c.destroyed = true;
					c.go.components.Remove(c);
					break;
				default:
					o.destroyed = true;
					break;
			}
		}
		static void Forget(Component c)
		{
			if (c is MonoBehaviour m) { StopCoroutines(m, co => true); CancelInvoke(m); }
		}

		internal static void KeepOnLoad(Object target)
		{
			var g = target as GameObject ?? (target as Component)?.gameObject;
			if (g == null) return;
			if (g.transform.parentT != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			g.sceneHandle = DontDestroyScene;
		}

		/// <summary>Sends OnRectTransformDimensionsChange where a rect's size differs from the last one seen.</summary>
		internal static void CheckRects(Transform t)
		{
			if (t.gameObject == null || t.gameObject.isAsset) return;
			if (t is RectTransform rt)
			{
				var size = rt.rect.size;
				if (size != rt.lastSize)
				{
					rt.lastSize = size;
					if (t.gameObject.activeInHierarchy)
						foreach (var c in t.gameObject.components.ToArray())
							if (c is Behaviour b && b.onEnabled) Send(c, "OnRectTransformDimensionsChange");
				}
			}
			foreach (var ch in t.children.ToArray()) CheckRects(ch);
		}
	}
}

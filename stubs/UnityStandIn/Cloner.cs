// Object.Instantiate for the engine stand-in (not Unity's own code): copies an object tree and
// its components' serialized fields as Unity does (public or [SerializeField] fields of
// serializable types; for the stand-in's own components, all their fields not marked
// [NonSerialized]), re-pointing references to objects inside the copied tree at their copies.
// The copy's Awake/OnEnable run after the whole tree is built. Not a renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
	public static partial class Engine
	{
		static readonly object Skip = new object();

		internal static Object Clone(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? at)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var go = original as GameObject ?? (original as Component)?.gameObject;
			// Unity also instantiates other Object kinds, such as ScriptableObjects; here anything
			// that is not a GameObject or a component throws.
			if (go == null) throw new NotSupportedException("The engine stand-in instantiates GameObjects and components only.");
			var map = new Dictionary<Object, Object>();
			GameObject root = null;
			Deferred(() =>
			{
				root = CopyTree(go, map);
				root.name = go.name + "(Clone)";
				foreach (var pair in map.ToArray())
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, 0);
				if (parent != null) SetParent(root.transform, parent, worldStays);
				if (at != null) { root.transform.position = at.Value.pos; root.transform.rotation = at.Value.rot; }
				foreach (var g in Subtree(root)) if (g.activeInHierarchy) foreach (var c in g.components) Activate(c);
			});
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name, src.transform is RectTransform) { tag = src.tag };
			g.active = src.active;
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.CopyFrom(src.transform);
			foreach (var c in src.components.Skip(1))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				Attach(g, copy);
				if (c is Behaviour b) ((Behaviour)copy).enabledFlag = b.enabledFlag;
				map[c] = copy;
			}
			foreach (var child in src.transform.children)
			{
				var ch = CopyTree(child.gameObject, map).transform;
				ch.parentT = g.transform;
				g.transform.children.Add(ch);
			}
			return g;
		}

		static bool IsStandIn(Type t) => t.Assembly == typeof(Engine).Assembly;
		internal static bool Serialized(FieldInfo f) =>
			!f.IsStatic && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
			&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false) || IsStandIn(f.DeclaringType));

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			// Stops at the engine's own base classes, whose fields are the stand-in's bookkeeping.
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object)
				&& t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(flags)) if (Serialized(f)) yield return f;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (var f in SerializedFields(src.GetType()))
			{
				var v = CopyValue(f.GetValue(src), map, depth);
				if (v != Skip) f.SetValue(dst, v);
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
				case string _: return v;
				// Each UnityEvent becomes a new empty one, which drops the persistent listeners
				// that Unity would copy and re-point into the copy.
				case UnityEventBase e: return Activator.CreateInstance(e.GetType(), true);
			}
			var type = v.GetType();
			// Structs are copied as they are, so an Object reference inside one still points at
			// the original tree, where Unity re-points it into the copy.
			if (type.IsValueType) return v;
			if (depth > 10) return Skip;
			if (v is Array a)
			{
				var copy = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { var e = CopyValue(a.GetValue(i), map, depth + 1); if (e != Skip) copy.SetValue(e, i); }
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)v) { var e = CopyValue(item, map, depth + 1); list.Add(e == Skip ? null : e); }
				return list;
			}
			if (!type.IsSerializable || typeof(Delegate).IsAssignableFrom(type) || v is IEnumerable) return Skip;
			var obj = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : FormatterServices.GetUninitializedObject(type);
			CopyFields(v, obj, map, depth + 1);
			return obj;
		}
	}
}

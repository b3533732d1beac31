// Stands in for Unity's UnityEngine.Object: names, Unity's "== null" for destroyed objects,
// Instantiate (deep copy with references re-pointed into the copy), Destroy at the end of the
// frame, DontDestroyOnLoad and the FindObjectOfType family. Not a renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id;
		internal bool destroyed;
		string objName = "";

		public virtual string name { get => objName; set => objName = value ?? ""; }
		/// <summary>
		/// Ids are assigned here on the first call, counting up from 1, so their order follows the
		/// first query rather than creation as in Unity.
		/// </summary>
		public int GetInstanceID() => id != 0 ? id : id = ++nextId;
		public override string ToString() => $"{name} ({GetType().FullName})";
		public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
		public override int GetHashCode() => GetInstanceID();

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) =>
			ReferenceEquals(a, b) || (ReferenceEquals(a, null) ? !Alive(b) : ReferenceEquals(b, null) && !Alive(a));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);

		public static void Destroy(Object obj, float t = 0) { if (Alive(obj)) Engine.ScheduleDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object target) => Engine.KeepOnLoad(target);

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, false, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
			(T)Engine.Clone(original, parent, worldPositionStays, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			(T)Engine.Clone(original, null, false, (position, rotation));
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
			(T)Engine.Clone(original, parent, false, (position, rotation));

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static Object[] FindObjectsOfType(Type type) => Engine.AllObjects(type, false).ToArray();
	}
}

// Stands in for Unity's GameObject: a named, tagged node holding components and a transform,
// with SetActive / activeSelf / activeInHierarchy and the static Find helpers. Not a renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityStandIn;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool isAsset;       // a loaded prefab: outside the world, gets no messages
		internal int sceneHandle;    // meaningful on roots; children follow their root
		/// <summary>
		/// Any string is taken as a tag. Unity throws UnityException when a tag is set that is not
		/// defined in its Tag Manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) : this(name, false, components) { }
		internal GameObject(string name, bool rect, params Type[] types)
		{
			this.name = name;
			Engine.Register(this);
			var tr = rect || types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Engine.Attach(this, tr);
			foreach (var t in types) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public Scene scene => new Scene(transform.root.gameObject.sceneHandle);
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => Engine.SetActive(this, value);
		public bool CompareTag(string t) => tag == t;

		public Component AddComponent(Type type) => Engine.AddComponent(this, type);
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			Engine.Subtree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent(typeof(T)) is Component c) return (T)(object)c;
			return default;
		}

		public static GameObject Find(string name)
		{
			var parts = name.Split('/');
			bool absolute = name.StartsWith("/");
			return Engine.LiveObjects().FirstOrDefault(g =>
			{
				if (!g.activeInHierarchy) return false;
				var t = g.transform;
				for (int i = parts.Length - 1; i >= (absolute ? 1 : 0); i--, t = t.parent)
					if (t == null || t.name != parts[i]) return false;
				return !absolute || t == null;
			});
		}
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// An unknown tag simply matches nothing here. Unity's tag searches throw UnityException
		/// for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.LiveObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}
}

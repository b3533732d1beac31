// Stands in for Unity's Component, Behaviour and MonoBehaviour: the component model, enabled
// state, coroutines and Invoke. Messages (Awake, Start, Update...) are found by name and called
// by the frame loop in UnityStandIn.Engine. Not a renderer.
using System;
using System.Collections;
using UnityStandIn;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
		public bool CompareTag(string t) => go.tag == t;
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

		/// <summary>
		/// Calls the method on every MonoBehaviour of this object (and of its parents, upwards).
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Send(methodName, options, false);
		public void SendMessageUpwards(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Send(methodName, options, true);

		void Send(string methodName, SendMessageOptions options, bool upwards)
		{
			bool received = false;
			// Nothing checks whether an object is active, so receivers on an inactive GameObject
			// are called too. Unity sends no messages to inactive objects.
			for (Transform t = transform; t != null; t = upwards ? t.parent : null)
				foreach (var c in t.gameObject.GetComponents<MonoBehaviour>())
				{
					var method = Engine.FindMessage(c.GetType(), methodName);
					if (method != null) { received = true; method.Invoke(c, null); }
				}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		internal bool onEnabled;   // OnEnable called and OnDisable not yet
		internal bool started;
		public bool enabled { get => enabledFlag; set => Engine.SetEnabled(this, value); }
		public bool isActiveAndEnabled => onEnabled;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName) =>
			StartCoroutine((IEnumerator)Engine.FindMessage(GetType(), methodName)?.Invoke(this, null));
		public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, c => c == routine);
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.root == routine);
		public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);

		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
	}
}

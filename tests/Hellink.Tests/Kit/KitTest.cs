using System.Reflection;
using UnityEngine;

namespace Hellink.Tests.Kit
{
	/// <summary>
	/// Builds objects as a scene holds them: the inspector's fields are set before they wake.
	/// </summary>
	public abstract class KitTest : GameTest
	{
		protected static void Set(object target, string field, object value)
		{
			FieldInfo info = null;
			for (System.Type type = target.GetType(); info == null; type = type.BaseType)
			{
				info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			info.SetValue(target, value);
		}

		/// <summary>
		/// Adds T to the object with its fields set before Awake and OnEnable run.
		/// </summary>
		protected static T Wake<T>(GameObject target, params (string field, object value)[] fields) where T : Component
		{
			bool active = target.activeSelf;
			target.SetActive(false);
			T component = target.AddComponent<T>();
			foreach ((string field, object value) in fields)
			{
				Set(component, field, value);
			}
			target.SetActive(active);
			return component;
		}

		/// <summary>
		/// A UI object (with a RectTransform) under the parent, or a root.
		/// </summary>
		protected static GameObject Ui(string name, GameObject parent = null)
		{
			GameObject ui = new GameObject(name, typeof(RectTransform));
			ui.transform.SetParent(parent?.transform, false);
			return ui;
		}
	}
}

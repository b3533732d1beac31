// Prefab files of the engine stand-in (not Unity's format): Resources/<path>.prefab is JSON:
//   {"name":"Root","tag":"Untagged","active":true,
//    "components":[{"type":"UnityEngine.UI.Image","fields":{"raycastTarget":false,
//       "sprite":{"asset":"GUI/x"},"target":{"ref":"Child/Sub"},
//       "label":{"ref":"Child","component":"UnityEngine.UI.Text"}}}],
//    "children":[{...same shape...}]}
// Component types by full name (searched in the loaded assemblies). A field is set by its name
// (public or [SerializeField] field, else a settable property): plain JSON values (Vector2/3 as
// {"x":..}, Color as {"r":..}), {"ref":"path/under/root"} for a GameObject, Transform or
// component inside the prefab ("" is the root; "component" names the type when the field's type
// does not), {"asset":"path"} for art loaded through Resources. If the root has a RectTransform
// (listed as a component, or needed by one), every object gets one; its "anchoredPosition",
// "sizeDelta", "anchorMin", "anchorMax" and "pivot" are set like fields. A loaded prefab stays
// outside the world: it gets no messages until Instantiate copies it. Not a renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
	static class Prefabs
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static Type FindType(string fullName)
		{
			if (types.TryGetValue(fullName, out var t)) return t;
			t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(x => x != null);
			return types[fullName] = t ?? throw new InvalidDataException($"Prefab component type '{fullName}' not found");
		}

		internal static GameObject Load(string file, string name)
		{
			var json = JObject.Parse(File.ReadAllText(file));
			var pending = new List<(Component c, JObject fields)>();
			Engine.loadingAsset = true;
			GameObject root;
			try
			{
				bool rect = ((JArray)json["components"] ?? new JArray()).Select(c => FindType((string)c["type"]))
					.Any(t => t == typeof(RectTransform) || t.GetCustomAttributes(typeof(RequireComponent), true)
						.Cast<RequireComponent>().Any(r => r.m_Type0 == typeof(RectTransform)));
				root = Build(json, rect, pending);
				root.name = name;
			}
			finally { Engine.loadingAsset = false; }
			foreach (var (c, fields) in pending)
				foreach (var p in fields.Properties()) Set(c, p.Name, p.Value, root);
			return root;
		}

		static GameObject Build(JObject j, bool rect, List<(Component, JObject)> pending)
		{
			var g = new GameObject((string)j["name"] ?? "GameObject", rect) { tag = (string)j["tag"] ?? "Untagged" };
			g.active = (bool?)j["active"] ?? true;
			foreach (JObject c in (JArray)j["components"] ?? new JArray())
			{
				var type = FindType((string)c["type"]);
				var comp = g.AddComponent(type);
				if (c["fields"] is JObject f) pending.Add((comp, f));
			}
			foreach (JObject child in (JArray)j["children"] ?? new JArray())
				Build(child, rect, pending).transform.SetParent(g.transform, false);
			return g;
		}

		static void Set(Component c, string name, JToken value, GameObject root)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (var t = c.GetType(); t != null; t = t.BaseType)
			{
				var f = t.GetField(name, flags | BindingFlags.DeclaredOnly);
				if (f != null && !f.IsStatic && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
				{
					f.SetValue(c, Convert(value, f.FieldType, root));
					return;
				}
			}
			var prop = c.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
			if (prop == null || !prop.CanWrite) throw new InvalidDataException($"Prefab field '{name}' not found on {c.GetType().FullName}");
			prop.SetValue(c, Convert(value, prop.PropertyType, root));
		}

		static object Convert(JToken v, Type type, GameObject root)
		{
			if (v is JObject o && o["ref"] != null)
			{
				var path = (string)o["ref"];
				var t = path == "" || path == "." ? root.transform : root.transform.Find(path)
					?? throw new InvalidDataException($"Prefab reference '{path}' not found under {root.name}");
				if (type == typeof(GameObject)) return t.gameObject;
				var wanted = o["component"] != null ? FindType((string)o["component"]) : type;
				return t.gameObject.GetComponent(wanted);
			}
			if (v is JObject a && a["asset"] != null) return Resources.Load((string)a["asset"], type);
			if (v is JArray arr && type != typeof(string))
			{
				var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				var items = arr.Select(x => Convert(x, element, root)).ToArray();
				if (type.IsArray) { var array = Array.CreateInstance(element, items.Length); items.CopyTo(array, 0); return array; }
				var list = (IList)Activator.CreateInstance(type);
				foreach (var x in items) list.Add(x);
				return list;
			}
			if (type == typeof(Color) && v is JObject col && col["a"] == null) col["a"] = 1;
			return v.ToObject(type);
		}
	}
}

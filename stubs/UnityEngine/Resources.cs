// Stands in for Unity's Resources: loads from <program folder>/Resources. Text files (.xml, .txt,
// .json, .bytes) become TextAssets; "<path>.prefab" is a JSON prefab (format in UnityStandIn/
// Prefabs.cs) loaded as a GameObject outside the world; Sprite, AudioClip, Material, Texture2D
// and Shader are blank placeholders named after the path. Loaded assets are cached per path.
// Not a renderer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
		static readonly string[] TextExtensions = { ".xml", ".txt", ".json", ".bytes" };
		internal static string Root => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
		internal static void ClearCache() => cache.Clear();

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type type)
		{
			var key = (path, type);
			if (cache.TryGetValue(key, out var found) && found) return found;
			return cache[key] = Find(path, type);
		}
		static Object Find(string path, Type type)
		{
			var file = Path.Combine(Root, path);
			var name = Path.GetFileName(path);
			bool prefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
			if (prefab && File.Exists(file + ".prefab"))
				return typeof(Component).IsAssignableFrom(type) ? Load<GameObject>(path)?.GetComponent(type) : Prefabs.Load(file + ".prefab", name);
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				var text = TextExtensions.Select(e => file + e).FirstOrDefault(File.Exists);
				return text == null ? null : new TextAsset(File.ReadAllBytes(text)) { name = name };
			}
			Object art = type == typeof(Sprite) ? new Sprite() : type == typeof(AudioClip) ? new AudioClip() : type == typeof(Shader) ? new Shader()
				: type == typeof(Texture2D) ? new Texture2D(1, 1) : type == typeof(Material) ? new Material((Shader)null) : (Object)null;
			if (art != null) art.name = name;
			return art;
		}

		/// <summary>Every object of the type, inactive ones and loaded prefabs included.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			var all = Engine.AllObjects(type, true).ToArray();
			var typed = Array.CreateInstance(type, all.Length);
			Array.Copy(all, typed, all.Length);
			return (Object[])typed;
		}
		public static T[] FindObjectsOfTypeAll<T>() where T : Object => FindObjectsOfTypeAll(typeof(T)).Cast<T>().ToArray();
		public static AsyncOperation UnloadUnusedAssets()
		{
			var op = new AsyncOperation();
			op.Finish();
			return op;
		}
	}
}

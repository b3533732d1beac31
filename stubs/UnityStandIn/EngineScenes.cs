// The engine stand-in's scenes (host API, not Unity's own): the host registers each scene with
// the code that builds its root objects. A load runs that code; objects created meanwhile belong
// to the scene and get Awake/OnEnable after it returns, in creation order. Async loads take
// three frames to reach progress 0.9, stay there while allowSceneActivation is false, and
// activate on a later frame; they complete one at a time, in the order asked. Not a renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandIn
{
	public static partial class Engine
	{
		internal sealed class SceneData
		{
			internal int handle, buildIndex;
			internal string name;
			internal bool loaded;
		}
		sealed class SceneLoad : AsyncOperation
		{
			internal int index;
			internal LoadSceneMode mode;
		}

		static readonly Dictionary<int, (string name, Action build)> registered = new Dictionary<int, (string, Action)>();
		static readonly List<SceneData> scenes = new List<SceneData>();
		static readonly List<SceneLoad> asyncLoads = new List<SceneLoad>(), syncLoads = new List<SceneLoad>();
		static int nextSceneHandle;
		internal static int activeScene, DontDestroyScene;
		static int? buildingScene;
		internal static float levelLoadTime;

		/// <summary>Registers a scene: build() creates its root objects when it loads.</summary>
		public static void RegisterScene(int buildIndex, string name, Action build) => registered[buildIndex] = (name, build);

		/// <summary>Adds code that runs at each load of the registered scene, after the code it was registered with.</summary>
		public static void AddToScene(int buildIndex, Action build) => registered[buildIndex] = (registered[buildIndex].name, registered[buildIndex].build + build);

		static void ResetScenes()
		{
			registered.Clear(); scenes.Clear(); asyncLoads.Clear(); syncLoads.Clear();
			buildingScene = null;
			levelLoadTime = 0;
			DontDestroyScene = NewScene("DontDestroyOnLoad", -1).handle;
			activeScene = NewScene("", -1).handle;
		}
		static SceneData NewScene(string name, int index)
		{
			var s = new SceneData { handle = ++nextSceneHandle, name = name, buildIndex = index, loaded = true };
			scenes.Add(s);
			return s;
		}
		internal static SceneData FindScene(int handle) => scenes.FirstOrDefault(s => s.handle == handle);
		internal static IEnumerable<SceneData> LoadedScenes() => scenes.Where(s => s.loaded && s.handle != DontDestroyScene);
		internal static int IndexOf(string name)
		{
			foreach (var r in registered) if (r.Value.name == name) return r.Key;
			return -1;
		}

		internal static AsyncOperation LoadScene(int index, LoadSceneMode mode, bool async)
		{
			if (!registered.ContainsKey(index))
			{
				Debug.LogError($"Scene with build index {index} couldn't be loaded because it has not been registered with the engine stand-in.");
				return null;
			}
			var op = new SceneLoad { index = index, mode = mode };
			(async ? asyncLoads : syncLoads).Add(op);
			return op;
		}
		static void RunPendingLoads()
		{
			foreach (var op in syncLoads.ToArray()) { syncLoads.Remove(op); LoadNow(op); }
		}
		static void AdvanceSceneLoads()
		{
			if (asyncLoads.Count == 0) return;
			var op = asyncLoads[0];
			if (op.progressValue < 0.9f) op.progressValue = Math.Min(0.9f, op.progressValue + 0.3f);
			else if (op.allowSceneActivation) { asyncLoads.RemoveAt(0); LoadNow(op); }
		}
		static void LoadNow(SceneLoad op)
		{
			var (name, build) = registered[op.index];
			if (op.mode == LoadSceneMode.Single)
			{
				foreach (var s in LoadedScenes().ToArray()) UnloadScene(s);
				levelLoadTime = Time.time;
			}
			var scene = NewScene(name, op.index);
			if (op.mode == LoadSceneMode.Single || FindScene(activeScene)?.loaded != true) activeScene = scene.handle;
			Deferred(() =>
			{
				buildingScene = scene.handle;
				try { Guard(build); }
				finally { buildingScene = null; }
			});
			op.Finish();
		}
		internal static bool UnloadScene(SceneData s)
		{
			if (s == null || !s.loaded) return false;
			foreach (var g in objects.Where(g => g.transform.parentT == null && g.sceneHandle == s.handle).ToArray()) DestroyNow(g);
			s.loaded = false;
			scenes.Remove(s);
			if (activeScene == s.handle) activeScene = LoadedScenes().FirstOrDefault()?.handle ?? 0;
			return true;
		}
	}
}

// Stands in for Unity's UnityEngine.SceneManagement: scenes by name and build index, registered by
// the host with UnityStandIn.Engine.RegisterScene. Loading runs the registered build code.
// Not a renderer.
using System;
using System.Linq;
using UnityStandIn;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene : IEquatable<Scene>
	{
		readonly int id;
		internal Scene(int handle) { id = handle; }
		Engine.SceneData Data => Engine.FindScene(id);
		public int handle => id;
		public string name => Data?.name;
		public int buildIndex => Data?.buildIndex ?? -1;
		public static bool operator ==(Scene a, Scene b) => a.id == b.id;
		public static bool operator !=(Scene a, Scene b) => a.id != b.id;
		public bool Equals(Scene o) => id == o.id;
		public override bool Equals(object o) => o is Scene s && Equals(s);
		public override int GetHashCode() => id;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene(Engine.activeScene);

		/// <summary>As in Unity, the load completes at the start of the next frame.</summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
			Engine.LoadScene(Engine.IndexOf(sceneName), mode, false);
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) =>
			Engine.LoadScene(sceneBuildIndex, mode, false);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
			Engine.LoadScene(Engine.IndexOf(sceneName), mode, true);
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) =>
			Engine.LoadScene(sceneBuildIndex, mode, true);

		/// <summary>Unloads at once: the scene's objects get OnDisable/OnDestroy. False when not loaded.</summary>
		public static bool UnloadScene(string sceneName) =>
			Engine.UnloadScene(Engine.LoadedScenes().FirstOrDefault(s => s.name == sceneName));
		public static bool UnloadScene(int sceneBuildIndex) =>
			Engine.UnloadScene(Engine.LoadedScenes().FirstOrDefault(s => s.buildIndex == sceneBuildIndex));
	}
}

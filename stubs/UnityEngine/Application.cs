// Stands in for Unity's Application, Debug, Time, SystemInfo and QualitySettings. Folders come from
// the host (see README): Resources and StreamingAssets under the program's base folder, the
// persistent data folder from UNITY_PERSISTENT_DATA_PATH or ~/.local/share/hellink.
// Not a renderer.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using UnityStandIn;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
	}
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese,
		Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak,
		Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional,
		Unknown
	}
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		internal static void RaiseLog(string message, string stack, LogType type) => logMessageReceived?.Invoke(message, stack, type);

		static string BaseDir => AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
		public static string dataPath => BaseDir;
		public static string streamingAssetsPath => Path.Combine(BaseDir, "StreamingAssets");
		public static string persistentDataPath
		{
			get
			{
				var dir = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "hellink");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static bool isPlaying => true;
		public static bool isEditor => false;
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>The host program's version (Unity takes it from the build's settings).</summary>
		public static string version => Assembly.GetEntryAssembly()?.GetName().Version?.ToString(2) ?? "1.0";
		/// <summary>
		/// Environment.OSVersion.Platform reports Unix on macOS as well, so macOS gives
		/// LinuxPlayer, where Unity gives OSXPlayer.
		/// </summary>
		public static RuntimePlatform platform =>
			Environment.OSVersion.Platform == PlatformID.Unix ? RuntimePlatform.LinuxPlayer
			: Environment.OSVersion.Platform == PlatformID.MacOSX ? RuntimePlatform.OSXPlayer : RuntimePlatform.WindowsPlayer;
		public static SystemLanguage systemLanguage
		{
			get
			{
				var c = CultureInfo.CurrentUICulture;
				// The English name must equal a member's name exactly, or the result is Unknown.
				// Unity still reports the language for cultures whose English name is worded
				// otherwise.
				var n = (c.IsNeutralCulture || c.Parent == CultureInfo.InvariantCulture ? c : c.Parent).EnglishName;
				return Enum.TryParse(n, out SystemLanguage l) ? l : SystemLanguage.Unknown;
			}
		}
		/// <summary>The setting UNITY_INTERNET_REACHABILITY (a NetworkReachability name) when set, else a real
		/// check: reachable when any network interface other than loopback is up.</summary>
		public static NetworkReachability internetReachability =>
			Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_INTERNET_REACHABILITY"), out NetworkReachability set) ? set
			: NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
				&& n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
				? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		/// <summary>Sends OnApplicationQuit to every live MonoBehaviour and stops Engine.Run.</summary>
		public static void Quit() => Engine.Quit();
	}

	public static class Debug
	{
		public static bool isDebugBuild => false;
		public static void Log(object message) => Write(message, LogType.Log);
		public static void LogWarning(object message) => Write(message, LogType.Warning);
		public static void LogError(object message) => Write(message, LogType.Error);
		public static void LogException(Exception e) => Write(e.GetType().FullName + ": " + e.Message, LogType.Exception, e.StackTrace ?? "");
		static readonly object gate = new object();
		static void Write(object message, LogType type, string stack = "")
		{
			var text = message?.ToString() ?? "Null";
			lock (gate)
				if (type == LogType.Log) Console.Out.WriteLine(text);
				else Console.Error.WriteLine(stack == "" ? $"{type}: {text}" : $"{type}: {text}\n{stack}");
			Application.RaiseLog(text, stack, type);
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeSinceLevelLoad => time - Engine.levelLoadTime;
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1;
		internal static void ResetClock() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0; frameCount = 0; timeScale = 1; }
		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt; unscaledTime += dt;
			// deltaTime has no cap here, so one long frame gives one large step. Unity limits
			// deltaTime to Time.maximumDeltaTime.
			deltaTime = dt * timeScale; time += deltaTime;
		}
	}

	public static class SystemInfo
	{
		/// <summary>A hash of the machine id (or machine name), so it is stable per machine.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				var id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				using (var sha = SHA1.Create())
					return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(id)).Select(b => b.ToString("x2")));
			}
		}
		public static DeviceType deviceType => DeviceType.Desktop;
		public static string deviceModel
		{
			get
			{
				const string dmi = "/sys/class/dmi/id/product_name";
				try { if (File.Exists(dmi)) return File.ReadAllText(dmi).Trim(); } catch (IOException) { } catch (UnauthorizedAccessException) { }
				return Environment.MachineName;
			}
		}
		public static string deviceName => Environment.MachineName;
		public static string operatingSystem => Environment.OSVersion.ToString();
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}
}

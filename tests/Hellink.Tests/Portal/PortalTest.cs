/*
 * Covers the portal client and the save helpers: the guest manager and its singleton, portal time
 * with a local fallback, a request budget against a server that never answers, and ciphered
 * account files. It also covers the login data holders and the file and save utilities. Tests that
 * wait on the network use a real-time loop because answers arrive on other threads. Paths starting
 * with a slash are relative to DataPath, as the direct reads show.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using Misalia.Portal;
using Misalia.SaveTools;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityStandIn;
using Xunit;

namespace Hellink.Tests.Portal
{
	public class PortalTest : GameTest
	{
		public class Save
		{
			public int level;
			public string name;
		}

		/// <summary>
		/// Runs frames in real time (requests answer on other threads) until the task is done.
		/// </summary>
		private static T Await<T>(Task<T> task)
		{
			Stopwatch clock = Stopwatch.StartNew();
			// Frames keep running with a short sleep between them, for up to 30 seconds of wall
			// time, so work on other threads can finish and be picked up.
			while (!task.IsCompleted && clock.Elapsed.TotalSeconds < 30)
			{
				Frames();
				Thread.Sleep(5);
			}
			// Fails with a message once the limit passes, instead of blocking on Result.
			Assert.True(task.IsCompleted, "task not done after 30 s");
			return task.Result;
		}

		[Fact]
		public void GuestConnectsOfflineWithTheDeviceId()
		{
			PortalManager held = new GameObject("Portal").AddComponent<PortalManager_NoLogin>();
			Assert.Same(held, PortalManager.Instance);
			bool? offline = null;
			held.OnConnectAsGuest += flag => offline = flag;
			// Offline mode is forced before the request, so the guest event reports true.
			held.ForceOfflineMode(true);
			held.RequestConnection();

			Assert.True(offline);
			Assert.Equal(UserStatus.OfflineAnonymous, UserStatusUtility.Anonymous);
			Assert.Equal(UserStatus.OnlineAnonymous, held.GetUserStatus());
			Assert.False(held.GetUserStatus().IsConnected());
			Assert.Equal("anon_" + SystemInfo.deviceUniqueIdentifier, held.GetUserId());
			string log = null;
			Application.LogCallback keep = (message, stack, type) => log = message;
			Application.logMessageReceived += keep;
			// With no user connected, disconnecting only logs a message, and the callback keeps
			// the last one logged.
			held.DisconnectCurrentUser();
			Application.logMessageReceived -= keep;
			Assert.Contains(PortalManager.NO_USER_TO_DISCONNECT, log);
		}

		[Fact]
		public void InstanceMakesTheGuestManagerWhenTheSceneHoldsNone()
		{
			Assert.IsType<PortalManager_NoLogin>(PortalManager.Instance);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<PortalManager>());
		}

		[Fact]
		public void ReloadingASceneThatHoldsTheManagerKeepsTheFirstInstance()
		{
			Engine.RegisterScene(0, "Portal", () => new GameObject("Portal").AddComponent<PortalManager_NoLogin>());
			AsyncOperation load = SceneManager.LoadSceneAsync(0, LoadSceneMode.Single);
			RunUntil(() => load.isDone);
			PortalManager held = UnityEngine.Object.FindObjectOfType<PortalManager>();
			load = SceneManager.LoadSceneAsync(0, LoadSceneMode.Single);
			// The reload brings in a new manager, but the first one survives and stays the
			// instance.
			RunUntil(() => load.isDone);
			Frames();

			Assert.NotNull(held);
			Assert.Same(held, PortalManager.Instance);
		}

		[Fact]
		public void PortalTimeFallsBackToLocalTimeWhenThePortalCannotBeReached()
		{
			DateTime before = DateTime.UtcNow;
			Frames();
			DateTime utc = Await(PortalManager.Instance.GetPortalUtc());
			// With no portal reachable, the result is the local UTC time, falling between the
			// readings taken before and after.
			Assert.InRange(utc, before, DateTime.UtcNow);
		}

		[Fact]
		public void ARequestWithoutTimeoutStopsAtTheBudget()
		{
			// Port 0 lets the system pick a free port; the listener accepts connections but never
			// replies.
			TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
			silent.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/utc";
			Func<UnityWebRequest> get = () => UnityWebRequest.Get(url);
			Frames();
			// With the arguments 1 and 1, the attempt ends unanswered and reports failure instead
			// of waiting on the silent server.
			TryUnityWebRequest trying = Await(get.TryAwait(1, 1));
			silent.Stop();
			Assert.False(trying.success);
		}

		[Fact]
		public void AccountFilesAreCipheredPerNameAndErased()
		{
			AccountModel.SaveFile("Token", new Token("secret-token", new DateTime(2030, 1, 1)));
			// Saving an account file also writes UserData.fs in the LoginData folder, and the
			// token file holds no plain text.
			Assert.True(File.Exists(Path.Combine(DataPath, "LoginData", "UserData.fs")));
			Assert.DoesNotContain("secret-token", File.ReadAllText(Path.Combine(DataPath, "LoginData", "Token.fs")));
			Assert.True(AccountModel.TryLoadFile("Token", out Token token));
			Assert.Equal("secret-token", token.value);
			AccountModel.EraseFile("Token");
			Assert.False(AccountModel.TryLoadFile("Token", out token));

			new AccountModel().AutoConnect = true;
			Assert.Equal(1, PlayerPrefs.GetInt("AutoConnect"));
		}

		[Fact]
		public void LoginHoldersSetReadAndClearThePortalsUserData()
		{
			AccountModel model = PortalManager.Instance.Model;
			model.Status.Set("teacher");
			Assert.Equal(StatusType.TEACHER, model.Status.GetStatusTypeValue);
			Assert.Equal("TEACHER", model.Status.ToString());
			model.Status.Set("guest");
			// An unknown status such as guest makes the lookup fail, with STUDENT as the out
			// value.
			Assert.False(model.Status.TryGetStatusTypeValue(out StatusType status));
			Assert.Equal(StatusType.STUDENT, status);
			model.UEList.Set(new[] { new UE("UE1", "Maths", false) });
			Assert.Equal("[\nUE_CODE: UE1, UE_name: Maths,\n]", model.UEList.ToString());
			model.FriendList.Set(new[] { new Friend("7", "Ann", "a.png") });
			Assert.Equal("Ann", model.FriendList.Get[0].pseudo);
			model.Username.Set("Ann");
			model.Username.Clear();
			Assert.False(model.Username.TryGet(out string name));
			// A cleared holder reads as missing and prints as Null.
			Assert.Equal("Null", model.Username.ToString());
			LoginToken token = new LoginToken("Token", "token");
			Assert.True(token.Enabled);
			token.Set(new Token("t", DateTime.MaxValue));
			Assert.Equal("t", token.Get.value);
		}

		[Fact]
		public void FilesAreWrittenCipheredCompressedListedAndDeleted()
		{
			byte[] data = { 1, 2, 3, 0, 5 };
			byte[] ciphered = FileUtils.CipherData(data, "pass");
			Assert.Equal(data, FileUtils.DecipherData(ciphered, "pass"));
			Assert.Equal("héllo", FileUtils.DecipherString(FileUtils.CipherString("héllo", "pass"), "pass"));
			ciphered[70] ^= 1;
			// Flipping one bit of the ciphered bytes makes deciphering throw rather than return
			// altered data.
			Assert.Throws<SecurityException>(() => FileUtils.DecipherData(ciphered, "pass"));
			Assert.Equal(data, FileUtils.Decompress(FileUtils.Compress(data)));

			FileUtils.WriteFile("text", "/Saves/a.txt");
			FileUtils.WriteFile(data, "/Saves/b.bin");
			Assert.Equal("text", FileUtils.ReadFileToString("/Saves/a.txt"));
			Assert.Equal(data, FileUtils.ReadFileToBytes("/Saves/b.bin"));
			Assert.Equal(5, FileUtils.FileSize("/Saves/b.bin"));
			// The folder size is the sum of its files: 4 bytes of text plus 5 of data gives 9.
			Assert.Equal(9, FileUtils.FolderSize("/Saves"));
			Assert.Single(FileUtils.FolderFiles("/Saves", "txt"));
			FileUtils.FileDelete("/Saves/a.txt");
			Assert.False(FileUtils.FileExists("/Saves/a.txt"));
			FileUtils.FolderDelete("/Saves");
			Assert.False(FileUtils.FolderExists("/Saves"));
		}

		[Fact]
		public void SavesAreKeptAsPlainOrCipheredJsonAndTexturesAsCipheredPng()
		{
			SaveUtils.WriteSync(new Save { level = 3 }, "/save.json");
			Assert.Equal(3, SaveUtils.ReadSync<Save>("/save.json").level);
			SaveUtils.SecureWriteSync(new Save { name = "Bob" }, "/save.fs", "key");
			// The secure write leaves the name unreadable in the file, and reading with the same
			// key restores it.
			Assert.DoesNotContain("Bob", File.ReadAllText(DataPath + "/save.fs"));
			Assert.Equal("Bob", SaveUtils.SecureReadSync<Save>("/save.fs", "key").name);

			byte[] png = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 4, 0, 0, 0, 3 };
			Texture2D image = new Texture2D(2, 2);
			image.LoadImage(png);
			SaveUtils.TextureWriteSync(image, "/avatar.fs", "key");
			Texture2D read = SaveUtils.TextureReadSync("/avatar.fs", "key");
			// The texture read back encodes to the bytes it was loaded from and keeps the loaded
			// width rather than the 2 by 2 it was created with.
			Assert.Equal(png, read.EncodeToPNG());
			Assert.Equal(4, read.width);
		}
	}
}

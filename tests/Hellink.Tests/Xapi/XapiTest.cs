using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using LrsStandIn;
using Misalia.Xapi;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Hellink.Tests.Xapi
{
	/// <summary>
	/// Each test has its own LRS stand-in on a free port, keeping its statements in the test's folder.
	/// </summary>
	public abstract class XapiTest : GameTest, IDisposable
	{
		protected readonly LrsServer Lrs;

		protected XapiTest()
		{
			XAPIConfig.DEBUG_MODE = false;
			Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", "ReachableViaLocalAreaNetwork");
			Lrs = new LrsServer(LrsServer.FreePort(), Path.Combine(DataPath, "lrs.jsonl"));
			Lrs.Start();
		}

		public new void Dispose()
		{
			Lrs.Stop();
			Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", null);
			base.Dispose();
		}

		protected static StatementManager Manager => StatementManager.Instance;

		/// <summary>
		/// Wakes the statement objects as the game does (the connection brings the queue and the
		/// sender) and runs their Start, which reads the kept queue. The shipped addresses name the
		/// stand-in's usual port: each batch is sent to this test's port instead.
		/// </summary>
		protected StatementSender StartXapi()
		{
			_ = StatementMisaliaConnection.Instance;
			StatementSender sender = StatementSender.Instance;
			sender.OnBeforeSendStatement += () => sender.LRSAdresses.ForEach(address => address.url = new UriBuilder(address.url) { Port = Lrs.Port }.Uri.ToString());
			Frames();
			return sender;
		}

		/// <summary>
		/// Quits (the queue is kept), then starts a fresh world on the same persistent data.
		/// </summary>
		protected StatementSender Restart()
		{
			Application.Quit();
			Engine.Reset();
			return StartXapi();
		}

		protected static Statement Played(string name, bool actor = true, bool verb = true)
		{
			return new Statement
			{
				actor = actor ? new Agent { name = name } : null,
				verb = verb ? new Verb { id = StatementsVerbIDs.PRESSED_VERB.uri } : null,
				@object = new Activity { id = StatementsActivityIDs.UI_ELEMENTS_ACTIVITY.uri }
			};
		}

		/// <summary>
		/// Runs frames of the given length in real time (the LRS answers on another thread).
		/// </summary>
		protected static void WaitFor(Func<bool> condition, float frameTime = 0.1f)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!condition() && clock.Elapsed.TotalSeconds < 20)
			{
				Engine.Frame(frameTime);
				Thread.Sleep(5);
			}
			Assert.True(condition(), "condition not reached after 20 s");
		}
	}
}

/*
 * Checks when and how batches reach the LRS. Batches leave on a five-second timer, or at once when
 * more than five statements wait. Their anonymity follows the consent answer, and a token taken
 * after consent adds a bearer header and an /at/ path. Statements never reach the LRS when they
 * are invalid, over the cap, unauthorised, sent in debug mode or sent offline.
 */
using System;
using System.Linq;
using Misalia.Xapi;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Hellink.Tests.Xapi
{
	public class SendTest : XapiTest
	{
		[Fact]
		public void BatchesReachTheLrsEveryFiveSecondsOrPastFiveStatements()
		{
			StartXapi();
			// A consent answer of false still lets batches go, marked anonymous as checked below.
			XAPIConfig.SetUserEULA(false);
			Manager.AddStatementToWaitingList(Played("timed"));
			// At 4.5 seconds the lone statement is still waiting; it leaves just after, matching
			// the five-second timer.
			WaitFor(() => Time.time >= 4.5f, 0.5f);
			Assert.Empty(Lrs.Batches);
			WaitFor(() => Lrs.Batches.Count == 1 && Manager.listStatements.Count == 0, 0.5f);

			for (int i = 0; i < 6; i++)
			{
				Manager.AddStatementToWaitingList(Played("burst" + i));
			}
			// Six statements go out as one batch without waiting for the timer, giving batch sizes
			// 1 and 6.
			WaitFor(() => Lrs.Batches.Count == 2 && Manager.listStatements.Count == 0, 0f);

			Assert.Equal(new[] { 1, 6 }, Lrs.Batches.Select(batch => batch.Ids.Count));
			Assert.All(Lrs.Batches, batch => Assert.True(batch.Anonym));
			// Indices 0, 1 and 6 pick the first statement of each batch and the last of the
			// second: 1 + 6 = 7 statements, so the last index is 6.
			Assert.Equal(new[] { "timed", "burst0", "burst5" }, new[] { 0, 1, 6 }.Select(i => (string)Lrs.Statements[i]["actor"]["name"]));
		}

		[Fact]
		public void AnAccessTokenTakenAfterConsentAuthorisesTheBatches()
		{
			StartXapi();
			XAPIConfig.SetUserEULA(true);
			StatementMisaliaConnection.Instance.AccessTokenToUse = "token";
			// The token is set before SetAuthKey(true), and the batch then carries it in its
			// Authorization header.
			StatementMisaliaConnection.Instance.SetAuthKey(true);
			Manager.AddStatementToWaitingList(Played("signed in"));
			WaitFor(() => Lrs.Batches.Count == 1, 0.5f);

			Assert.Contains("/at/", Lrs.Batches[0].Path);
			Assert.Equal("Bearer token", Lrs.Batches[0].Authorization);
		}

		[Fact]
		public void InvalidStatementsAndClosedGatesKeepStatementsFromTheLrs()
		{
			StartXapi();
			Manager.AddStatementToWaitingList(Played("before consent"));
			// With no consent answer nothing is sent even past the timer; WipeStatements empties
			// the queue so the later counts start from zero.
			WaitFor(() => Time.time > 6, 0.5f);
			Assert.Empty(Lrs.Batches);
			Manager.WipeStatements();

			XAPIConfig.SetUserEULA(true);
			Manager.maxNbWaitingStatementsToSend = 2;
			Manager.AddStatementToWaitingList(Played("no actor", actor: false));
			Manager.AddStatementToWaitingList(Played("no verb", verb: false));
			// Statements with no actor or no verb are never queued.
			Assert.Empty(Manager.listStatements);
			Manager.AddStatementToWaitingList(Played("a"));
			Manager.AddStatementToWaitingList(Played("b"));
			// With a cap of 2 the third statement is refused, leaving a and b queued.
			Manager.AddStatementToWaitingList(Played("queue full"));
			Assert.Equal(new[] { "a", "b" }, Manager.listStatements.Select(s => s.actor.name));

			Manager.authorizeToSendData = false;
			Manager.AddStatementToWaitingList(Played("not authorised"));
			Assert.Empty(Manager.listStatements);

			Manager.authorizeToSendData = true;
			XAPIConfig.DEBUG_MODE = true;
			Manager.AddStatementToWaitingList(Played("debug"));
			// In debug mode the queue empties, a and b included, yet no batch reaches the LRS up
			// to 12 seconds.
			WaitFor(() => Manager.listStatements.Count == 0, 0.5f);
			WaitFor(() => Time.time > 12, 0.5f);
			Assert.Empty(Lrs.Batches);

			// Offline, the statements wait in the queue.
			XAPIConfig.DEBUG_MODE = false;
			Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", "NotReachable");
			Manager.AddStatementToWaitingList(Played("offline"));
			WaitFor(() => Time.time > 18, 0.5f);
			Assert.Empty(Lrs.Batches);
			// Only "offline" is left, since the debug run drained everything queued before it.
			Assert.Single(Manager.listStatements);
		}
	}
}

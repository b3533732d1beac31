/*
 * Checks that the waiting statement queue survives restarts. Statements beyond the cap are counted
 * and later sent as one discarded statement. A queue file edited outside the game is refused and
 * deleted. A forged lost-statement file is ignored, and sending still goes on. Both files sit
 * under StatementManager.DATAPATH.
 */
using System.IO;
using System.Linq;
using Misalia.Xapi;
using Xunit;

namespace Hellink.Tests.Xapi
{
	public class OfflineTest : XapiTest
	{
		private static string QueueFile => Path.Combine(StatementManager.DATAPATH, "LA.dat");

		[Fact]
		public void UnsentStatementsAndTheDroppedCountOutliveARestart()
		{
			StartXapi();
			// A cap of 3 with 5 adds keeps kept0 to kept2 and drops 2. After the restart that
			// gives 3 kept statements plus one discarded statement with quantity 2, which makes
			// the 4 sent.
			Manager.maxNbWaitingStatementsToSend = 3;
			for (int i = 0; i < 5; i++)
			{
				Manager.AddStatementToWaitingList(Played("kept" + i));
			}

			Restart();
			Assert.Equal(new[] { "kept0", "kept1", "kept2" }, Manager.listStatements.Select(s => s.actor.name));
			// The queue file is gone once the restart has loaded it back into the list.
			Assert.False(File.Exists(QueueFile));

			XAPIConfig.SetUserEULA(true);
			// Nothing is sent before consent; once it is given, a single batch empties the queue.
			WaitFor(() => Lrs.Batches.Count == 1 && Manager.listStatements.Count == 0, 0.5f);
			Assert.False(Lrs.Batches[0].Anonym);
			Assert.Equal(4, Lrs.Statements.Count);
			var lost = Lrs.Statements.Last();
			Assert.Equal(StatementsVerbIDs.DISCARDED_VERB.uri.ToString(), (string)lost["verb"]["id"]);
			Assert.Equal(2, (int)lost["object"]["definition"]["extensions"][StatementsExtensionIDs.QUANTITY_EXTENSION.uri.ToString()]);
		}

		[Fact]
		public void AQueueFileChangedOutsideTheGameIsRefused()
		{
			StartXapi();
			Manager.AddStatementToWaitingList(Played("kept"));
			// Quit saves the queue as one string in LA.dat, which is read back with ReadString in
			// the same format.
			UnityEngine.Application.Quit();
			string json;
			using (BinaryReader reader = new BinaryReader(File.OpenRead(QueueFile)))
			{
				json = reader.ReadString();
			}
			using (BinaryWriter writer = new BinaryWriter(File.Create(QueueFile)))
			{
				// Only the text changes, not the format, so the load still parses it and must
				// refuse it on content: the queue is empty and the file removed.
				writer.Write(json.Replace("kept", "forged"));
			}

			UnityStandIn.Engine.Reset();
			StartXapi();
			Assert.Empty(Manager.listStatements);
			Assert.False(File.Exists(QueueFile));
		}

		[Fact]
		public void ATamperedLostStatementFileIsDroppedAndSendingGoesOn()
		{
			string lostFile = Path.Combine(StatementManager.DATAPATH, "LostST.dat");
			StartXapi();
			// A cap of 1 makes "dropped" a lost statement. The forged LostST.dat then overwrites
			// whatever Quit saved there, so only "kept" and "next" reach the LRS and no discarded
			// statement is sent.
			Manager.maxNbWaitingStatementsToSend = 1;
			Manager.AddStatementToWaitingList(Played("kept"));
			Manager.AddStatementToWaitingList(Played("dropped"));
			UnityEngine.Application.Quit();
			using (BinaryWriter writer = new BinaryWriter(File.Create(lostFile)))
			{
				writer.Write("{\"forged\":true}");
			}

			Restart();
			XAPIConfig.SetUserEULA(true);
			WaitFor(() => Lrs.Batches.Count == 1 && Manager.listStatements.Count == 0, 0.5f);
			Manager.AddStatementToWaitingList(Played("next"));
			WaitFor(() => Lrs.Batches.Count == 2, 0.5f);

			Assert.Equal(new[] { "kept", "next" }, Lrs.Statements.Select(s => (string)s["actor"]["name"]));
		}
	}
}

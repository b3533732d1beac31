/*
 * Checks the statement builders. Each one sets the actor from the device id and the configured
 * mail domain, the verb, one category activity and that activity's extensions from its arguments.
 * Several builders that take no arguments leave the verb and activity empty. A second test checks
 * that the device model is added only when the connection is weakly anonymous. A third checks that
 * DeepClone copies nested groups, the team and the choice descriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Misalia.Portal;
using Misalia.Xapi;
using UnityEngine;
using Xunit;
using L = PortailMisaliaXapi.LearningAnalyticsStatementsHellink;
using T = TinCanUnity;

namespace Hellink.Tests.Xapi
{
	public class StatementsTest : XapiTest
	{
		/// <summary>
		/// Extensions are compared as sorted "key=value" strings, so their order does not matter
		/// and values compare in string form, e.g. 3 as "3" and true as "True". A missing
		/// definition counts as no extensions, so passing none asserts that there are none.
		/// </summary>
		private static void Built(TinCan.Statement statement, Uri verb, Uri activity, params (Uri key, string value)[] extensions)
		{
			Assert.Equal(SystemInfo.deviceUniqueIdentifier, statement.actor.name);
			Assert.Equal("mailto:" + SystemInfo.deviceUniqueIdentifier + "@" + XAPIConfig.MAIL, statement.actor.mbox);
			Assert.Equal(verb, statement.verb.id);
			// Fails unless there is exactly one category activity.
			TinCan.Activity built = Assert.Single(statement.context.contextActivities.category);
			Assert.Equal(activity, built.id);
			Assert.Equal(extensions.Select(e => e.key + "=" + e.value).OrderBy(e => e), (built.definition?.extensions ?? new TinCan.Extensions()).Select(e => e.Key + "=" + e.Value).OrderBy(e => e));
		}

		[Fact]
		public void EachBuilderFillsActorVerbActivityAndExtensionsFromItsArguments()
		{
			// The game id is read from the portal once and expected in both the start-session and
			// end-session statements.
			string game = PortalManager.Instance.GetGameId;
			Built(L.UIEvents("b1", "Play"), StatementsVerbIDs.PRESSED_VERB.uri, StatementsActivityIDs.UI_ELEMENTS_ACTIVITY.uri, (StatementsExtensionIDs.UI_ELEMENT_ID_EXTENSION.uri, "b1"), (StatementsExtensionIDs.UI_ELEMENT_NAME_EXTENSION.uri, "Play"));
			Built(L.SendStartSession(), StatementsVerbIDs.START_VERB.uri, StatementsActivityIDs.GAME_ACTIVITY.uri, (StatementsExtensionIDs.GAME_ID_EXTENSION.uri, game));
			Built(L.SendEndSession(), StatementsVerbIDs.CLOSE_VERB.uri, StatementsActivityIDs.GAME_ACTIVITY.uri, (StatementsExtensionIDs.GAME_ID_EXTENSION.uri, game));
			// The name and the third argument are joined with a hyphen, "gold" and "bonus" giving
			// "gold-bonus", and the fourth becomes the room. A positive amount picks the earn
			// verb.
			Built(L.SendChangeVariableGotten("gold", 3, "bonus", "court"), StatementsVerbIDs.EARN_VERB.uri, StatementsActivityIDs.CURRENCY_ACTIVITY.uri, (StatementsExtensionIDs.CURRENCY_NAME_EXTENSION.uri, "gold-bonus"), (StatementsExtensionIDs.QUANTITY_EXTENSION.uri, "3"), (StatementsExtensionIDs.ROOM_ID_EXTENSION.uri, "court"));
			// A negative amount picks the lose verb and keeps its sign as "-2". With no suffix or
			// room, the name is just "gold" and no room extension is present.
			Built(L.SendChangeVariableGotten("gold", -2), StatementsVerbIDs.LOSE_VERB.uri, StatementsActivityIDs.CURRENCY_ACTIVITY.uri, (StatementsExtensionIDs.CURRENCY_NAME_EXTENSION.uri, "gold"), (StatementsExtensionIDs.QUANTITY_EXTENSION.uri, "-2"));
			// These builders fill only the actor: null verb and activity ids and no extensions.
			foreach (Func<TinCan.Statement> undefined in new Func<TinCan.Statement>[] { L.WinGoal, L.FailGoal, L.VolumeSFX, L.VolumeMusic, L.TryOnlineLevelConnection, L.JoinOnlineLevel, L.LeftOnlineLevel, L.EndOnlineLevel })
			{
				Built(undefined(), null, null);
			}

			// The chapter-level builders take their ids from the T alias, whose activities are
			// compared through id rather than uri.
			Built(L.HellinkStartChapter("G1"), StatementsVerbIDs.START_VERB.uri, T.StatementsActivityIDs.CHAPTER_ACTIVITY.id, (T.StatementsExtensionIDs.NEXT_CHAPTER_NAME_EXTENSION.uri, "G1"));
			Built(L.HellinkClickOnWord("presse", true, false), StatementsVerbIDs.PRESSED_VERB.uri, T.StatementsActivityIDs.WORD_ACTIVITY.id, (T.StatementsExtensionIDs.CLICKED_WORD_STRING_EXTENSION.uri, "presse"), (T.StatementsExtensionIDs.CORRECT_WORD_BOOL_EXTENSION.uri, "True"), (T.StatementsExtensionIDs.ALREADY_CLICKED_WORD_BOOL_EXTENSION.uri, "False"));
			Built(L.HellinkNextChapter("G1", "G2"), StatementsVerbIDs.START_VERB.uri, T.StatementsActivityIDs.CHAPTER_ACTIVITY.id, (T.StatementsExtensionIDs.CURRENT_CHAPTER_NAME_EXTENSION.uri, "G1"), (T.StatementsExtensionIDs.NEXT_CHAPTER_NAME_EXTENSION.uri, "G2"));
			Built(L.HellinkClickOnHint(7), StatementsVerbIDs.PRESSED_VERB.uri, T.StatementsActivityIDs.HINT_ACTIVITY.id, (T.StatementsExtensionIDs.BINDER_ID_EXTENSION.uri, "7"));
			Built(L.HellinkClickOnParagraph(3, 4), StatementsVerbIDs.PRESSED_VERB.uri, T.StatementsActivityIDs.PARAGRAPH_ACTIVITY.id, (T.StatementsExtensionIDs.SOURCE_ID_EXTENSION.uri, "3"), (T.StatementsExtensionIDs.BINDER_ID_EXTENSION.uri, "4"));
			// The five arguments map in order to rule, source, paragraph, success and major
			// contradiction.
			Built(L.HellinkClickOnRule(1, 2, 3, true, false), StatementsVerbIDs.PRESSED_VERB.uri, T.StatementsActivityIDs.RULE_ACTIVITY.id, (T.StatementsExtensionIDs.RULE_ID_EXTENSION.uri, "1"), (T.StatementsExtensionIDs.SOURCE_ID_EXTENSION.uri, "2"), (T.StatementsExtensionIDs.PARAGRAPH_ID_EXTENSION.uri, "3"), (T.StatementsExtensionIDs.SUCCESS_EXTENSION.uri, "True"), (T.StatementsExtensionIDs.MAJOR_CONTRADICTION_EXTENSION.uri, "False"));
			Built(L.HellinkClickTuto("G1Tuto", "Keyword", 2), StatementsVerbIDs.PRESSED_VERB.uri, T.StatementsActivityIDs.TUTORIAL_ELEMENTS_ACTIVITY.id, (T.StatementsExtensionIDs.GAMEPLAY_ID_EXTENSION.uri, "G1Tuto"), (T.StatementsExtensionIDs.UI_ELEMENT_NAME_EXTENSION.uri, "Keyword"), (T.StatementsExtensionIDs.TUTO_STEP_EXTENSION.uri, "2"));
			// Ending a chapter session reuses the game activity but carries chapter and
			// quit-button extensions instead of the game id.
			Built(L.HellinkEndSession("G2", true), StatementsVerbIDs.CLOSE_VERB.uri, StatementsActivityIDs.GAME_ACTIVITY.uri, (T.StatementsExtensionIDs.CURRENT_CHAPTER_NAME_EXTENSION.uri, "G2"), (T.StatementsExtensionIDs.QUIT_BUTTON_EXTENSION.uri, "True"));
		}

		[Fact]
		public void DeviceDetailsFollowTheAnonymityForSessionsAndChapters()
		{
			string model = StatementsExtensionIDs.DEVICE_MODEL_EXTENSION.uri.ToString();
			// Without weak anonymity neither session nor chapter statements carry the device
			// model; after the flag is set, both do.
			Assert.False(L.SendStartSession().context.extensions.ContainsKey(model));
			Assert.False(L.HellinkStartChapter("G1").context.extensions.ContainsKey(model));
			// The flag is set on the shared instance and stays on for the rest of this test.
			StatementMisaliaConnection.Instance.IsWeakAnonym = true;
			Assert.Equal(SystemInfo.deviceModel, L.SendEndSession().context.extensions[model]);
			Assert.Equal(SystemInfo.deviceModel, L.HellinkStartChapter("G1").context.extensions[model]);
		}

		[Fact]
		public void ADeepClonedStatementSharesNoPartWithTheOriginal()
		{
			Statement original = Played("player");
			original.actor = new LAGroup { member = new List<Agent> { new Agent { name = "a" } } };
			original.context = new Context { team = new LAGroup { member = new List<Agent> { new Agent { name = "b" } } } };
			var choice = new InteractionComponent { id = "c", description = new Dictionary<string, string> { { "fr", "choix" } } };
			original.@object = new StatementTarget { @object = new Activity { definition = new ActivityDefinition { choices = new[] { choice } } } };

			// Every change below is made on the copy and then checked on the original, which must
			// keep its single members and "choix".
			Statement copy = original.DeepClone();
			((LAGroup)copy.actor).member.Clear();
			((LAGroup)copy.context.team).member.Clear();
			((Activity)copy.@object.@object).definition.choices[0].description["fr"] = "autre";

			Assert.Single(((LAGroup)original.actor).member);
			Assert.Single(((LAGroup)original.context.team).member);
			// choice is the original's own component, so its description shows whether the copy's
			// choices array shares element instances with it.
			Assert.Equal("choix", choice.description["fr"]);
		}
	}
}

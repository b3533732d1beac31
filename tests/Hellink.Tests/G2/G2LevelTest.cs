/*
 * Plays the second level, where keywords in source articles are resolved by choosing a rule and
 * one of its sub-rules, through the helpers of G2Test. StartAndReadIntro starts the level alone
 * and ends the intro dialog, which is where most tests begin. Tests then click keywords, rules,
 * sub-rules, source icons and the hint, and check the counters, selection state, feedback
 * animations and dialogs, and on a win the canvas, the achievements and the values saved to the
 * main model.
 */
using Common.dialog.view;
using G2.Hellink.view.go;
using Menu.constant;
using Menu.model;
using TMPro;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Hellink.Tests
{
	public class G2LevelTest : G2Test
	{
		/// <summary>
		/// Text of the article on show, which changes when another source icon is clicked.
		/// </summary>
		private string ArticleText => Article.GetComponent<TextMeshProUGUI>().text;

		private void StartAndReadIntro()
		{
			StartLevel();
			EndDialog();
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void StartShowsTheFirstSourceItsRulesAndTheIntroDialog(bool fromMenu)
		{
			StartLevel(fromMenu);

			Assert.Contains("un expert", ArticleText);
			Assert.Equal("L'Écho du soir", Article.ProviderText.text);
			Assert.True(Sources.transform.Find("SourceIcon0").GetComponent<SourceIconPrefabBehaviour>().IsSelected);
			Assert.Equal("Auteur", Rules[0].text.text);
			Assert.Equal("L'auteur doit être nommé", SubRules[0].text.text);
			Assert.Equal("Les chiffres doivent être sourcés", SubRules[4].text.text);
			// Rules are listed but stay inactive until a keyword is picked.
			Assert.False(Rules[0].Active);
			Assert.Equal("La ville a doublé sa population en un an !", Assertion.text.text);
			Assert.Equal(Assertion.text.text, Adversary.text.text);
			Assert.Equal("1 incohérence majeure restante", Remaining.CurrentSourceRemainingText.text);
			RunUntil(() => Dialog.DialogText.text.StartsWith("Une source affirme"));
		}

		[Fact]
		public void ClickingAKeywordSelectsItsBinderAndShowsTheQueryAndRules()
		{
			StartAndReadIntro();

			ClickKeyword("un expert");

			// Picking the keyword selects binder 0 and makes the selected panel, the query titled
			// with its text, and every rule active.
			Assert.Equal(0u, Model.CurrentBinder.Id);
			Assert.Equal("Un expert sans nom", Selected.text.text);
			Assert.True(Query.Active);
			Assert.Equal("Recherche : Un expert sans nom", Query.title.text);
			Assert.All(Rules, rule => Assert.True(rule.Active));
		}

		/// <summary>
		/// Each row gives a keyword, a rule, a sub-rule and whether the find is major: rule 0,
		/// sub-rule 0 resolves the expert keyword as major, and rule 2, sub-rule 4 resolves the
		/// two-million one as minor.
		/// </summary>
		[Theory]
		[InlineData("un expert", 0, 0, true)]
		[InlineData("deux millions", 2, 4, false)]
		public void TheRightSubRuleFindsTheInconsistency(string word, int rule, int subRule, bool major)
		{
			StartAndReadIntro();
			ClickKeyword(word);

			Click(Rules[rule]);
			Frames();
			Assert.True(Rules[rule].ShowSubRules);
			Click(SubRules[subRule]);
			Frames();

			// These are counts found so far: a major find shows 1 major and 0 minor, a minor find
			// 0 major and 1 minor.
			Assert.Equal(major ? "1" : "0", Remaining.MajorInconsistenciesText.text);
			Assert.Equal(major ? "0" : "1", Remaining.MinorInconsistenciesText.text);
			Assert.True((major ? Selected.FeedbackSuccessMajor : Selected.FeedbackSuccessMinor).activeSelf);
			Assert.Equal(major, Selected.majorExplosion);
			Assert.Contains(Recorded.Animations, a => a.Request == "SetTrigger:Explosion");
			// Only the minor row finds a non-critical binder, so only it sets this achievement
			// flag.
			Assert.Equal(!major, Model.Achievements.NonCriticalBindersFound);
			// Only the major find has a dialog: the objection.
			Assert.Equal(major, DialogView.IsRunning);
		}

		[Fact]
		public void AWrongSubRuleCountsAFaultWithItsFeedback()
		{
			StartAndReadIntro();
			ClickKeyword("un expert");

			// Sub-rule 1 of rule 0 is wrong for this keyword: it counts one fault, plays the error
			// feedback and closes the selection with no binder left selected.
			ChooseSubRule(0, 1);
			Frames(15);

			Assert.Equal("1", Remaining.NbFaultsText.text);
			Assert.Equal("Play:FeedbackError", LastAnimation(FeedbackError));
			Assert.Null(Model.CurrentBinder);
			Assert.False(Rules[0].Active);
			Assert.Equal("SetTrigger:Close", LastAnimation(Selected));
			// Either of two lines may show, so the wrong-answer dialog picks among several.
			RunUntil(() => Dialog.DialogText.text == "Raté ! Cette règle n'a rien à voir." || Dialog.DialogText.text == "Mauvaise piste, cherche encore.");
		}

		[Fact]
		public void ClickingTheSelectedElementCancelsTheSelection()
		{
			StartAndReadIntro();
			ClickKeyword("un expert");

			Click(Selected);
			Frames();

			Assert.Null(Model.CurrentBinder);
			// The element stays for its Close animation, which hides it.
			Assert.True(Selected.gameObject.activeSelf);
			Assert.Equal("SetTrigger:Close", LastAnimation(Selected));
			Assert.False(Query.Active);
			Assert.False(Rules[0].Active);
		}

		[Fact]
		public void DefeatingASourceShowsTheNextAndTheIconsSwitchBetweenThem()
		{
			StartAndReadIntro();
			DefeatFirstSource();

			Assert.Contains("en 2030", ArticleText);
			// Rule 2 is not clickable on the second source but is on the first again, so each
			// source has its own usable rules.
			Assert.False(Rules[2].GetComponent<UnityEngine.UI.Button>().interactable);

			Click(Sources.transform.Find("SourceIcon0"));
			Frames(2);
			Assert.Contains("un expert", ArticleText);
			Assert.True(Rules[2].GetComponent<UnityEngine.UI.Button>().interactable);
			TMP_TextInfo info = Article.GetComponent<TextMeshProUGUI>().textInfo;
			// Takes the vertex colour of the first character of the article's first link: a found
			// keyword is drawn in the Found colour.
			Assert.Equal((Color32)Model.KeywordColors.Found, info.meshInfo[0].colors32[info.characterInfo[info.linkInfo[0].linkTextfirstCharacterIndex].vertexIndex]);
			// A found keyword is not selected again.
			ClickKeyword("un expert");
			Assert.Null(Model.CurrentBinder);

			Click(Sources.transform.Find("SourceIcon1"));
			Frames();
			Assert.Contains("en 2030", ArticleText);
		}

		[Fact]
		public void TheHintTellsOfTheNextCriticalBinderOnly()
		{
			StartAndReadIntro();

			// On the first source the hint opens a dialog starting with "Indice"; once that source
			// is defeated, the same click must start no dialog.
			Click(Hint);
			RunUntil(() => Dialog.DialogText.text.StartsWith("Indice"));
			EndDialog();

			// The first source is defeated: its hint has nothing left to tell.
			DefeatFirstSource();
			Click(Sources.transform.Find("SourceIcon0"));
			Click(Hint);
			Frames();
			Assert.False(DialogView.IsRunning);
		}

		[Fact]
		public void WinningEndsWithTheFinalDialogWinCanvasAndAchievementsThenContinueRecordsTheResults()
		{
			StartLevel(fromMenu: true);
			EndDialog();
			// Route to the win: one keyword on the first source with rule 0, sub-rule 0, the first
			// source defeated, then the second source's keyword with rule 1, sub-rule 3.
			ClickKeyword("l'an dernier");
			ChooseSubRule(0, 0);
			EndDialog();
			DefeatFirstSource();
			ClickKeyword("en 2030");

			ChooseSubRule(1, 3);

			RunUntil(() => Dialog.DialogText.text.StartsWith("Aucune source ne tient"));
			// The win canvas's animator stays disabled while the final dialog shows and is enabled
			// once the dialog ends.
			Assert.False(WinCanvas.GetComponent<Animator>().enabled);
			EndDialog();
			Assert.True(WinCanvas.GetComponent<Animator>().enabled);
			Assert.Equal("2 / 3", WinCanvas.inconsistencyText.text);
			Assert.Equal("1", WinCanvas.faultsText.text);
			Assert.Equal("Chapitre 2", WinCanvas.chapterNumber.text);
			Assert.Matches("^0' [0-5][0-9]\"$", WinCanvas.timeText.text);
			Assert.True(Achievement.Active);
			Assert.True(Achievement.SprintOk.activeSelf);
			Assert.True(Achievement.ErrorsOk.activeSelf);
			// No non-critical binder was found on this route, so that achievement stays hidden.
			Assert.False(Achievement.NonCriticalBindersFound.activeSelf);
			// Read before Continue, because the saved MinTimeG2 must equal it exactly.
			float time = Model.TotalTime;

			Click(WinCanvas.continueButton);
			RunUntil(() => HellinkCameras.State == MenuStateEnum.Menu);

			// The saved error count matches the one fault the win canvas shows.
			Assert.Equal(1, MainModel.Config.MaxErrorsG2);
			Assert.Equal(time, MainModel.Config.MinTimeG2);
		}
	}
}

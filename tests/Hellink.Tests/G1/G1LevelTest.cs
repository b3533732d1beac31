/*
 * Plays the first level through the helpers of G1Level: starting from the menu's chapter or alone,
 * reading the intro, choosing words of the article with a complexity value, and moving between
 * articles. Each test then checks what the player sees (graph nodes, article and title text, score
 * and combo, faults, the win canvas) and, after Continue, what is saved to the main model.
 */
using Common.dialog.view;
using G1.Hellink;
using G1.Hellink.view.graph;
using Menu.constant;
using Menu.model;
using TMPro;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Hellink.Tests.G1
{
	public class G1LevelTest : G1Level
	{
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void TheLevelStartsFromTheMenuChapterOrAlone(bool fromMenu)
		{
			StartLevel(fromMenu);

			// All four nodes exist from the start, each hidden until its article is found; the
			// intro reveals node 0.
			Assert.Equal(4, Graph.nodes.Count);
			Assert.All(Graph.nodes, n => Assert.False(n.Visible));
			Assert.Equal("D'où vient l'énergie qui nous éclaire ?", Question.text.text);
			// The level music must be recorded as a source that plays on, not as a one-shot.
			Assert.Contains(Recorded.Sounds, s => s.Clip.name == "G1_Level" && !s.OneShot);
			Intro();
			Assert.StartsWith("L'énergie qui nous éclaire", ArticleText.text);
			Assert.True(Graph.GetNode(0).Visible);
			Assert.Equal("SCORE : 0", Score.score.text);
			Assert.Equal("x1", Score.combo.text);
		}

		[Fact]
		public void ANodeOfAFoundArticleOpensItAgain()
		{
			StartLevel(false);
			Intro();
			Choose("éolienne", 0.5f);
			NextArticle("Comment tourne une éolienne", "Une éolienne, voilà une piste.");

			// Node 3's article has not been found yet, so clicking it leaves the title as it was;
			// nodes 0 and 1, both found, reopen their own articles.
			Click(Graph.GetNode(3));
			Frames();
			Assert.Equal("Comment tourne une éolienne", Title.TitleText.text);
			Click(Graph.GetNode(0));
			NextArticle("L'énergie au quotidien");
			// Only the node of the article on show has its selected image active.
			Assert.True(Graph.GetNode(0).GetComponent<NodeProperties>().SelectedImage.gameObject.activeSelf);
			Assert.False(Graph.GetNode(1).GetComponent<NodeProperties>().SelectedImage.gameObject.activeSelf);
			Click(Graph.GetNode(1));
			NextArticle("Comment tourne une éolienne");
			// Reopening a found article starts no dialog.
			Assert.False(DialogView.IsRunning);
		}

		[Fact]
		public void TheRightWordAndBandScoreRaiseTheComboAndOpenTheNextArticle()
		{
			StartLevel(false);
			Intro();
			// Picking at 0.8 opens the band panel and colours the link with the level colour
			// lerped at 0.8; the slider is then set to 0.5, the band the other tests also use for
			// this word.
			TMP_LinkInfo link = Pick("éolienne", 0.8f);
			Assert.True(Panel.gameObject.activeSelf);
			Assert.Equal((Color32)Model.LevelColors.GetLerped(0.8f), LinkColor(link));
			Panel.slider.value = 0.5f;
			Click(Panel.button);

			// The first right answer scores 5000 and raises the combo to x2; the feedback prefab's
			// clone shows the same 5000.
			Assert.Equal("SCORE : 5000", Score.score.text);
			Assert.Equal("x2", Score.combo.text);
			Assert.Equal("5000", GameObject.Find("FeedbackG1_Link_OK(Clone)").transform.Find("Score_Text").GetComponent<TextMeshProUGUI>().text);
			NextArticle("Comment tourne une éolienne", "Une éolienne, voilà une piste.");
			Assert.True(Graph.GetNode(1).Visible);
		}

		/// <summary>
		/// Each row gives a word, a complexity, the dialog line and the fault count: a word that is
		/// not a keyword counts two faults, while a keyword in a band too low or too high counts
		/// one.
		/// </summary>
		[Theory]
		[InlineData("mât", 0.5f, "Ce mot n'est pas un mot-clé.", 2)]
		[InlineData("rotor", 0.2f, "Ce mot est plus spécialisé que cela.", 1)]
		[InlineData("énergie", 0.9f, "Ce mot est moins spécialisé que cela.", 1)]
		public void AWrongWordOrBandShowsItsDialogCountsAFaultAndBreaksTheCombo(string word, float complexity, string line, int faults)
		{
			StartLevel(false);
			Intro();
			Choose("éolienne", 0.5f);
			NextArticle("Comment tourne une éolienne", "Une éolienne, voilà une piste.");

			Choose(word, complexity);
			Say(line);
			Assert.Equal((uint)faults, Model.NbFaults);
			Assert.Equal("x1", Score.combo.text);
			// The score keeps the 5000 of the first find, and the turbine article stays on show.
			Assert.Equal("SCORE : 5000", Score.score.text);
			Assert.Equal("Comment tourne une éolienne", Title.TitleText.text);
		}

		[Fact]
		public void TheLastKeywordWinsTheLevelAndContinueSavesTheScoreAndWinsTheGame()
		{
			StartLevel(true);
			Intro();
			Choose("éolienne", 0.5f);
			NextArticle("Comment tourne une éolienne", "Une éolienne, voilà une piste.");
			Choose("rotor", 0.8f);
			NextArticle("Le rotor");
			Click(Graph.GetNode(0));
			NextArticle("L'énergie au quotidien");
			Choose("photovoltaïque", 0.8f);

			RunUntil(() => Victory.gameObject.activeSelf);
			Click(Victory.button);
			Say("Bravo, tu as trouvé tous les mots-clés !");
			Assert.True(Win.Active);
			// Four keywords found with no fault give 55000, shown here and saved as MaxScoreG1
			// after Continue.
			Assert.Equal("55000", Win.scoreText.text);
			// Zero minutes and two digits of seconds, as in 0' 42", so the whole run must stay
			// under a minute of game time.
			Assert.Matches("^0' [0-5][0-9]\"$", Win.timeText.text);
			Assert.Equal("4 / 4", Win.articlesText.text);
			Assert.Equal("0", Win.faultsText.text);
			Click(Win.continueButton);
			RunUntil(() => HellinkCameras.State == MenuStateEnum.Menu);
			Assert.Equal(55000, MainModel.Config.MaxScoreG1);
			// The level music source, taken from its recorded play, must be muted or at zero
			// volume ten frames after the return to the menu.
			AudioSource music = Recorded.Sounds.Find(s => s.Clip.name == "G1_Level").Source;
			Frames(10);
			Assert.True(music.mute || music.volume == 0);
			Assert.Null(Object.FindObjectOfType<G1ContextView>());
		}
	}
}

/*
 * Plays each tutorial end to end with simulated mouse input. It boots to a menu holding a
 * RunTutorialButton of the given type, clicks it and waits for the in-game state. It then clicks
 * the highlighted combo bar, the Next button, keywords in the article with left and right buttons,
 * and finally the win canvas. Play is shared by G1 and G2, which differ only in the object name
 * prefix, the two keywords and the action list getter. A run ends back at the menu with the
 * tutorial camera gone, no action list and TutoSceneId at -1.
 */
using System;
using System.Linq;
using Common.tutorial.xml;
using System.Text.RegularExpressions;
using Common.tutorial;
using Menu.constant;
using Menu.model;
using Menu.view.go;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

namespace Hellink.Tests.Tutorial
{
	/// <summary>
	/// Each tutorial, from the menu's tutorial button, through every step of its action list.
	/// </summary>
	public class TutorialTest : GameTest
	{
		[Fact]
		public void TheG1TutorialRunsToItsEnd()
		{
			Play(TutorialScreenType.G1, "G1", "enquête", "presse", () => G1TutorialController.actions);
		}

		[Fact]
		public void TheG2TutorialRunsToItsEnd()
		{
			Play(TutorialScreenType.G2, "G2", "source", "auteur", () => G2TutorialController.actions);
		}

		/// <summary>
		/// actions is a Func so the static action list is read at the end of the run, not at the
		/// start when it is still set.
		/// </summary>
		private static void Play(TutorialScreenType type, string game, string keyword, string rightClickKeyword, Func<ActionList> actions)
		{
			RunTutorialButton button = null;
			// button is only assigned inside this callback, so Click below relies on BootToMenu
			// having run it before returning.
			BootToMenu(menu =>
			{
				button = Add<RunTutorialButton>(menu);
				button.Type = type;
			});
			Click(button);
			RunUntil(() => HellinkCameras.State == MenuStateEnum.InGame);
			// Two more frames after the switch to InGame before the first assertions read the
			// tutorial's texts.
			Frames(2);

			// The steps up to the highlight ran by themselves; the highlight waits for its click.
			Assert.StartsWith(game == "G1" ? "Clique" : "Trouve", GameObject.Find(game + "TutoText").GetComponent<Text>().text);
			Assert.Equal("Tutoriel", GameObject.Find(game + "TutoTitle").GetComponent<TextMeshProUGUI>().text);
			Assert.Equal(0.5f, GameObject.Find(game + "TutoComboBar").GetComponent<Slider>().value);
			Assert.Contains(Recorded.Animations, animation => animation.Request == "Play:Guide_Talk");
			Assert.NotNull(GameObject.Find("Highlight(Clone)"));
			ClickOn(game + "TutoComboBar");
			Assert.Null(GameObject.Find("Highlight(Clone)"));

			// The Click step, then the left and right clicks on the keywords.
			ClickOn(game + "TutoNext");
			TextMeshProUGUI article = GameObject.Find(game + "TutoArticle").GetComponent<TextMeshProUGUI>();
			// Each keyword first gets the wrong button, then the right one. The check below shows
			// the success sound has not played before the last correct click.
			ClickWord(article, rightClickKeyword, PointerEventData.InputButton.Left);
			ClickWord(article, keyword, PointerEventData.InputButton.Right);
			ClickWord(article, keyword, PointerEventData.InputButton.Left);
			Assert.Null(Recorded.Sounds.FirstOrDefault(sound => sound.Clip.name.EndsWith("Reussite_" + (game == "G1" ? "BonnePrecision" : "Incoherence_part1"))));
			ClickWord(article, rightClickKeyword, PointerEventData.InputButton.Right);

			// The wait, the stopped animation, the sound and the win canvas, whose click leads back to the menu.
			RunUntil(() => GameObject.Find(game + "TutoWinCanvas") != null);
			Assert.Contains(Recorded.Sounds, sound => sound.Clip.name.EndsWith("Reussite_" + (game == "G1" ? "BonnePrecision" : "Incoherence_part1")));
			// Thirty frames with the win canvas up and the state still InGame show that the return
			// to the menu waits for the click.
			Frames(30);
			Assert.Equal(MenuStateEnum.InGame, HellinkCameras.State);
			ClickOn(game + "TutoWinCanvas");
			RunUntil(() => HellinkCameras.State == MenuStateEnum.Menu);
			Assert.Null(GameObject.Find(game + "TutoCamera"));
			// The action list is checked one frame after the state is back to Menu and the camera
			// is gone.
			Frames();
			Assert.Null(actions());
			Assert.Equal(-1, MainModel.TutoSceneId);
		}

		private static void ClickOn(string name)
		{
			Vector3[] corners = new Vector3[4];
			GameObject.Find(name).GetComponent<RectTransform>().GetWorldCorners(corners);
			// Midpoint of the bottom-left and top-right world corners, e.g. (0,0) and (100,40)
			// give (50,20).
			InputState.MousePosition = (corners[0] + corners[2]) / 2;
			// Press and release happen in separate frames, so input sees a button down followed by
			// a button up.
			InputState.PressMouseButton(0);
			Frames();
			InputState.ReleaseMouseButton(0);
			Frames();
		}

		private static void ClickWord(TextMeshProUGUI text, string word, PointerEventData.InputButton button)
		{
			Vector3[] corners = new Vector3[4];
			text.rectTransform.GetWorldCorners(corners);
			// Rich-text tags are stripped so the index counts only visible characters, e.g. "<b>la
			// presse</b>" gives 3 for "presse".
			int index = Regex.Replace(text.text, "<[^>]*>", "").IndexOf(word);
			// x is the left edge plus index plus 0.5, the middle of character number index when
			// each character is one unit wide. y is halfway up the left edge.
			InputState.MousePosition = new Vector3(corners[0].x + index + 0.5f, (corners[0].y + corners[1].y) / 2, 0);
			Click(text.GetComponent<TutorialArticleContent>(), button);
			Frames();
		}
	}
}

/*
 * Exercises small gameplay and menu scripts one at a time: movers that carry particle objects to a
 * point and then remove them, animation-event handlers, a feedback panel that fills its texts and
 * removes itself, font sizes shared before panels are deactivated, and a food counter that reports
 * a win. Each test wires components by hand or with preset fields, drives them with calls,
 * messages or frames, and checks the visible result.
 */
using System.Collections.Generic;
using System.Linq;
using Common.dialog.view;
using LetterboxCamera;
using Menu;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Hellink.Tests.Kit
{
	public class ScriptsTest : KitTest
	{
		[Fact]
		public void FeedbackObjectsMoveToTheirTargetsThenGo()
		{
			GameObject sparkle = new GameObject("SuccessG1_Particles");
			sparkle.transform.position = new Vector3(-3, 0, 89);
			ParticleSystem trail = sparkle.AddComponent<ParticleSystem>();
			sparkle.AddComponent<MoveScript>().MoveTo(new Vector3(2, 1, 89), MoveScript.TypeMovement.StraigthHor, 1f);
			GameObject toTheLeft = new GameObject("SuccessG1_Particles");
			toTheLeft.transform.position = new Vector3(-3, 0, 89);
			toTheLeft.AddComponent<ParticleSystem>();
			toTheLeft.AddComponent<MoveScript>().MoveTo(new Vector3(-1, 1, 89), MoveScript.TypeMovement.StraigthHor, 1f);
			GameObject particle = new GameObject("Particle");
			particle.transform.position = new Vector3(-1, 2, 0);
			particle.AddComponent<ParticleSystem>();
			// MoveParticleScript is given no target, so the end point the test waits for, (5, -1,
			// 0), comes from the script itself.
			particle.AddComponent<MoveParticleScript>();

			RunUntil(() => sparkle.transform.position == new Vector3(2, 1, 89) && toTheLeft.transform.position == new Vector3(-1, 1, 89) && particle.transform.position == new Vector3(5, -1, 0));
			// The trail has emitted particles by the time the mover arrives.
			Assert.True(trail.particleCount > 0);
			// Comparing with null passes once Unity has destroyed the mover objects, while the
			// particle object is only deactivated.
			RunUntil(() => sparkle == null && toTheLeft == null && !particle.activeSelf);
		}

		[Fact]
		public void AnimationEventsFlashAndDeactivateAndTheScoreShowsThenGoes()
		{
			GameObject flash = Ui("Flash");
			Image image = flash.AddComponent<Image>();
			Animator animator = flash.AddComponent<Animator>();
			flash.AddComponent<FlashScript>();
			flash.AddComponent<DeactivateScript>();
			// Adding FlashScript has already turned off raycast targeting on the image.
			Assert.False(image.raycastTarget);
			image.enabled = false;
			// SendMessage reaches every script on the flash object, the same path animation events
			// use.
			image.SendMessage("LaunchFlash");
			Assert.True(image.enabled);
			image.SendMessage("EndFlash");
			Assert.False(image.enabled || animator.enabled);
			image.SendMessage("DeactivateObject");
			Assert.False(flash.activeSelf);

			GameObject canvas = Ui("MainCanvas");
			canvas.AddComponent<Canvas>();
			canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1280, 720);
			GameObject panel = Ui("FeedbackG1_Link_OK", canvas);
			foreach (string text in new[] { "Link_Text", "Score_Text", "Combo_Text" })
			{
				Ui(text, panel).AddComponent<TextMeshProUGUI>().text = "x";
			}
			panel.AddComponent<ShowFeedbackLink>().InitializeFeedback("3", 30, 2);
			// The link, score and combo texts read "3", "30" and "x2" in child order.
			Assert.Equal("3 30 x2", string.Join(" ", panel.GetComponentsInChildren<TextMeshProUGUI>().Select(t => t.text)));
			Assert.Equal(2f / 3, panel.transform.localScale.x, 3);
			// The panel destroys itself after its display time, so the test waits across many
			// frames.
			RunUntil(() => panel == null, 130);
		}

		[Fact]
		public void AutoSizeSharesTheSmallestSizeThenOnlyTheLandingStaysUp()
		{
			GameObject canvas = Ui("Canvas");
			GameObject landing = Ui("Landing", canvas);
			GameObject options = Ui("Options", canvas);
			GameObject hidden = Ui("Hidden", options);
			hidden.SetActive(false);
			TextMeshProUGUI title = Ui("Title", options).AddComponent<TextMeshProUGUI>();
			TextMeshProUGUI help = Ui("Help", hidden).AddComponent<TextMeshProUGUI>();
			title.fontSize = 30;
			help.fontSize = 24.7f;
			Wake<AutoSizeTMPFields>(options, ("TMP_To_Check", new List<TextMeshProUGUI> { title, help }));
			Wake<DeactivateEverythingButLanding>(canvas, ("Panels", new List<GameObject> { landing, options }), ("PanelToKeepActive", landing));

			RunUntil(() => !options.activeSelf, 10);
			// Both fields get the smallest size, 24.7 cut down to a whole 24, including the field
			// under an inactive parent.
			Assert.Equal(new[] { 24f, 24f }, new[] { title.fontSize, help.fontSize });
			// Auto sizing is switched off afterwards, and the inactive parent stays inactive.
			Assert.False(title.enableAutoSizing || hidden.activeSelf);
			Assert.True(landing.activeSelf);
			// Options is deactivated, yet its canvas group is left fully opaque.
			Assert.Equal(1, options.GetComponent<CanvasGroup>().alpha);
		}

		[Fact]
		public void DragonFoodIsShownAndItsTargetWins()
		{
			GameObject dragon = new GameObject("Dragon");
			DragonClass player = Wake<DragonClass>(dragon, ("meat", 3), ("fruit", 1));
			Text label = Ui("Food").AddComponent<Text>();
			Wake<FoodTracker>(new GameObject("FoodTracker"), ("dragon", player), ("textPieces", new[] { label }));
			Wake<GameManager>(new GameObject("GameManager"), ("player", player));
			string log = null;
			Application.LogCallback keep = (message, stack, type) => log = message;
			Application.logMessageReceived += keep;
			Frames();
			Application.logMessageReceived -= keep;

			// The label shows the total food: 3 meat plus 1 fruit.
			Assert.Equal("4", label.text);
			// The callback keeps only the last logged message, which is the win line with each
			// count.
			Assert.Equal("You've Won Meat 3 Fruit 1", log);
		}
	}
}

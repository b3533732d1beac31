/*
 * Drives the dialog player through the UnityStandIn engine from three starts: the menu's chapter
 * button, a bare game context whose injection binder sends the dialog signals, and scene 2 loaded
 * alone. Each test feeds clicks, Space presses or mouse presses, waits for the expected lines,
 * then checks recorded sounds and animations, character images, the camera state, and the
 * callbacks and signals a dialog's end gives. The fields view and portal are filled only by the
 * scene-2 hook that HoldDialog registers, so HoldDialog must run before that scene loads, and
 * tests wait for view to be non-null before touching it.
 */
using System.Collections.Generic;
using System.Linq;
using Common.dialog;
using Common.dialog.model.xml;
using Common.dialog.signal;
using Common.dialog.view;
using Menu.constant;
using Menu.model;
using Menu.view.go;
using Menu.view.go.soundbutton;
using Scripts.Common.dialog;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

namespace Hellink.Tests.Dialog
{
	public class DialogTest : GameTest
	{
		/// <summary>
		/// Null until the scene-2 hook from HoldDialog has run; GameDialog's tests use their own
		/// local view instead.
		/// </summary>
		private DialogView view;
		/// <summary>
		/// Set by the same hook; ClickAt aims at its centre, so its 200 by 100 size is what makes a
		/// hit area.
		/// </summary>
		private Image portal;

		[Fact]
		public void ChapterZeroFromTheMenuPlaysItsSequencesByClicksAndSpaceThenWinsTheGame()
		{
			// Captured from the boot callback so the test can click it once the menu is up;
			// ChapterId 0 picks the chapter whose lines the test then expects.
			RunChapterButton run = null;
			BootToMenu(menu =>
			{
				run = Add<RunChapterButton>(menu);
				run.ChapterId = 0;
			});
			// Registered before the click, because the click is what starts the scene 2 load that
			// builds the dialog player and the portal.
			HoldDialog();
			Click(run);
			RunUntil(() => view != null);

			Say(view, "Bienvenue au laboratoire, je suis Altheia.");
			Assert.Contains(Recorded.Animations, a => a.Animator.gameObject == view.CharacterOne.gameObject && a.Request == "Play:Altheia_Arrivee");
			Assert.Equal("Archiviste", view.CharacterTwo.sprite.name);
			// Sampled before the wait so the next assertion proves at least half a second of game
			// time passed before the next line; at Frame's default step of 1/60 s that is 30
			// frames or more.
			float pauseStart = Time.time;
			RunUntil(() => view.DialogText.text == "Une secousse ? Les archives perdent leur sens.");
			Assert.True(Time.time - pauseStart >= 0.5f);
			// These two lines are moved on with Space, covering the keyboard branch of Next.
			Say(view, "Une secousse ? Les archives perdent leur sens.", true);
			Say(view, "Il faut retrouver les mots qui comptent.", true);
			RunUntil(() => view.DialogText.text == "Touche le portail pour entrer dans les archives.");
			Assert.False(view.CharacterTwo.gameObject.activeSelf);
			// A click on the portal prompt must not bring back the next button: the sequence waits
			// for the portal, so five frames later the button is still hidden.
			Click(view.Dialog_Image);
			Frames(5);
			Assert.False(view.NextButton.gameObject.activeSelf);
			// ClickAt moves the mouse to the portal's centre and presses and releases button 0, so
			// the hit comes from mouse input at that position.
			ClickAt(portal);
			Say(view, "Allons-y, le premier chapitre commence.");
			// Subset checks that the three clip names are among all the recorded ones, whatever
			// order they played in and whatever else played.
			Assert.Subset(Recorded.Sounds.Select(s => s.Clip.name).ToHashSet(), new[] { "G0_Prologue", "G0_MES_Choc", "Menu_Retour" }.ToHashSet());

			Animator canvasAnimator = GameObject.FindGameObjectWithTag("MainCanvas").GetComponent<Animator>();
			RunUntil(() => canvasAnimator.enabled);
			Assert.Equal(MenuStateEnum.InGame, HellinkCameras.State);
			view._endAfterAltheiaAnim();
			RunUntil(() => HellinkCameras.State == MenuStateEnum.Menu);
			// Back in the menu, the chapter id must be -1 and no G0ContextView may be left in the
			// world.
			Assert.Equal(-1, MainModel.CurrentChapterId);
			Assert.Null(Object.FindObjectOfType<G0ContextView>());
		}

		[Fact]
		public void AGameDialogResumesItsCallerWhenItEndsAndADisplayedOneNeedsNoCaller()
		{
			// Three dispatches follow: no sequence and no callback, no sequence with a callback,
			// then the first sequence with a callback. Only the second callback has run, with
			// false, before any line shows; the third gets true when its line ends, and
			// DialogEndedSignal fires once, for the real sequence only.
			DialogView view = GameDialog(out IInjectionBinder injector);
			DialogsModel dialogs = DialogsModel.Load("G0-dialog");
			List<bool> resumed = new List<bool>();
			int ended = 0;
			injector.GetInstance<DialogEndedSignal>().AddListener(() => ended++);

			injector.GetInstance<ControlDialogSignal>().Dispatch(null, null, new Command());
			injector.GetInstance<ControlDialogSignal>().Dispatch(null, resumed.Add, new Command());
			injector.GetInstance<ControlDialogSignal>().Dispatch(dialogs.GetDialog(0), resumed.Add, new Command());
			RunUntil(() => view.DialogText.text != "");
			Assert.Equal(new[] { false }, resumed);
			Say(view, "Bienvenue au laboratoire, je suis Altheia.");
			Assert.Equal(new[] { false, true }, resumed);
			Assert.Equal(1, ended);
			Assert.False(DialogView.IsRunning);
			Frames(30); // the box closes

			// DisplayDialogSignal carries no callback, so resumed keeps its two entries while
			// ended rises to 2; IsRunning is already true straight after the dispatch.
			injector.GetInstance<DisplayDialogSignal>().Dispatch(dialogs.GetDialog(0));
			Assert.True(DialogView.IsRunning);
			Say(view, "Bienvenue au laboratoire, je suis Altheia.");
			Assert.Equal(new[] { false, true }, resumed);
			Assert.Equal(2, ended);
		}

		[Fact]
		public void AnInterruptActionMovesOnOnceItsPanelHasOpened()
		{
			DialogView view = GameDialog(out IInjectionBinder injector);
			// Two actions: BringInterrupt first, then one line for character one; the Characters
			// block gives id 1 a name.
			DialogSequence sequence = DialogsModel.LoadFromText("<DialogsModel><Sequences><Sequence><Actions>"
				+ "<Action><Type>BringInterrupt</Type></Action>"
				+ "<Action><Type>Text</Type><Element>CharacterOne</Element><Texts><Text>Une alerte dans les archives !</Text></Texts></Action>"
				+ "</Actions></Sequence></Sequences><Characters><Character><Id>1</Id><Name>Altheia</Name></Character></Characters></DialogsModel>").GetDialog(0);

			injector.GetInstance<DisplayDialogSignal>().Dispatch(sequence);
			RunUntil(() => view.NextButton.gameObject.activeSelf);
			// Ninety frames after the next button first shows, the text action must have run with
			// its whole line shown; one click then ends the sequence.
			Frames(90);
			Assert.Equal("Une alerte dans les archives !", view.DialogText.text);
			Click(view.Dialog_Image);
			Assert.False(DialogView.IsRunning);
		}

		[Fact]
		public void TheG0SceneAloneLoadsItsDialogByNameAndChainsItsSequences()
		{
			// No menu is booted here: scene 2 loads on its own after the scenes are registered, so
			// it has to find its dialog by name.
			Example.Start.RegisterScenes();
			HoldDialog();
			SceneManager.LoadSceneAsync(2, LoadSceneMode.Single);
			RunUntil(() => view != null);
			Say(view, "Bienvenue au laboratoire, je suis Altheia.");
			Assert.True(GameObject.Find("Laboratoire").activeSelf);

			// The second sequence changes its speaker's look: clicks wait for the change.
			RunUntil(() => view.DialogText.text == "Une secousse ? Les archives perdent leur sens.");
			// A second-character alpha below 1 means the change of look is still running; a click
			// in that time must not bring the next button, and Say waits for alpha 1.
			Assert.True(view.CharacterTwo.color.a < 1);
			Click(view.Dialog_Image);
			Frames(5);
			Assert.False(view.NextButton.gameObject.activeSelf);
			Say(view, "Une secousse ? Les archives perdent leur sens.");
		}

		/// <summary>
		/// A game's context view with only the dialog player's bindings.
		/// </summary>
		private class GameContextView : ContextView
		{
			/// <summary>
			/// The context is made in Awake, which AddComponent runs at once on an active object,
			/// so GameDialog can read its injection binder right after adding it.
			/// </summary>
			void Awake()
			{
				context = new DialogContext(this);
			}
		}

		/// <summary>
		/// A game's camera, main canvas and context view, with the dialog player under the canvas.
		/// </summary>
		private DialogView GameDialog(out IInjectionBinder injector)
		{
			GameObject camera = Example.Start.CameraObject("GameCamera");
			GameObject canvas = Add<Canvas>(camera, "MainCanvas").gameObject;
			canvas.AddComponent<CanvasScaler>();
			// The injection binder of the context made in Awake is how these tests reach the
			// dialog signals.
			injector = ((MVCSContext)camera.AddComponent<GameContextView>().context).injectionBinder;
			return DialogScene.Add(canvas);
		}

		/// <summary>
		/// Adds to the G0 scene's load the dialog player and a portal to click, as the scene holds
		/// them.
		/// </summary>
		private void HoldDialog()
		{
			// The callback finds the canvas by the MainCanvas tag, so it relies on scene 2 having
			// made that canvas before it runs.
			Engine.AddToScene(2, () =>
			{
				GameObject canvas = GameObject.FindGameObjectWithTag("MainCanvas");
				portal = Add<Image>(canvas, "Portail");
				// A nonzero size gives the portal's rect distinct corners, which ClickAt averages
				// to find its centre.
				portal.rectTransform.sizeDelta = new Vector2(200, 100);
				portal.gameObject.AddComponent<ReturnSoundButton>();
				view = DialogScene.Add(canvas);
			});
		}

		/// <summary>
		/// Waits for the line and the end of a character change (clicks wait for it), reveals the
		/// line whole by a first click (or Space), then moves on.
		/// </summary>
		private static void Say(DialogView view, string line, bool space = false)
		{
			RunUntil(() => view.DialogText.text == line && view.CharacterTwo.color.a >= 1);
			Frames();
			Next(view, space);
			// The second input is held back until the next button is active, so it acts on the
			// whole line rather than on a part-written one.
			RunUntil(() => view.NextButton.gameObject.activeSelf, 5);
			Next(view, space);
		}

		private static void Next(DialogView view, bool space)
		{
			if (!space)
			{
				Click(view.Dialog_Image);
				return;
			}
			// Space is down across one Frames() call and then released.
			InputState.PressKey(KeyCode.Space);
			Frames();
			InputState.ReleaseKey(KeyCode.Space);
		}

		/// <summary>
		/// Presses and releases the left button over the middle of the target.
		/// </summary>
		private static void ClickAt(Graphic target)
		{
			// GetWorldCorners fills bottom-left, top-left, top-right and bottom-right in that
			// order, so corners 0 and 2 are opposite and their mean is the centre; corners (0,0)
			// and (200,100) give (100,50).
			Vector3[] corners = new Vector3[4];
			target.rectTransform.GetWorldCorners(corners);
			InputState.MousePosition = (corners[0] + corners[2]) / 2;
			// One frame runs with the button down and another after the release, so both the press
			// and the release fall in a frame.
			InputState.PressMouseButton(0);
			Frames();
			InputState.ReleaseMouseButton(0);
			Frames();
		}
	}
}

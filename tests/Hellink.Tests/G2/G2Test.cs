using System;
using System.Text.RegularExpressions;
using Common.dialog.view;
using G2.Hellink;
using G2.Hellink.model;
using G2.Hellink.view;
using G2.Hellink.view.go;
using Hellink.Tests.Dialog;
using strange.extensions.context.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

namespace Hellink.Tests
{
	/// <summary>
	/// The G2 scene, started alone or from the menu, with the views a level uses built under its
	/// context view as the scene holds them, and the player's moves on them.
	/// </summary>
	public abstract class G2Test : GameTest
	{
		protected GameObject Canvas;
		protected DialogView Dialog;
		protected ArticleContentView Article;
		protected SelectedElementView Selected;
		protected QueryView Query;
		protected RuleIconView[] Rules = new RuleIconView[3];
		protected SubRuleView[] SubRules = new SubRuleView[5];
		protected SourceIconCanvasView Sources;
		protected HintButtonView Hint;
		protected RemainingBinderView Remaining;
		protected AssertionLineView Assertion;
		protected AdversaryView Adversary;
		protected FeedbackErrorView FeedbackError;
		protected WinCanvasG2View WinCanvas;
		protected AchievementView Achievement;

		protected IG2Model Model => ((MVCSContext)Canvas.GetComponentInParent<G2ContextView>().context).injectionBinder.GetInstance<IG2Model>();

		/// <summary>
		/// Loads the G2 scene alone, or runs the menu's G2 chapter, with the views built inside the
		/// scene's load, and lets the level start.
		/// </summary>
		protected void StartLevel(bool fromMenu = false)
		{
			LoadChapter(2, 4, fromMenu, BuildViews);
			RunUntil(() => Canvas != null);
			Frames(2);
		}

		/// <summary>
		/// Waits for the next dialog and plays it, and those chained to it, to their end, clicking as
		/// a player does, then lets the panel close.
		/// </summary>
		protected void EndDialog()
		{
			RunUntil(() => DialogView.IsRunning);
			int frame = 0;
			RunUntil(() =>
			{
				// A click while the line shows only reveals it whole: the next one moves on.
				if (frame++ % 10 == 0)
				{
					Click(Dialog.Dialog_Image);
				}
				return !DialogView.IsRunning;
			});
			Frames(30);
		}

		/// <summary>
		/// Clicks the word in the article, then waits for the query, which opens 0.6 s later.
		/// </summary>
		protected void ClickKeyword(string word)
		{
			TextMeshProUGUI tmp = Article.GetComponent<TextMeshProUGUI>();
			Vector3[] corners = new Vector3[4];
			tmp.rectTransform.GetWorldCorners(corners);
			int index = Regex.Replace(tmp.text, "<[^>]*>", "").IndexOf(word);
			InputState.MousePosition = new Vector3(corners[0].x + index + 0.5f, (corners[0].y + corners[1].y) / 2, 0);
			Click(Article);
			Frames(40);
		}

		/// <summary>
		/// Opens the rule's sub-rules and chooses one.
		/// </summary>
		protected void ChooseSubRule(int rule, int subRule)
		{
			Click(Rules[rule]);
			Frames();
			Click(SubRules[subRule]);
			Frames(2);
		}

		/// <summary>
		/// Finds the critical binder of the first source and plays its dialog and the source's.
		/// </summary>
		protected void DefeatFirstSource()
		{
			ClickKeyword("un expert");
			ChooseSubRule(0, 0);
			EndDialog();
		}

		/// <summary>
		/// What the view's animator was last asked to do.
		/// </summary>
		protected static string LastAnimation(Component view)
		{
			return Recorded.Animations.FindLast(a => a.Animator == view.GetComponent<Animator>()).Request;
		}

		private void BuildViews(GameObject canvas)
		{
			Canvas = canvas;
			Dialog = DialogScene.Add(Canvas);
			Article = View<ArticleContentView>(Canvas, v =>
			{
				v.ProviderText = Add<TextMeshProUGUI>(v.gameObject, "Provider");
				v.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 40);
			}, typeof(TextMeshProUGUI));
			Selected = View<SelectedElementView>(Canvas, v =>
			{
				v.text = Add<Text>(v.gameObject);
				v.FeedbackSuccessMajor = Child(v, "FeedbackSuccessMajor");
				v.FeedbackSuccessMinor = Child(v, "FeedbackSuccessMinor");
				v.SourceDefeated = Child(v, "SourceDefeated");
				v.FeedbackSuccessMajor.SetActive(false);
				v.FeedbackSuccessMinor.SetActive(false);
				v.SourceDefeated.SetActive(false);
				v.CharacterOne = Child(Add<Image>(v.gameObject, "Characters"), "CharacterOne", typeof(Animator));
			}, typeof(Animator));
			Query = View<QueryView>(Canvas, v =>
			{
				v.title = Add<TextMeshProUGUI>(v.gameObject, "Title");
				v.text = Add<TextMeshProUGUI>(v.gameObject, "Text");
			});
			int[] firstSubRule = { 0, 2, 4, 5 };
			for (int rule = 0; rule < Rules.Length; rule++)
			{
				Rules[rule] = View<RuleIconView>(Canvas, v =>
				{
					v.Id = (uint)rule;
					v.text = Add<TextMeshProUGUI>(v.gameObject, "Text");
					v.subRules = Child(v, "SubRules", typeof(Animator));
					v.subRules.SetActive(false);
					for (int id = firstSubRule[rule]; id < firstSubRule[rule + 1]; id++)
					{
						SubRules[id] = View<SubRuleView>(v.subRules, s =>
						{
							s.Id = (uint)id;
							s.text = Add<TextMeshProUGUI>(s.gameObject, "Text");
						});
					}
				}, typeof(Image), typeof(Button), typeof(PointerHoverButtons));
			}
			Sources = View<SourceIconCanvasView>(Canvas);
			Hint = View<HintButtonView>(Canvas, null, typeof(Animator));
			Remaining = View<RemainingBinderView>(Canvas, v =>
			{
				v.TotalRemainingText = Add<Text>(v.gameObject, "TotalRemaining");
				v.CurrentSourceRemainingText = Add<Text>(v.gameObject, "CurrentSourceRemaining");
				v.TimeSinceLaunchText = Add<Text>(v.gameObject, "Time");
				v.MinorInconsistenciesText = Add<Text>(v.gameObject, "Minor");
				v.MajorInconsistenciesText = Add<Text>(v.gameObject, "Major");
				v.NbFaultsText = Add<Text>(v.gameObject, "Faults");
				v.IconFault = Child(v, "IconFault", typeof(Animator), typeof(DelayAnimation));
			});
			Assertion = View<AssertionLineView>(Canvas, v =>
			{
				v.text = Add<Text>(v.gameObject);
				v.image = Add<Image>(v.gameObject);
			});
			Adversary = View<AdversaryView>(Canvas, v => v.text = Add<Text>(v.gameObject));
			FeedbackError = View<FeedbackErrorView>(Canvas, null, typeof(Animator));
			WinCanvas = View<WinCanvasG2View>(Canvas, v =>
			{
				v.continueButton = Add<Button>(v.gameObject, "Continue");
				v.timeText = Add<TextMeshProUGUI>(v.gameObject, "Time");
				v.inconsistencyText = Add<TextMeshProUGUI>(v.gameObject, "Inconsistencies");
				v.faultsText = Add<TextMeshProUGUI>(v.gameObject, "Faults");
				v.chapterTitle = Add<TextMeshProUGUI>(v.gameObject, "ChapterTitle");
				v.chapterNumber = Add<TextMeshProUGUI>(v.gameObject, "ChapterNumber");
				v.GetComponent<Animator>().enabled = false;
			}, typeof(Animator));
			Achievement = View<AchievementView>(Canvas, v =>
			{
				v.CloseButton = Add<Button>(v.gameObject, "Close");
				v.SprintOk = Child(v, "SprintOk");
				v.ErrorsOk = Child(v, "ErrorsOk");
				v.NonCriticalBindersFound = Child(v, "NonCriticalBindersFound");
			});
		}

		/// <summary>
		/// Adds T on a new inactive object under the parent, lets set-up fill its fields, then
		/// activates it, so that it awakes whole as a scene's object does.
		/// </summary>
		private static T View<T>(GameObject parent, Action<T> setup = null, params Type[] with) where T : Component
		{
			GameObject holder = new GameObject(typeof(T).Name, typeof(RectTransform));
			holder.SetActive(false);
			holder.transform.SetParent(parent.transform, false);
			foreach (Type type in with)
			{
				holder.AddComponent(type);
			}
			T view = holder.AddComponent<T>();
			setup?.Invoke(view);
			holder.SetActive(true);
			return view;
		}

		private static GameObject Child(Component parent, string name, params Type[] with)
		{
			GameObject child = new GameObject(name, with);
			child.transform.SetParent(parent.transform, false);
			return child;
		}
	}
}

using System;
using Common.dialog.view;
using G1.Hellink;
using G1.Hellink.model;
using G1.Hellink.view;
using G1.Hellink.view.graph;
using Hellink.Tests.Dialog;
using strange.extensions.context.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

namespace Hellink.Tests.G1
{
	/// <summary>
	/// The G1 level (XML/G1) as its scene holds it, and the player's moves in it.
	/// </summary>
	public abstract class G1Level : GameTest
	{
		protected ArticleTextView Article;
		protected TextMeshProUGUI ArticleText;
		protected ArticleTitleView Title;
		protected ComboAndScoreView Score;
		protected ComplexityPanelView Panel;
		protected FeedbackVictoryView Victory;
		protected GraphCanvasView Graph;
		protected QuestionLineView Question;
		protected WinCanvasView Win;
		protected DialogView Dialog;

		protected static IHellinkModel Model => ((MVCSContext)UnityEngine.Object.FindObjectOfType<G1ContextView>().context).injectionBinder.GetInstance<IHellinkModel>();

		/// <summary>
		/// Runs the G1 chapter from the menu, or loads the G1 scene alone, with the views built
		/// inside the scene's load, and lets its context start.
		/// </summary>
		protected void StartLevel(bool fromMenu)
		{
			LoadChapter(1, 3, fromMenu, AddViews);
			RunUntil(() => Article != null);
			Frames();
		}

		/// <summary>
		/// The intro animation ends; the start dialog plays, then the first article opens.
		/// </summary>
		protected void Intro()
		{
			Add<EndOfIntroAnim>(Article.transform.parent.gameObject).EndOfIntro();
			Say("Trouvons d'où vient cette énergie : clique sur les mots-clés des articles.");
			RunUntil(() => Title.TitleText.text == "L'énergie au quotidien");
		}

		/// <summary>
		/// Reads a dialog line to its end by two clicks (the first shows the whole line), then
		/// lets the dialog panel close.
		/// </summary>
		protected void Say(string line)
		{
			RunUntil(() => Dialog.DialogText.text == line);
			Frames();
			Click(Dialog.Dialog_Image);
			RunUntil(() => Dialog.NextButton.gameObject.activeSelf, 5);
			Click(Dialog.Dialog_Image);
			RunUntil(() => !DialogView.IsRunning);
			Frames(30);
		}

		/// <summary>
		/// Clicks the word in the article, which opens the complexity panel, sets the slider.
		/// </summary>
		protected TMP_LinkInfo Pick(string word, float complexity)
		{
			Frames();
			TMP_LinkInfo link = Array.Find(ArticleText.textInfo.linkInfo, l => l.GetLinkText() == word);
			Vector3[] corners = new Vector3[4];
			ArticleText.rectTransform.GetWorldCorners(corners);
			InputState.MousePosition = new Vector3(corners[0].x + link.linkTextfirstCharacterIndex + 0.5f, (corners[0].y + corners[2].y) / 2, 0);
			Click(Article);
			Panel.slider.value = complexity;
			return link;
		}

		/// <summary>
		/// Picks the word at the complexity and confirms it on the panel.
		/// </summary>
		protected void Choose(string word, float complexity)
		{
			Pick(word, complexity);
			Click(Panel.button);
		}

		/// <summary>
		/// Waits for the article found after the last keyword, reading its presentation dialog.
		/// </summary>
		protected void NextArticle(string title, string dialogLine = null)
		{
			RunUntil(() => Title.TitleText.text == title);
			if (dialogLine != null)
			{
				Say(dialogLine);
			}
		}

		/// <summary>
		/// The colour of the first vertex of the link's first character.
		/// </summary>
		protected Color32 LinkColor(TMP_LinkInfo link)
		{
			return ArticleText.textInfo.meshInfo[0].colors32[ArticleText.textInfo.characterInfo[link.linkTextfirstCharacterIndex].vertexIndex];
		}

		private void AddViews(GameObject canvas)
		{
			Article = View<ArticleTextView>(canvas, v =>
			{
				ArticleText = v.gameObject.AddComponent<TextMeshProUGUI>();
				ArticleText.rectTransform.sizeDelta = new Vector2(1200, 40);
				v.gameObject.AddComponent<Animator>();
			});
			Title = View<ArticleTitleView>(canvas, v =>
			{
				v.LogoImage = Part<Image>(v, "Logo");
				v.TitleText = Part<Text>(v, "Title");
				v.gameObject.AddComponent<Animator>();
			});
			Score = View<ComboAndScoreView>(canvas, v =>
			{
				v.score = Part<TextMeshProUGUI>(v, "Score");
				v.combo = Part<TextMeshProUGUI>(v, "Combo");
				v.gameObject.AddComponent<Animator>();
			});
			Victory = View<FeedbackVictoryView>(canvas, v => v.button = Part<Button>(v, "Button"), false);
			Panel = View<ComplexityPanelView>(canvas, v =>
			{
				v.slider = Part<Slider>(v, "Slider");
				v.slider.onValueChanged.AddListener(v.SliderValueChange);
				v.button = Part<Button>(v, "Validate");
				v.complexityImage = Part<Image>(v, "Complexity");
				v.SelectedWord = Part<Text>(v, "SelectedWord");
				v.FeedbackFail = Part<RectTransform>(v, "FeedbackFail").gameObject;
				Part<TextMeshProUGUI>(v.FeedbackFail.transform, "Text");
				Part<Image>(v.FeedbackFail.transform, "Left");
				Part<Image>(v.FeedbackFail.transform, "Right");
				v.FeedbackVictory = Victory.gameObject;
				v.gameObject.AddComponent<Animator>();
			});
			Graph = View<GraphCanvasView>(canvas, v => ((RectTransform)v.transform).sizeDelta = new Vector2(800, 600));
			Question = View<QuestionLineView>(canvas, v => v.text = Part<Text>(v, "Line"));
			Win = View<WinCanvasView>(canvas, v =>
			{
				v.continueButton = Part<Button>(v, "Continue");
				v.scoreText = Part<TextMeshProUGUI>(v, "Score");
				v.timeText = Part<TextMeshProUGUI>(v, "Time");
				v.articlesText = Part<TextMeshProUGUI>(v, "Articles");
				v.faultsText = Part<TextMeshProUGUI>(v, "Faults");
				v.chapterTitle = Part<TextMeshProUGUI>(v, "ChapterTitle");
				v.chapterNumber = Part<TextMeshProUGUI>(v, "ChapterNumber");
				v.gameObject.AddComponent<Animator>();
			});
			Dialog = DialogScene.Add(canvas);
		}

		/// <summary>
		/// A view whose fields are set before it wakes, as a scene's are.
		/// </summary>
		private static T View<T>(GameObject parent, Action<T> setup, bool active = true) where T : Component
		{
			GameObject view = new GameObject(typeof(T).Name, typeof(RectTransform));
			view.transform.SetParent(parent.transform, false);
			view.SetActive(false);
			T component = view.AddComponent<T>();
			setup(component);
			view.SetActive(active);
			return component;
		}

		private static T Part<T>(Component parent, string name) where T : Component
		{
			GameObject part = new GameObject(name, typeof(RectTransform));
			part.transform.SetParent(parent.transform, false);
			return part.GetComponent<T>() ?? part.AddComponent<T>();
		}
	}
}

using Common.analytics;
using Common.tutorial.actions;
using Common.tutorial.xml;
using Menu.model;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Common.tutorial
{
	/// <summary>
	/// Runs the current chapter's action list in the tutorial scene, step after step: a step moves
	/// on when it calls NextActionHolder or, when it exposes an element to click, once the player
	/// clicks it. At the end of the list the tutorial is over, as a won chapter.
	/// </summary>
	public abstract class TutorialController : View
	{
		public TutorialArticleContent ArticleContent;
		public TutorialComboBarView ComboBar;

		[Inject]
		public IMainModel model { get; set; }

		/// <summary>
		/// The static list of the concrete controller, which KeywordAction reads.
		/// </summary>
		protected abstract ActionList Actions { get; set; }

		protected override void Start()
		{
			base.Start();
			if (DelayAnimation.Instance == null)
			{
				gameObject.AddComponent<DelayAnimation>();
			}
			Actions = ActionList.Load(model.GetCurrentChapter().XmlFile);
			Actions.Initialize();
			TutorialActions.NextActionHolder = _next;
			TutorialActions.ArticleContent = ArticleContent;
			TutorialActions.ComboBar = ComboBar;
			TutorialActions.HighLightImagePrefab = Resources.Load<Image>("Prefab/Highlight");
			TutorialActions.EndTutorial = new Signal();
			TutorialActions.EndTutorial.AddOnce(_end);
			ArticleContent.Colors = Actions.Colors;
			Actions.CurrentAction.Execute();
		}

		void Update()
		{
			IAction action = Actions == null ? null : Actions.CurrentAction;
			if (action == null || action.CurrentClickable == null || !Input.GetMouseButtonUp(0)
			    || !RectTransformUtility.RectangleContainsScreenPoint(action.CurrentClickable.GetComponent<RectTransform>(), Input.mousePosition, null))
			{
				return;
			}
			HA.I.HellinkClickTuto(action.CurrentClickable.name, Actions.CurrentIndex);
			HighlightAction highlight = action as HighlightAction;
			if (highlight != null)
			{
				Destroy(highlight.Highlight.gameObject);
			}
			_next();
		}

		private void _next()
		{
			IAction action = Actions.NextAction;
			if (action != null)
			{
				action.Execute();
			}
		}

		private void _end()
		{
			model.WinGame();
		}

		/// <summary>
		/// Once the tutorial scene is gone, no list of this tutorial is running.
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();
			Actions = null;
		}
	}
}

/*
 * Static slots shared by the tutorial actions: the callback that advances the sequence, and the
 * article, combo bar, highlight prefab and end signal the actions use. They must be set before any
 * action runs.
 */
using strange.extensions.signal.impl;
using UnityEngine.UI;
using UnityEngine;

namespace Common.tutorial.actions
{
	public class TutorialActions {

	    public delegate void NextAction();

	    public static NextAction NextActionHolder;

	    public static TutorialArticleContent ArticleContent;


	    public static TutorialComboBarView ComboBar;

	    public static Image HighLightImagePrefab;

	    public static Signal EndTutorial;
    }
}

using Common.tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace Common.tutorial.actions
{
	/// <summary>
	/// Places a copy of the highlight prefab over the element, and the element stays the clickable
	/// target.
	/// </summary>
	public class HighlightAction : IAction
	{
        private GameObject _go;
        private Image _highlight;

        /// <summary>
        /// Créé une Action de Highlight à partir de l'élément correspondant (GameObject avec un RectTransform + Layout)
        /// </summary>
        /// <param name="go"></param>
	    public HighlightAction(GameObject go)
	    {
	        _go = go;
           

        }

	    /// <summary>
	    /// Ajoute une image de Highlight au canvas, ajustée sur l'objet spécifié
	    /// </summary>
	    public void Execute()
        {
	        // Each run adds a new copy. Nothing here destroys it, so whoever reads Highlight owns
	        // it.
	        var image = Image.Instantiate(TutorialActions.HighLightImagePrefab);
	        var item = _go.transform.parent;
            // Parented next to the element, so it shares the element's layout space and anchoring.
            image.transform.SetParent(item);
            var newRect = _go.GetComponent<RectTransform>();
            image.rectTransform.anchoredPosition = newRect.anchoredPosition;
            image.rectTransform.anchorMax = newRect.anchorMax;
            image.rectTransform.anchorMin = newRect.anchorMin;
            // The world position is set after the anchors, so it is the value that fixes the final
            // placement.
            image.rectTransform.position = newRect.position;
            image.rectTransform.sizeDelta = newRect.sizeDelta;
            image.rectTransform.localScale = newRect.localScale;

            _highlight = image;
        }

	    /// <summary>
	    /// l'overlay de Highlight sur l'élément
	    /// </summary>
	    public Image Highlight
        {
            get { return _highlight; }
        }

	    /// <summary>
	    /// Référence l'élément correspondant
	    /// </summary>
	    public GameObject CurrentClickable
	    {
	        get { return _go; }
	    }

        
    }
}

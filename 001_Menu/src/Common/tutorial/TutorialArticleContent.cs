/*
 * Shows tutorial article text with clickable links in a TextMeshPro label. Every frame it paints
 * all links in Colors.Default and the link under the mouse in Colors.Hover, by writing the mesh
 * vertex colours directly. A click on a link dispatches LinkClick with the link text and whether
 * the right button was used. KeywordAction and KeywordRightClickAction listen on it. Colors must
 * be set before Update meets any links.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.model.xml;
using UnityEngine.EventSystems;
using TMPro;
using strange.extensions.signal.impl;

namespace Common.tutorial
{
	public class TutorialArticleContent : MonoBehaviour, IPointerClickHandler
	{
	    public Signal<string, bool> LinkClick = new Signal<string, bool>();


	    private TextMeshProUGUI tmp;

		void Start ()
		{
		    tmp = GetComponent<TextMeshProUGUI>();
            Debug.Log("TMP : "+ tmp);
		}

	    void Update()
	    {
	        // TMP fills linkInfo when it lays out the text; an empty array means there is nothing
	        // to colour.
	        TMP_LinkInfo[] linkInfos = tmp.textInfo.linkInfo;
	        if(linkInfos.Length == 0)
	        {
	            return;
	        }
            
	        foreach(TMP_LinkInfo linkInfo in linkInfos)
	        {
	            // All links are reset first so that a link the mouse has just left goes back to
	            // the default colour.
	            UpdateLinkColor(linkInfo, Colors.Default);
	        }
	        // -1 means no link is under the mouse.
	        int linkIndex = HellinkUtilities.GetLinkIndexUnderMouse(tmp);
	        if (linkIndex > -1)
	        {
	            UpdateLinkColor(linkInfos[linkIndex], Colors.Hover);
	        }
	    }

	    public HellinkKeywordColors Colors { get; set; }

	    public string Text
	    {
	        set
	        {
                // Text can be set before Start runs, so the component is fetched here as well.
                if (tmp == null)
                {
                    tmp = GetComponent<TextMeshProUGUI>();
                }
                // Emptied so that Update takes its early return until link data exists for the new
                // text.
                tmp.textInfo.linkInfo = new TMP_LinkInfo[0];
                tmp.text = value;
            }
	    }

	    public void OnPointerClick(PointerEventData eventData)
	    {
	        int linkIndex = HellinkUtilities.GetLinkIndexUnderMouse(tmp);
	        if (linkIndex > -1)
	        {
	            string text = HellinkUtilities.GetLinkText(tmp.textInfo.linkInfo[linkIndex]);
	            // No dispatch happens when GetLinkText finds no text.
	            if (text != null)
	            {
	                LinkClick.Dispatch(text,eventData.button == PointerEventData.InputButton.Right);
	            }
            }
        }

	    /// <summary>
	    /// Recolours the four vertices of each visible character in the link, in the mesh of the
	    /// character's font asset or sub-mesh, then pushes the meshes back to the renderers.
	    /// </summary>
	    public void UpdateLinkColor(TMP_LinkInfo linkInfo, Color32 color)
	    {
	        for (int i = 0; i < linkInfo.linkTextLength; i++)
	        { // for each character in the word
	            // Characters that are not visible, such as spaces, have no quad to recolour.
	            if (tmp.textInfo.characterInfo[linkInfo.linkTextfirstCharacterIndex + i].isVisible)
	            {
	                int charIndex = tmp.textInfo.characterInfo[linkInfo.linkTextfirstCharacterIndex + i].vertexIndex;
	                var vertexColors = tmp.textInfo.meshInfo[tmp.textInfo.characterInfo[linkInfo.linkTextfirstCharacterIndex + i].materialReferenceIndex].colors32;

	                // A visible character is a quad of four vertices that starts at vertexIndex.
	                vertexColors[charIndex + 0] = color;
	                vertexColors[charIndex + 1] = color;
	                vertexColors[charIndex + 2] = color;
	                vertexColors[charIndex + 3] = color;
	            }
	        }
	        tmp.UpdateVertexData(TMP_VertexDataUpdateFlags.Colors32);
	    }
        
	}
}

/*
 * Renders an article's text in a TextMesh Pro component and recolors its embedded links every
 * frame. A link's color depends on whether its word is a found keyword, a disabled link or
 * neither, and a hover color is shown for open links under the mouse. When clicks are active,
 * clicking a link dispatches its link info through WordSelected. FillArticleText swaps in new
 * text, clears the old link table and pauses recoloring until TextMesh Pro reports that this
 * component has been regenerated. While a link is selected through UpdateKeywordColorFromSlider,
 * per-frame recoloring is suspended so the slider color stays visible.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.model.xml;
using G1.Hellink.model;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace G1.Hellink.view
{
    public class ArticleTextView : View, IPointerClickHandler, IEventSystemHandler
    {
        private TextMeshProUGUI tmp;

        private bool _clickActive;

        private HellinkKeywordColors colors;

        /// <summary>
        /// Link texts stored by AddDisabledLink. A word listed here gets the disabled color unless
        /// it also matches a found keyword, which is checked first.
        /// </summary>
        private List<string> disabledLinks = new List<string>();

        /// <summary>
        /// Index into the current link table of the link colored from the slider, or -1 when there
        /// is none. Any value above -1 stops Update from recoloring.
        /// </summary>
        private int currentSelectedLink = -1;

        internal Signal<TMP_LinkInfo> WordSelected = new Signal<TMP_LinkInfo>();

        /// <summary>
        /// True between FillArticleText and the matching TEXT_CHANGED_EVENT. While it is set,
        /// Update does nothing.
        /// </summary>
        public bool _reparsing;

        public List<Keyword> FoundKeywords { get; set; }

        public bool ClickActive
        {
            set
            {
                _clickActive = value;
            }
        }

        public HellinkKeywordColors KeywordColors
        {
            set
            {
                colors = value;
            }
        }

        [PostConstruct]
        public void Initialize()
        {
            tmp = GetComponent<TextMeshProUGUI>();
        }

        private void Update()
        {
            // Returning here keeps the slider-chosen color on the selected link, and avoids
            // reading link data for text that has not been regenerated yet.
            if (currentSelectedLink > -1 || _reparsing)
            {
                return;
            }
            TMP_LinkInfo[] linkInfo = tmp.textInfo.linkInfo;
            if (linkInfo.Length == 0)
            {
                return;
            }
            for (uint num = 0u; num < linkInfo.Length; num++)
            {
                TMP_LinkInfo currentLink = linkInfo[num];
                string linkText = HellinkUtilities.GetLinkText(currentLink);
                if (linkText == null)
                {
                    continue;
                }
                // A null FoundKeywords or colors makes these calls throw NullReferenceException.
                // It is logged and the loop moves on to the next link.
                try
                {
                    // Found keywords take priority, so a word that is both found and disabled is
                    // colored by its keyword's complexity.
                    Keyword foundKey = FoundKeywords.Find((Keyword key) => key.HasWord(linkText));
                    if (foundKey != null)
                    {
                        UpdateLinkColor(currentLink, colors.GetLerped(foundKey.MediumComplexity));
                    }
                    else if (disabledLinks.Contains(linkText))
                    {
                        UpdateLinkColor(currentLink, colors.Disabled);
                    }
                    else
                    {
                        UpdateLinkColor(currentLink, colors.Default);
                    }
                    continue;
                }
                catch (NullReferenceException obj)
                {
                    Debug.Log(obj);
                    continue;
                }
            }
            if (!_clickActive)
            {
                return;
            }
            // Hover runs after the base pass, so it overrides that frame's color. Once the mouse
            // leaves, the next frame's base pass restores the normal color.
            int linkIndexUnderMouse = HellinkUtilities.GetLinkIndexUnderMouse(tmp);
            if (linkIndexUnderMouse > -1)
            {
                TMP_LinkInfo link = linkInfo[linkIndexUnderMouse];
                Keyword hoveredFoundKey = FoundKeywords.Find((Keyword key) => key.HasWord(HellinkUtilities.GetLinkText(link)));
                // Only links that are neither found nor disabled get the hover color.
                if (hoveredFoundKey == null && !disabledLinks.Contains(HellinkUtilities.GetLinkText(link)))
                {
                    UpdateLinkColor(linkInfo[linkIndexUnderMouse], colors.Hover);
                }
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_clickActive)
            {
                int linkIndexUnderMouse = HellinkUtilities.GetLinkIndexUnderMouse(tmp);
                if (linkIndexUnderMouse > -1)
                {
                    TMP_LinkInfo linkInfo = tmp.textInfo.linkInfo[linkIndexUnderMouse];
                    WordSelected.Dispatch(linkInfo);
                }
            }
        }

        public void FillArticleText(string text)
        {
            // Setting the same text again is ignored, so there is no sound, no wait for
            // regeneration and no open animation.
            if (!(text == tmp.text))
            {
                Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G1_OuvertureDocument);
                Debug.Log("Filling article text ");
                // Emptying the link table first keeps links from the previous article from being
                // read.
                tmp.textInfo.linkInfo = new TMP_LinkInfo[0];
                tmp.text = text;
                // The event fires for TextMesh Pro objects in general, so _reparseOk checks for
                // this component and unsubscribes itself once it has matched.
                TMPro_EventManager.TEXT_CHANGED_EVENT.Add(_reparseOk);
                _reparsing = true;
            }
        }

        public void UpdateKeywordColorFromSlider(TMP_LinkInfo linkInfo, Color32 color)
        {
            // Passing the default color acts as a deselect: the selection is cleared and Update
            // resumes normal coloring from the next frame.
            if ((Color)color == colors.Default)
            {
                currentSelectedLink = -1;
                return;
            }
            // A link that is not in the current table gives -1, which leaves Update running and
            // applies no color.
            currentSelectedLink = Array.IndexOf(tmp.textInfo.linkInfo, linkInfo);
            if (currentSelectedLink > -1)
            {
                UpdateLinkColor(linkInfo, color);
            }
        }

        private void UpdateLinkColor(TMP_LinkInfo linkInfo, Color32 color)
        {
            HellinkUtilities.UpdateTMPLinkColor(tmp, linkInfo, color);
        }

        public void AddDisabledLink(TMP_LinkInfo link)
        {
            Debug.Log("Add disabled link " + HellinkUtilities.GetLinkText(link));
            disabledLinks.Add(HellinkUtilities.GetLinkText(link));
        }

        private void _reparseOk(UnityEngine.Object obj)
        {
            // After regeneration the selection is reset, because indices from the old text no
            // longer apply, and the open animation is replayed from its first frame.
            if (obj == tmp)
            {
                _reparsing = false;
                currentSelectedLink = -1;
                base.gameObject.GetComponent<Animator>().enabled = true;
                GetComponent<Animator>().Play("ArticleContentText_Open", -1, 0f);
                TMPro_EventManager.TEXT_CHANGED_EVENT.Remove(_reparseOk);
            }
        }
    }
}

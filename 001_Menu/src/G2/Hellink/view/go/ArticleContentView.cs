using System.Collections.Generic;
using System.Text.RegularExpressions;
using Common;
using Common.model.xml;
using G2.Hellink.model;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace G2.Hellink.view.go
{
    /// <summary>
    /// The article of the current source. Its links are the keywords: each frame they are painted
    /// found, hovered or default, and a click on one is reported through KeywordClick.
    /// </summary>
    public class ArticleContentView : View, IPointerClickHandler
    {
        public Signal<TMP_LinkInfo> KeywordClick = new Signal<TMP_LinkInfo>();

        public TextMeshProUGUI ProviderText;

        private TextMeshProUGUI tmp;

        public List<HellinkBinder> FoundBinders { get; set; }

        public HellinkKeywordColors Colors { get; set; }

        [PostConstruct]
        public void Initialize()
        {
            tmp = GetComponent<TextMeshProUGUI>();
        }

        private void Update()
        {
            TMP_LinkInfo[] links = tmp.textInfo.linkInfo;
            // Nothing is painted before the level sends its colours.
            if (links.Length == 0 || Colors == null) return;
            int hovered = HellinkUtilities.GetLinkIndexUnderMouse(tmp);
            for (int i = 0; i < links.Length; i++)
            {
                string word = Regex.Replace(links[i].GetLinkText(), @"[^\w\d]", "");
                Color color = FoundBinders.Exists(b => b.CleanKeyword == word) ? Colors.Found : i == hovered ? Colors.Hover : Colors.Default;
                HellinkUtilities.UpdateTMPLinkColor(tmp, links[i], color);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            int index = HellinkUtilities.GetLinkIndexUnderMouse(tmp);
            if (index > -1) KeywordClick.Dispatch(tmp.textInfo.linkInfo[index]);
        }

        public void LaunchUpdateArticle(string content, string providerName)
        {
            // The old links are dropped so that no frame paints or clicks them before the new
            // text is parsed.
            tmp.textInfo.linkInfo = new TMP_LinkInfo[0];
            tmp.text = content;
            ProviderText.text = providerName;
        }
    }
}

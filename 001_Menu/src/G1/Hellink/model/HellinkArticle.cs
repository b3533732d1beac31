/*
 * An article from the level XML: the id of the keyword that unlocks it, provider details, a body
 * stored as CDATA, optional dialog ids and the link words that lead onward.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace G1.Hellink.model
{
    public class HellinkArticle
    {
        //Article keyword (the one need to found to read this one)
        public int KeywordId;

        public string ProviderLogoName;
        public string ProviderTitle;

        /// <summary>
        /// Only this wrapper is serialized; the getter builds a new CDATA node on each call, and
        /// the setter keeps just its text.
        /// </summary>
        [XmlElement("ArticleContent")]
        public XmlCDataSection ArticleContentCData
        {
            get { return new XmlDocument().CreateCDataSection(_articleContent); }
                
            set
            {
                _articleContent = value.Value; 
            }
        }
        
        [XmlIgnore]
        private string _articleContent;
        
        [XmlIgnore]
        public string ArticleContent => _articleContent;
        
        //set at runtime
        [XmlIgnore]
        public int RemainingKeywords;
        /// <summary>
        /// -1 means no dialog.
        /// </summary>
        public int PresentationDialogId = -1;
        public int AlreadyFoundDialogId = -1;
        
        /// <summary>
        /// Link words are matched against keywords with Keyword.HasWord.
        /// </summary>
        [XmlArray("Links"), XmlArrayItem("Link")]
        public List<string> Links = new List<string>();
        
    }
}

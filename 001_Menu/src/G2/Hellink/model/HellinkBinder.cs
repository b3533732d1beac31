/*
 * Describes one clickable keyword in a source as read from level XML: its rules, dialog ids, music
 * settings and criticality. It also keeps the link it was last clicked through, which is set at
 * runtime.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using TMPro;

namespace G2.Hellink.model
{
    
    public class HellinkBinder
    {
        public uint Id;

        public bool HasRule;

        [XmlArray( "RulesIds" )]
        [XmlArrayItem( "RuleId" )]
        public List<int> RulesIds = new List<int>();

        public int RuleId = -1;

        public int WinDialogId = -1;
        public int HintDialogId = -1;

        [XmlArray("FailureAdversaryDialogs")]
        [XmlArrayItem( "DialogId" ) ]
        public List<uint> FailureAdversaryLines = new List<uint>();

        public string MuteSecondaryMusic;
        public float FadeSecondaryMusic;

        public string Keyword;
        public string ShortDescription;
        public string QueryContent;

        public uint CredibilityValue;

        public bool IsCritical;

        /// <summary>
        /// NOT SAVED IN XML
        /// </summary>
        
        [XmlIgnore]
        public TMP_LinkInfo LinkInfo {get;set;}

        private string _cleanKeyword;

        [XmlIgnore]
        public string CleanKeyword {

            get
            {
                // Strips every character that is not a letter, digit or underscore, so
                // "self-made," becomes "selfmade". An empty result is not cached and is worked out
                // again on each read.
                if(_cleanKeyword == null || _cleanKeyword == "" ) _cleanKeyword = System.Text.RegularExpressions.Regex.Replace (Keyword, @"[^\w\d]","");
                return _cleanKeyword; 
            }
        }   
    }
}

/*
 * Maps a level XML document onto sources, rules, music, chapter and achievement settings through
 * XmlSerializer, whose element names follow the field names and the array attributes. Load reads a
 * TextAsset from Resources under "XML/" and hands its text to LoadFromText. Save writes the same
 * shape to a file under Application.dataPath.
 */
using G2.Hellink.constants;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using Common.model.xml;

namespace G2.Hellink.model
{
    public class HellinkG2Level
    {
        [XmlArray("Sources")]
        [XmlArrayItem("Source")]
        public List<HellinkSource> sources = new List<HellinkSource>();

        [XmlArray("Rules")]
        [XmlArrayItem ("Rule")]
        public List<HellinkRule> rules = new List<HellinkRule>();

        public AdversaryLine AssertionLine;

        /// <summary>
        /// This default is used when the XML omits the element, because the serializer only
        /// overwrites members it finds.
        /// </summary>
        public string SourceButtonPrefab = "Prefab/SourceIconPrefab";

        public HellinkKeywordColors Colors;

        public string LevelMusic;
        public string SecondaryMusic;
        public float FadeInTime;

        public string ChapterTitle;
        public string ChapterNumber;

        public int FinalWinDialog;
        public int IntroDialogId;

        public int SprintMaxTime;
        public int NonCriticalBindersToFind;
        public int MaxErrors;
        

        public void Save(string xmlName)
        {
            string filePath = Path.Combine(Application.dataPath, xmlName + ".xml");
            Debug.Log("Saving xml to " + filePath);        
            XmlSerializer serializer = new XmlSerializer(typeof(HellinkG2Level));
            
            // FileMode.Create replaces any existing file of the same name.
            using ( FileStream stream = new FileStream(filePath, FileMode.Create))
            {
                serializer.Serialize(stream, this);
            }
        }
        
        public static HellinkG2Level Load(string xmlName )
        {
            // The name is given without an extension, as Resources paths are, so "Chapter1" loads
            // Resources/XML/Chapter1.
            string path = "XML/" + xmlName;

            TextAsset asset = Resources.Load( path, typeof(TextAsset)) as TextAsset;
            string text = asset.text;
            return LoadFromText(text);

		}

        public static HellinkG2Level LoadFromText(string text)
		{
			XmlSerializer serializer = new XmlSerializer (typeof(HellinkG2Level));
			return serializer.Deserialize(new StringReader(text)) as HellinkG2Level;
        }

    }
}

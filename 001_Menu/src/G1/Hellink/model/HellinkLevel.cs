/*
 * Level definition read from XML: articles, keywords, colors, combo timing, dialog ids, sprites,
 * music, chapter text, graph layout and question line. At runtime, Load and LoadFromText build it
 * from a Resources text asset or from a string. The graph-editor pair reads and writes a given
 * file path, and Save writes under the Application data folder. Every path uses an XmlSerializer
 * over HellinkLevel.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Common.model.xml;
using G1.Hellink.model.xml;
using Scripts.G1.Hellink.model.xml;
using UnityEngine;

namespace G1.Hellink.model
{
    public class HellinkLevel
    {
        //----DISPLAY----
        [XmlArray("Articles"), XmlArrayItem("Article")]
        public List<HellinkArticle> Articles = new List<HellinkArticle>();
        public HellinkKeywordColors Colors;

        //-----------------
        [XmlArray("Keywords"), XmlArrayItem("Keyword")]
        public List<Keyword> Keywords = new List<Keyword>();
        
        //-----------------
        public uint MaxComboTime;

        public uint FailureTimeCost;
        
        //-----------------
        
        public int StartDialogId =-1;
        public int NotAKeywordDialogId = -1;
        public int TooLowComplexityDialogId = -1;
        public int TooHighComplexityDialogId = -1;
        public int FinalWinDialogId = -1;
        
        public string LowComplexitySprite;
        public string MidComplexitySprite;
        public string HighComplexitySprite;

        public string LevelMusic;
        public string SecondaryMusic;
        public float FadeInTime;
        public string ChapterTitle;
        public string ChapterNumber;

        public GraphTemplate GraphTemplate;

        public uint KeywordCount => (uint)Keywords.Count;
        
        public QuestionLine QuestionLine;

        public void Save(string xmlName)
        {
            // Example: Save("Level1") writes Level1.xml straight into Application.dataPath in
            // UTF-8, overwriting any existing file.
            var path = System.IO.Path.Combine(Application.dataPath, xmlName + ".xml");
            var serializer = new XmlSerializer(typeof(HellinkLevel));

            using (var writer = new StreamWriter(path, false, System.Text.Encoding.UTF8))
            {
                // serialize to the file
                serializer.Serialize(writer, this);
            }
        }
        
        public static HellinkLevel Load(string xmlName)
        {
            Debug.Log("Loading XML : " + xmlName);
            // Looks inside a Resources folder's XML subfolder, with no extension. If no such asset
            // exists the result is null, and reading text then throws.
            var obj = UnityEngine.Resources.Load("XML/" + xmlName, typeof(TextAsset));
            var _xml = (TextAsset) obj;
            return LoadFromText(_xml.text);
            
        }
        
        public static HellinkLevel LoadFromGraphEditor(string pathToXml)
        {
            var serializer = new XmlSerializer(typeof(HellinkLevel));
            // FileMode.Open throws when the file does not exist.
            using (var stream = new FileStream(pathToXml, FileMode.Open))
            {
                return serializer.Deserialize(stream) as HellinkLevel;
            }
        }
        
        public void SaveFromGraphEditor(string path)
        {
            var serializer = new XmlSerializer(typeof(HellinkLevel));

            using (var writer = new StreamWriter(path, false, System.Text.Encoding.UTF8))
            {
                // serialize to the file
                serializer.Serialize(writer, this);
            }
        }

        public static HellinkLevel LoadFromText(string text)
        {
            var serializer = new XmlSerializer(typeof(HellinkLevel));
            return serializer.Deserialize(new StringReader(text)) as HellinkLevel;
        }
    }
}

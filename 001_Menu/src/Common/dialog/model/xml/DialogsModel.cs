/*
 * Forms the root of the dialog XML: sequences, characters and a background name, all read with
 * XmlSerializer. Load reads a TextAsset from Resources under "XML/"; LoadPath reads a file on
 * disk; LoadFromText parses a string. Their readers ignore DOCTYPE declarations and resolve no
 * external resources. GetDialog finds a sequence by Id and attaches the shared character list, so
 * character names can be looked up.
 */
using  System.Collections.Generic;
using  System.Xml.Serialization;
using System.IO;
using System.Xml;
using UnityEngine;

namespace Common.dialog.model.xml
{
    public class DialogsModel
    {
        [XmlArray( "Sequences" )]
        [XmlArrayItem( "Sequence" )]
        public List<DialogSequence> DialogSequences = new List<DialogSequence>();

        [XmlArray("Characters")]
        [XmlArrayItem("Character")]
        public List<Scripts.Common.dialog.model.xml.CharacterId> CharacterIds = new List<Scripts.Common.dialog.model.xml.CharacterId>();

        public string Background;

        public DialogSequence GetDialog(uint id)
        {
            // The lookup is by Id, not by position; with duplicate Ids the first in list order is
            // returned.
            DialogSequence sequence = DialogSequences.Find(i => i.Id == id);

            if (sequence == null)
            {
                Debug.LogError("La sequence de dialogue avec l'ID : " + id
                               + " n'existe pas !!!!!");
                // Callers such as FirstSequence pass this null on.
                return null;
            }
            // Every returned sequence refers to the same CharacterIds list object.
            sequence.Characters = CharacterIds;
            return sequence;
        }

        public static DialogsModel Load(string xmlName)
        {
            Debug.Log("Loading Dialog XML : " + xmlName);
            // A name with no asset under Resources/XML makes Resources.Load return null, and
            // reading text then throws.
            string textAsset = ((TextAsset) Resources.Load("XML/" + xmlName, typeof(TextAsset))).text;
            
            return LoadFromText(textAsset);
        }
        
        public static DialogsModel LoadPath(string path)
        {
            Debug.Log("Loading XML from " + path);
            XmlSerializer Serializer = new XmlSerializer(typeof(DialogsModel));
            // FileMode.Open throws if the file does not exist; the using block closes the stream
            // after deserializing.
            using (FileStream Stream = new FileStream(path, FileMode.Open))
            {
                XmlReader reader = XmlReader.Create(Stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null });
                return Serializer.Deserialize(reader) as DialogsModel;
            }
        }

        public static DialogsModel LoadFromText(string text)
        {
            XmlSerializer Serializer = new XmlSerializer(typeof(DialogsModel));

            XmlReader reader = XmlReader.Create(new StringReader(text), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null });
            return Serializer.Deserialize(reader) as DialogsModel;
        }
    }
}

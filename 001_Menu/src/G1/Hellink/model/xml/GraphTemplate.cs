/*
 * XML layout of the keyword graph: prefab paths, canvas size, and nodes with position, id, label
 * and sprite paths, plus two half-alpha values.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace G1.Hellink.model.xml
{
    public class GraphTemplate
    {
        public string PathToNodePrefab;
        public string PathToLaserPrefab;

        /// <summary>
        /// -1 stays as the size when the XML gives none.
        /// </summary>
        public float CanvasWidth = -1f;
        public float CanvasHeight = -1f;

        [XmlArray("Nodes"), XmlArrayItem("Node")]
        public List<NodeTemplate> Nodes = new List<NodeTemplate>();

        public float NodeHalfAlpha = 0.3f;
        public float WhiteCircleHalfAlpha = 0.6f;
    }

    public class NodeTemplate
    {
        public float x;
        public float y;
        public int Id;
        public string Label;
        public string ActiveSpritePath;
        public string NameBoxSpritePath;
        public string NameBoxInactiveSpritePath;
    }
}

/*
 * Builds a graph of nodes on a UI canvas and draws lines between them as articles are found. Nodes
 * are created from a GraphTemplate once the template has been set and Start has run, whichever
 * happens last. Each node is placed by scaling template coordinates to this RectTransform's size
 * and starts hidden and inactive. NextArticle then reveals the given node and creates a line to
 * each of its links unless one already joins that pair. It also switches every line between found
 * articles to its full sprite. Line sprites come from eighteen arrow sprites loaded in Start,
 * chosen by the complexity of both ends and by whether the link goes both ways.
 */
using UnityEngine;
using System.Collections.Generic;
using G1.Hellink.model.xml;
using UnityEngine.UI;
using G1.Hellink.model;
using strange.extensions.mediation.impl;

namespace G1.Hellink.view.graph
{
    public class GraphCanvasView : View
    {
        /// <summary>
        /// The template the nodes are built from; it is kept so that Start can build the nodes if
        /// the template was assigned earlier.
        /// </summary>
        private GraphTemplate _graphTemplate;
        public GraphTemplate GraphTemplate
        {
            // The nodes are built here only after Start has run; before that, Start does the
            // build. A null value is stored but builds nothing.
            set
            {
                this._graphTemplate = value;
                if (_started && value != null)
                {
                    FeedCanvas();
                }
            }
        }
        /// <summary>
        /// The source of article links and keyword complexities for _createLine; it must be
        /// assigned before NextArticle creates any line.
        /// </summary>
        public IHellinkModel model { get; set; }

        /// <summary>
        /// Set by Start so that the template setter knows whether it may build the nodes
        /// immediately.
        /// </summary>
        private bool _started = false;
        /// <summary>
        /// The ratio of this rect's size to the template canvas size, computed in FeedCanvas; for
        /// example, an 800-wide rect over a 1600-wide template gives 0.5.
        /// </summary>
        private Vector2 scale = new Vector2(1f, 1f);
        /// <summary>
        /// The id of the node that NextArticle last made current; it stays -1 until the first call.
        /// </summary>
        private int _currentArticle = -1;

        /// <summary>
        /// Holds one entry per drawn line; a pair of ids gets at most one line, because NextArticle
        /// checks with the order-free IsLined before creating one.
        /// </summary>
        private List<LaserProperties> lasers = new List<LaserProperties>();

        /// <summary>
        /// Holds the nodes in template order; every id lookup in this class searches this list.
        /// </summary>
        public List<NodeView> nodes = new List<NodeView>();

        /// <summary>
        /// Holds every id passed to NextArticle, in call order, with repeats kept.
        /// </summary>
        private List<int> _foundArticles = new List<int>();

        //Sprite arrows
        private Sprite _blueToBlueSimple;
        private Sprite _blueToOrangeSimple;
        private Sprite _blueToRedSimple;

        /// <summary>
        /// The Double set is used when the link goes both ways and the Simple set otherwise;
        /// getLaserSprite does the choosing.
        /// </summary>
        private Sprite _blueToBlueDouble;
        private Sprite _blueToOrangeDouble;
        private Sprite _blueToRedDouble;


        private Sprite _orangeToBlueSimple;
        private Sprite _orangeToOrangeSimple;
        private Sprite _orangeToRedSimple;

        private Sprite _orangeToBlueDouble;
        private Sprite _orangeToOrangeDouble;
        private Sprite _orangeToRedDouble;

        private Sprite _redToBlueSimple;
        private Sprite _redToOrangeSimple;
        private Sprite _redToRedSimple;

        private Sprite _redToBlueDouble;
        private Sprite _redToOrangeDouble;
        private Sprite _redToRedDouble;
        /// <summary>
        /// Returns the first node with this id, or null when none matches.
        /// </summary>
        public NodeView GetNode(int nodeId)
        {
            return nodes.Find(i => { return i.Id == nodeId; });
        }

        protected override void Start()
        {
            // Lets the StrangeIoC View base run its own start logic before this view's setup.
            base.Start();
            _started = true;

            // This covers a template that was assigned before Start; a later assignment is built
            // by the setter instead.
            if (_graphTemplate != null)
            {
                FeedCanvas();
            }

            // This sprite is shared by every LaserProperties, which shows it on lines that are not
            // yet active.
            LaserProperties.HalfLaser = Resources.Load<Sprite>("Prefab/laser-alpha");

            // Load Sprite arrows
            _blueToBlueSimple = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_blueR");
            _blueToOrangeSimple = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_blue_orangeR");
            _blueToRedSimple = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_blue_redR");

            _blueToBlueDouble = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_blue");
            _blueToOrangeDouble = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_blue_orange");
            _blueToRedDouble = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_blue_red");


            _orangeToBlueSimple = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_orange_blueR");
            _orangeToOrangeSimple = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_orangeR");
            _orangeToRedSimple = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_orange_redR");

            _orangeToBlueDouble = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_orange_blue");
            _orangeToOrangeDouble = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_orange");
            _orangeToRedDouble = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_orange_red");


            _redToBlueSimple = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_red_blueR");
            _redToOrangeSimple = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_red_orangeR");
            _redToRedSimple = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_redR");

            _redToBlueDouble = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_red_blue");
            _redToOrangeDouble = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_red_orange");
            _redToRedDouble = Resources.Load<Sprite>("GUI/G1/Arrows/G1_arrow_red");
        }

        private void FeedCanvas()
        {
            RectTransform rect = gameObject.GetComponent<RectTransform>();
			// For example, a rect of 800×600 over a 1600×1200 template gives a scale of (0.5,
			// 0.5), which maps template coordinates into this rect.
			scale.x = rect.rect.width/_graphTemplate.CanvasWidth;
			scale.y = rect.rect.height/_graphTemplate.CanvasHeight;

            //Instantiate and position the nodes
            foreach (NodeTemplate nodeTemplate in this._graphTemplate.Nodes)
            {
                GameObject currentNode = Instantiate(Resources.Load<GameObject>(_graphTemplate.PathToNodePrefab));
                // Passing false keeps the prefab's local layout instead of preserving its world
                // position under the new parent.
                currentNode.transform.SetParent(this.gameObject.transform, false);
                var currentNodeGraph = currentNode.AddComponent<NodeView>();
                currentNode.AddComponent<RectTransformExtended>();
                // SetTemplate places and scales the node and fills its NodeProperties, so the node
                // prefab must carry a NodeProperties component.
                currentNodeGraph.SetTemplate(nodeTemplate, scale, _graphTemplate.NodeHalfAlpha, _graphTemplate.WhiteCircleHalfAlpha);
                // Visible=false applies the half alphas that were just handed to SetTemplate, so
                // this must come after that call.
                currentNodeGraph.Visible = false;
                currentNodeGraph.Active = false;
                nodes.Add(currentNodeGraph);
                currentNode.name = "Node " + nodeTemplate.Id;
            }
        }
        /// <summary>
        /// Records id as found, reveals and activates its node, and makes it the current one;
        /// alphaLinks are the ids its lines lead to. An id with no node leaves node null, and the
        /// next line then throws.
        /// </summary>
        public void NextArticle (int id, List<int> alphaLinks) {
            _foundArticles.Add(id);
            var node = nodes.Find (i => {return i.Id == id;});
            node.Active = true;
            node.Visible = true;

            // A line is created only when no existing line joins the pair in either direction; it
            // starts full only if the linked node is already visible.
            foreach (int link in alphaLinks) {
                if (lasers.Find (i => {
                    return i.IsLined (id, link);
                }) == null) {
					_createLine (id, link, nodes.Find(i => { return i.Id == link; }).Visible);
                }
            }
            // The previously current node loses its active look, while it stays visible.
            if(_currentArticle > -1) {
                nodes.Find (i => {return i.Id == _currentArticle;}).Active = false;
            }
            _currentArticle = id;

            // Turns on every line that joins two found articles, including lines created earlier
            // while one end was still hidden. For example, with 3 found, NextArticle(7, [3, 9])
            // creates 7–3 full and 7–9 half; 7–9 becomes full only once 9 is found.
            foreach(int articleId in _foundArticles) {
                foreach(int otherArticleId in _foundArticles) {
                    if(articleId != otherArticleId) {
                        LaserProperties laser = lasers.Find(i => { return i.IsLined(articleId, otherArticleId); });
                        if(laser !=  null) {
                            laser.Active = true;
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Creates a line image from node id1 to node id2, picks its sprite using the model, and
		/// then stretches and rotates the image to span the two nodes.
		/// </summary>
		private void _createLine(int id1, int id2, bool active) {
            Image imgProto = Resources.Load<Image>("Prefab/ImageLaser");
            Image img = Instantiate(imgProto);
            img.transform.SetParent(this.gameObject.transform, false);
            // Sliced mode keeps the sprite's borders intact while the width is stretched to the
            // distance between the nodes.
            img.type = Image.Type.Sliced;


            GameObject node1 = nodes.Find(i => { return i.Id == id1; })?.gameObject;
            GameObject node2 = nodes.Find(i => { return i.Id == id2; })?.gameObject;
            if (node1 == null || node2 == null)
            {
                Debug.LogError("A node could not be found...");
            }

            // A link counts as double when each article's link list holds the other; for example,
            // links(4)=[7] and links(7)=[2,4] give double, while links(7)=[2] gives single.
            var doubleBond = model.GetAllArticleLinks(id1).FindAll(i => i == id2).Count > 0 && model.GetAllArticleLinks(id2).FindAll(i => i == id1).Count > 0;
            var targetComplexity = model.GetKeyword((uint)id2).MediumComplexity;
            var originComplexity = model.GetKeyword((uint)id1).MediumComplexity;

            LaserProperties laser = img.gameObject.AddComponent<LaserProperties>();
            laser.From = id1;
            laser.To = id2;
            laser.LaserSprite = getLaserSprite(originComplexity,targetComplexity,doubleBond);
            lasers.Add(laser);

            // This sets the sprite and the height (25 when full, 10 when half) before the width is
            // set below; the width line then keeps that height.
            laser.Active = active;

            RectTransform rect = img.GetComponent<RectTransform>();

            // The offset from node1 to node2 in the parent's local space.
            var dif = node2.transform.localPosition - node1.transform.localPosition;



            // The width equals the distance between the nodes; for example, an offset of (30, 40)
            // gives 50.
            rect.sizeDelta = new Vector2(dif.magnitude, rect.sizeDelta.y);
            // A left-middle pivot makes the line start at node1 and rotate around it.
            rect.pivot = new Vector2(0.0f, 0.5f);

            rect.localPosition = node1.transform.localPosition;

            // The angle of the offset; for example, (30, 40) gives about 53.13 degrees and (-10,
            // 0) gives 180.
            float angle = Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg;
            rect.rotation = Quaternion.Euler(0, 0, angle);
            // Moving every node to the end of the sibling order draws the nodes on top of the
            // newly added line.
            foreach ( NodeView nv in nodes){
                nv.transform.SetAsLastSibling();
            }
        }

        /// <summary>
        /// Each complexity above 0.66 counts as red, above 0.33 as orange, and anything else as
        /// blue; isDouble selects the Double set. For example, origin 0.5 and target 0.7 on a
        /// single link give _orangeToRedSimple; exactly 0.66 counts as orange and exactly 0.33 as
        /// blue.
        /// </summary>
        private Sprite getLaserSprite(float originComplexity, float targetComplexity, bool isDouble) {
            if (isDouble)
            {
                //RED
                if (targetComplexity > 0.66)
                {
                    if (originComplexity > 0.66)
                    {
                        return _redToRedDouble;
                    }
                    else if(originComplexity > 0.33)
                    {
                        return _orangeToRedDouble;
                    }
                    else
                    {
                        return _blueToRedDouble;
                    }
                }
                else if(targetComplexity > 0.33)
                {
                    //ORANGE
                    if (originComplexity > 0.66)
                    {
                        return _redToOrangeDouble;
                    }
                    else if (originComplexity > 0.33)
                    {
                        return _orangeToOrangeDouble;
                    }
                    else
                    {
                        return _blueToOrangeDouble;
                    }
                }
                else
                {
                    //BLUE
                    if (originComplexity > 0.66)
                    {
                        return _redToBlueDouble;
                    }
                    else if (originComplexity > 0.33)
                    {
                        return _orangeToBlueDouble;
                    }
                    else
                    {
                        return _blueToBlueDouble;
                    }
                }
            }
            else
            {
                // The single-direction branch uses the same thresholds as the double one.
                if (targetComplexity > 0.66)
                {
                    if (originComplexity > 0.66)
                    {
                        return _redToRedSimple;
                    }
                    else if (originComplexity > 0.33)
                    {
                        return _orangeToRedSimple;
                    }
                    else
                    {
                        return _blueToRedSimple;
                    }
                }
                else if (targetComplexity > 0.33)
                {
                    //ORANGE
                    if (originComplexity > 0.66)
                    {
                        return _redToOrangeSimple;
                    }
                    else if (originComplexity > 0.33)
                    {
                        return _orangeToOrangeSimple;
                    }
                    else
                    {
                        return _blueToOrangeSimple;
                    }
                }
                else
                {
                    //BLUE
                    if (originComplexity > 0.66)
                    {
                        return _redToBlueSimple;
                    }
                    else if (originComplexity > 0.33)
                    {
                        return _orangeToBlueSimple;
                    }
                    else
                    {
                        return _blueToBlueSimple;
                    }
                }
            }
        }

    }
}

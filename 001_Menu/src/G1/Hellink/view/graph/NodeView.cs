/*
 * A node component that GraphCanvasView adds for each template entry. SetTemplate positions and
 * scales the node and loads its NodeProperties, and from then on Id, Active and Visible read from
 * or forward to those. A click raises the Click signal only while the node is visible.
 */
using UnityEngine;
using G1.Hellink.model.xml;
using G1.Hellink.view.graph;
using System;
using strange.extensions.mediation.impl;
using UnityEngine.EventSystems;
using strange.extensions.signal.impl;


namespace G1.Hellink.view.graph
{
    public class NodeView : View, IPointerClickHandler
    {
        public Signal Click = new Signal();
        private NodeTemplate _template;
        private NodeProperties properties;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (this.Visible)
            {
                this.Click.Dispatch();
            }
        }

        /// <summary>
        /// Valid only after SetTemplate has stored a template.
        /// </summary>
        public int Id
        {
            get
            {
                return this._template.Id;
            }
        }

        public bool Active
        {
            set
            {
                properties.Active = value;
            }
        }

        public bool Visible
        {
            get
            {
                // Returns false until SetTemplate has found NodeProperties, which also blocks
                // clicks until then.
                return this.properties != null && properties.Visible;
            }
            set
            {
                if (this.properties != null)
                {
                    properties.Visible = value;
                }
            }
        }

        public void SetTemplate(NodeTemplate template, Vector2 scale, float nodeHalfAlpha, float whiteCircleHalfAlpha)
        {
            Debug.Log("scale = " + scale);
            this._template = template;
            RectTransform rtm = (this.gameObject.GetComponent<RectTransform>());

            // Template coordinates are scaled per axis; for example, x=400 with scale.x 0.5 gives
            // 200.
            RteExtensionMethods.SetPosition(rtm, new Vector2(template.x * scale.x, template.y*scale.y), CoordinateSystem.IgnoreAnchorsAndPivot);
            this.properties = this.GetComponent<NodeProperties>();
            this.properties.NodeHalfAlpha = nodeHalfAlpha;
            this.properties.WhiteCircleHalfAlpha = whiteCircleHalfAlpha;
            this.properties.DeserializeTemplate(template);
            this.properties.LabelText.text = this.properties.Label;
            // The smaller axis ratio scales both axes equally; for example, a scale of (0.5, 0.4)
            // gives 0.4 on both.
            float scaleFactor = Math.Min(scale.x, scale.y);
            rtm.localScale = new Vector3(scaleFactor, scaleFactor, 1);
        }
    }
}

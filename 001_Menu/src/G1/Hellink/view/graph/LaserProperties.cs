/*
 * Tags a line image with the two node ids it joins and switches its look. Active true shows
 * LaserSprite at height 25, and false shows the shared HalfLaser at height 10; both keep the
 * current width.
 */
using UnityEngine;
using UnityEngine.UI;

namespace G1.Hellink.view.graph
{
    public class LaserProperties : MonoBehaviour
    {
        public Sprite LaserSprite { get; set; }
        public static Sprite HalfLaser;
        public int From;
        public int To;

        public bool Active
        {
            set
            {
                if (value)
                {
                    this.GetComponent<Image>().sprite = this.LaserSprite;
                    RectTransform rect = this.GetComponent<RectTransform>();
                    rect.sizeDelta = new Vector2(rect.sizeDelta.x, 25);
                }
                else
                {
                    this.GetComponent<Image>().sprite = LaserProperties.HalfLaser;
                    RectTransform rect = this.GetComponent<RectTransform>();
                    rect.sizeDelta = new Vector2(rect.sizeDelta.x, 10);
                }
            }
        }

        /// <summary>
        /// The match ignores order, so a 3–5 line matches (3,5) and (5,3); a pair like (3,3) also
        /// matches, which is why NextArticle skips equal ids.
        /// </summary>
        public bool IsLined(int from, int to)
        {
            return (from == this.From || from == this.To) && (to == this.From || to == this.To);
        }
    }
}

using Common.mousetracking;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Scripts.Common
{
    /// <summary>
    /// Shows MouseImage while the pointer is over this object, when Enabled and the player's
    /// cursor help setting is on.
    /// </summary>
    public class AddMouseImage : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public GameObject MouseImage;

        public bool Enabled { get; set; } = true;

        public void OnPointerEnter(PointerEventData eventData)
        {
            MouseImage.SetActive(Enabled && DisableMouseImage.Enabled);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            MouseImage.SetActive(false);
        }
    }
}

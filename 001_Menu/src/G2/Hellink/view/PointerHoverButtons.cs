using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Grows a button while the pointer is over it and plays the highlight sound, only while Enabled.
/// </summary>
public class PointerHoverButtons : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public float HoverScale = 1.1f;

    public bool Enabled { get; set; } = true;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!Enabled) return;
        transform.localScale = Vector3.one * HoverScale;
        Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.Menu_Highlight);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale = Vector3.one;
    }
}

/*
 * At Start, sets the font size of a legacy Text, a TextMeshPro text, or both on this object. It
 * uses the first entry whose range holds the CanvasScaler reference width.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Common.dialog.view.text
{
    [ExecuteInEditMode]
    public class TextScaler : MonoBehaviour
    {
        public List<FontSizePerResolution> sizes = new List<FontSizePerResolution>();

        void Update()
        {

        }

        void Start()
        {

            Text textComponent = GetComponent<Text>();
            TextMeshProUGUI tmpComponent = GetComponent<TextMeshProUGUI>();
            if (textComponent == null && tmpComponent == null)
            {
                Debug.LogError("Ce composant est censé être posé sur un champ de texte");
                return;
            }

            float screenWidth = GetComponentInParent<CanvasScaler>().referenceResolution.x;
            foreach (FontSizePerResolution size in sizes)
            {
                // Both bounds are inclusive: with entries [0,1280] and [1280,1920], a width of
                // 1280 takes the first, since the loop stops there.
                if (screenWidth >= size.MinResolution && screenWidth <= size.MaxResolution)
                {
                    if (textComponent != null)
                    {
                        textComponent.fontSize = size.FontSize;
                    }
                    if (tmpComponent != null)
                    {
                        Debug.Log("Resolution : " + screenWidth);
                        Debug.Log("Size : " + size.FontSize);
                        tmpComponent.fontSize = size.FontSize;
                    }
                    // Stops at the first match; when nothing matches, both components keep their
                    // current sizes.
                    return;
                }
            }
        }
    }
}

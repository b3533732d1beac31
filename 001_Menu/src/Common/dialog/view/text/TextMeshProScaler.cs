/*
 * At Start, sets a fixed TextMeshPro font size from the first entry whose range holds the
 * CanvasScaler reference width; no match leaves the size unchanged. It does not use auto-sizing.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Common.dialog.view.text
{
    [ExecuteInEditMode]
    public class TextMeshProScaler : MonoBehaviour
    {
        public List<FontSizePerResolution> sizes = new List<FontSizePerResolution>();

        void Update()
        {

        }

        void Start()
        {

            TextMeshProUGUI tmpComponent = GetComponent<TextMeshProUGUI>();
            if (tmpComponent == null)
            {
                Debug.LogError("Ce composant est censé être posé sur un champ de texte");
                return;
            }

            float screenWidth = GetComponentInParent<CanvasScaler>().referenceResolution.x;
            foreach (FontSizePerResolution size in sizes)
            {
                // A width equal to MinResolution is excluded here, while TextScaler includes it.
                if (screenWidth > size.MinResolution && screenWidth <= size.MaxResolution)
                {
                    tmpComponent.fontSize = size.FontSize;
                    return;
                }
            }
        }
    }
}

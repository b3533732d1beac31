/*
 * Chooses a legacy Text's font size from two nested tables. First it picks the resolution entry
 * whose inclusive range holds the CanvasScaler reference width. Within that entry, it picks the
 * first character-count range holding the current text length. UpdateScale is public so it can be
 * re-run after the text changes; Start runs it once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Common.dialog.view.text
{
    [ExecuteInEditMode]
    public class TextScalerWithCharacterCount : MonoBehaviour
    {
        public List<FontSizePerResolutionAndCharacterCount> sizes = new List<FontSizePerResolutionAndCharacterCount>();

        void Update()
        {
        }

        void Start()
        {
            UpdateScale();
        }

        public void UpdateScale()
        {
            // With an empty table there is neither a match nor a fallback entry, so nothing is
            // changed.
            if (sizes.Count == 0)
            {
                return;
            }

            Text textComponent = GetComponent<Text>();
            if (textComponent == null)
            {
                Debug.LogError("Ce composant est censé être posé sur un champ de texte");
                return;
            }

            int screenWidth = Camera.main.pixelWidth;
            // Falls back to the first entry when no resolution range holds the reference width.
            FontSizePerResolutionAndCharacterCount sizePerResolutionAndCharacterCount = sizes[0];

            float referenceWidth = GetComponentInParent<CanvasScaler>().referenceResolution.x;
            for (int i = 0; i < sizes.Count; i++)
            {
                if (referenceWidth >= sizes[i].MinResolution && referenceWidth <= sizes[i].MaxResolution)
                {
                    sizePerResolutionAndCharacterCount = sizes[i];
                    break;
                }
            }

            foreach (FontSizePerCharacterCount characterSize in sizePerResolutionAndCharacterCount.CharacterCounts)
            {
                // With ranges [0,40] at 28 and [41,120] at 22, a 50-character text gets 22. A
                // length outside every range leaves the size unchanged.
                if (textComponent.text.Length >= characterSize.MinCharacterCount && textComponent.text.Length <= characterSize.MaxCharacterCount)
                {
                    textComponent.fontSize = characterSize.FontSize;
                    return;
                }
            }
        }
    }
}

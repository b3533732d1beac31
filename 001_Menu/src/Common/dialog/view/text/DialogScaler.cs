/*
 * Sets a dialog text's font size from the canvas reference width and the dialog's display state.
 * It takes the first entry in sizes whose range holds the CanvasScaler reference width. It applies
 * FontSize when State is Full and FontSizeSmall otherwise. This runs at Start and on every State
 * assignment, in edit mode too. The file also defines the serializable size-table entries used by
 * the text scalers.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Common.dialog.view.text
{
    [ExecuteInEditMode]
    public class DialogScaler : MonoBehaviour
    {
        private DialogViewState _state;

        /// <summary>
        /// Assigning State re-applies the size at once, so the text follows state changes without
        /// waiting for another Start.
        /// </summary>
        public DialogViewState State
        {
            set 
            {
                _state = value;
                UpdateTextScale();
            }
            get 
            {
                return _state;
            }
        }
        public List<FontSizePerResolutionDialogView> sizes = new List<FontSizePerResolutionDialogView>();

        void Update()
        {

        }

        void Start()
        {
            UpdateTextScale();
        }

        private void UpdateTextScale()
        {
            Text textComponent = GetComponent<Text>();
            TextMeshProUGUI tmpComponent = GetComponent<TextMeshProUGUI>();
            if (textComponent == null && tmpComponent == null)
            {
                Debug.LogError("Ce composant est censé être posé sur un champ de texte");
                return;
            }

            // Uses the canvas's reference width, not the real screen width, and needs a
            // CanvasScaler on this object or a parent.
            float screenWidth = GetComponentInParent<CanvasScaler>().referenceResolution.x;
            foreach (FontSizePerResolutionDialogView size in sizes)
            {
                // The lower bound is exclusive and the upper inclusive. With entries (0,1280] and
                // (1280,1920], a width of 1280 takes the first and 1920 the second. If no entry
                // matches, the size is left unchanged.
                if (screenWidth > size.MinResolution && screenWidth <= size.MaxResolution)
                {
                    if (textComponent != null)
                    {
                        textComponent.fontSize = State == DialogViewState.Full
                            ? size.FontSize
                            : size.FontSizeSmall;
                    }
                    if (tmpComponent != null)
                    {
                        // With auto-sizing, TextMeshPro shrinks the text to fit its box but never
                        // grows it past the chosen size.
                        tmpComponent.enableAutoSizing = true;
                        tmpComponent.fontSizeMax = State == DialogViewState.Full
                                ? size.FontSize
                                : size.FontSizeSmall;
                    }
                    // Only the first matching entry applies; later overlapping entries are
                    // ignored.
                    return;
                }
            }
        }
    }


    [System.Serializable]
    public class FontSizePerCharacterCount
    {
        public uint MinCharacterCount;
        public uint MaxCharacterCount;
        public int FontSize;
    }

    /// <summary>
    /// Each resolution range has its own table of sizes by text length;
    /// TextScalerWithCharacterCount reads these.
    /// </summary>
    [System.Serializable]
    public class FontSizePerResolutionAndCharacterCount
    {
        public uint MinResolution;
        public uint MaxResolution;
        public List<FontSizePerCharacterCount> CharacterCounts;
    }

    /// <summary>
    /// Used by TextScaler and TextMeshProScaler.
    /// </summary>
    [System.Serializable]
    public class FontSizePerResolution
    {
        public uint MinResolution;
        public uint MaxResolution;
        public int FontSize;
    }

    /// <summary>
    /// Used by DialogScaler, with FontSizeSmall for every state other than Full.
    /// </summary>
    [System.Serializable]
    public class FontSizePerResolutionDialogView
    {
        public uint MinResolution;
        public uint MaxResolution;
        public int FontSize;
        public int FontSizeSmall;
    }
}

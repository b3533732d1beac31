using System.Collections.Generic;
using Common.dialog.view;
using UnityEngine;

namespace Menu
{
    public class DeactivateEverythingButLanding : MonoBehaviour
    {
        /// <summary>
        /// Set in the Inspector: the panels this component covers, and the one among them that
        /// should stay active.
        /// </summary>
        public List<GameObject> Panels = new List<GameObject>();
        public GameObject PanelToKeepActive;
        private List<AutoSizeTMPFields> _autoSizes;
        private int updatedCount;
        // Start is called before the first frame update
        void Start()
        {
            _autoSizes = new List<AutoSizeTMPFields>();
            foreach (GameObject panel in Panels)
                _autoSizes.AddRange(panel.GetComponentsInChildren<AutoSizeTMPFields>());
            foreach (AutoSizeTMPFields autoSize in _autoSizes)
                autoSize.Execute();
            if (_autoSizes.Count == 0)
                _updated();
        }

        //---------------------------------------------------------------------
        // PUBLIC METHODS
        //---------------------------------------------------------------------
        /// <summary>
        /// Each auto size reports here once its fields are sized; after the last one, every panel
        /// but the landing one is deactivated.
        /// </summary>
        public void _updated()
        {
            if (++updatedCount < _autoSizes.Count)
                return;
            foreach (GameObject panel in Panels)
                panel.SetActive(panel == PanelToKeepActive);
        }
    }
}

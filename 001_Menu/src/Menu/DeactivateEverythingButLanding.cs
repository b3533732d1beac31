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
        }

        //---------------------------------------------------------------------
        // PUBLIC METHODS
        //---------------------------------------------------------------------
        public void _updated()
        {
        }
    }
}

/*
 * Shows the end-of-chapter achievement panel, which hides itself in Start and is shown by setting
 * Active. Given an AchievementModel, it shows one marker per earned achievement. On close it hides
 * itself and dispatches CloseButtonClickSignal.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using G2.Hellink.model;
using strange.extensions.signal.impl;

namespace G2.Hellink.view.go
{
    public class AchievementView : View
    {
        public Signal CloseButtonClickSignal = new Signal();

        public Button CloseButton;

        public GameObject SprintOk;
        public GameObject ErrorsOk;
        public GameObject NonCriticalBindersFound;

        protected override void Start()
        {
            // The close button is optional, and without it the panel can only be hidden through
            // Active.
            if (CloseButton != null)
            {
                CloseButton.onClick.AddListener(closeButtonClick);
            }
            
            Active = false;
        }
        
        public bool Active
        {
            get
            {
                return gameObject.activeSelf;
            }
            set
            {
                gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// Shows each earned achievement and hides the others.
        /// </summary>
        public AchievementModel Achievements
        {
            set
            {
                SprintOk.SetActive(value.SprintOk);
                ErrorsOk.SetActive(value.ErrorsOk);
                NonCriticalBindersFound.SetActive(value.NonCriticalBindersFound);
            }
        }
        
        void closeButtonClick()
        {
            // Hiding happens before the dispatch, so listeners see the panel already inactive.
            Active = false;
            CloseButtonClickSignal.Dispatch();
            
        }
        
    }
}

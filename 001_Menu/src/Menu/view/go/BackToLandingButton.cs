/*
 * Wraps a Unity Button. Initialize, which runs after injection, adds _click to the button's
 * onClick; _click plays the menu validation sound and dispatches Click. tearDown removes that
 * listener again.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using strange.extensions.signal.impl;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.message;

namespace Menu.view.go
{
    public class BackToLandingButton : View
    {
        #region Signals
        public Signal Click = new Signal();
        #endregion

        private Button _button;
        [PostConstruct]
        public void Initialize()
        {
            _button = GetComponent<Button>();
            _button.onClick.AddListener(_click);
        }

        [Deconstruct]
        public void tearDown()
        {
            // If Initialize never ran, there is no button and no listener to remove.
            if (_button != null)
            {
                _button.onClick.RemoveListener(_click);
            }
        }

        public void _click()
        {
            Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.Menu_Validation);
            Click.Dispatch();
        }
    }
}

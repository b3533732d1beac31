/*
 * On a pointer click, plays the validation sound and dispatches screenTypeSignal with the
 * configured OnClickScreenType. ChangeScreenMediator then decides whether to open that screen.
 */
using strange.extensions.mediation.impl;
using Menu.constant;
using strange.extensions.signal.impl;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;
using Common.message;

namespace Menu.view.go
{
    public class ChangeScreenButton : View, IPointerClickHandler
    {
        #region configs

        /// <summary>
        /// Set in the inspector. The Null default leaves the button with no target screen.
        /// </summary>
        public ScreenType OnClickScreenType = ScreenType.Null;

        #endregion

        #region Signals

        public Signal<ScreenType> screenTypeSignal = new Signal<ScreenType>();

        #endregion

        protected override void Start()
        {
            base.Start();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.Menu_Validation);
            screenTypeSignal.Dispatch(OnClickScreenType);
        }
    }
}

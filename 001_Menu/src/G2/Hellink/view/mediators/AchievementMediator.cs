/*
 * Connects the achievement screen to the rest of the game. An AchievementSignal opens the view and
 * fills it with the achievement model, and the close button ends the game by calling WinGame on
 * the main model, if one is bound.
 */
using strange.extensions.mediation.impl;
using Menu.model;
using Menu.view;
using Menu.view.go;
using UnityEngine;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.framework.api;
using G2.Hellink.constants;
using G2.Hellink.model;
using G2.Hellink.view.go;
using G2.Hellink.signals.controller;
using G2.Hellink.signals.mediation;

namespace G2.Hellink.view.mediators
{
    public class AchievementMediator : Mediator
    {
        [Inject]
        public AchievementView view { get; set; }

        [Inject]
        public AchievementSignal achievementSignal { get; set; }

        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        public override void OnRegister()
        {

            view.CloseButtonClickSignal.AddListener(onCloseButtonClick);
            achievementSignal.AddListener(onFeedAchievements);
        }

        public override void OnRemove()
        {
            view.CloseButtonClickSignal.RemoveListener(onCloseButtonClick);
            achievementSignal.RemoveListener(onFeedAchievements);
        }

        private void onCloseButtonClick()
        {
            // The main model is looked up when the button is clicked rather than injected, because
            // the context may lack an IMainModel binding. In that case the InjectionException is
            // logged and the click does nothing.
            IMainModel tempModel = null;
            try
            {
                tempModel = injectionBinder.GetInstance<IMainModel>();
            }
            catch (InjectionException e)
            {
                Debug.Log("There's no main model in the context " + e.Message);
            }

            if (tempModel != null)
            {
                tempModel.WinGame();
            }
        }

        private void onFeedAchievements(AchievementModel achievementModel)
        {
            // The view is activated before the achievements are assigned to it.
            view.Active = true;
            view.Achievements = achievementModel;
        }
    }
}

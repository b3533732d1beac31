/*
 * Keeps a ConfigMuteButton in step with the model's mute setting for its configType. Each toggle
 * change is sent as MuteConfigSignal(configType, value). Each ConfigSignal, and each enable once
 * the mediator is injected, writes config.GetMute back into the toggle.
 */
using Menu.constant;
using Menu.view.go;
using Menu.model;
using Menu.signals.control;
using Menu.signals.mediate;
using Menu.model.xml;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Menu.view.mediator
{
    public class ConfigMuteMediator : Mediator
    {
        [Inject]
        public ConfigMuteButton view { get; set; }

        [Inject]
        public MuteConfigSignal muteConfigSignal { get; set; }

        [Inject]
        public ConfigSignal configSignal { get; set; }

        [Inject]
        public IMainModel model { get; set; }

        private void OnEnable()
        {
            // Added to a shown view, the mediator is enabled before it is injected: OnRegister
            // then does this first update.
            if (model != null)
            {
                updateConfig(model.Config);
            }
        }

        #region implemented abstract members of Mediator
        public override void OnRegister()
        {
            view.ValueChangedSignal.AddListener(updateValue);
            configSignal.AddListener(updateConfig);
            // Before the context launches no config is loaded yet; its ConfigSignal updates the
            // toggle then.
            if (model.Config != null)
            {
                updateConfig(model.Config);
            }
        }

        public override void OnRemove()
        {
            view.ValueChangedSignal.RemoveListener(updateValue);
            configSignal.RemoveListener(updateConfig);
        }
        #endregion

        public void updateValue(bool arg0)
        {
            // The new state and the view's configType go to whatever handles the mute change.
            muteConfigSignal.Dispatch(view.configType, arg0);
        }

        public void updateConfig(HellinkConfig config)
        {
            // If this changes the toggle, the toggle's event calls updateValue, which sends the
            // same value back through muteConfigSignal.
            view.Value = config.GetMute(view.configType);
            Debug.Log("updating mute type " + view.configType.ToString() + " to value " + view.Value.ToString());
        }
    }
}

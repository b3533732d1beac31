/*
 * Keeps a ConfigSliderView in step with the model's volume for its configType. Each slider change
 * is sent as ChangeConfigSignal(configType, value). Each ConfigSignal, and each enable once the
 * mediator is injected, writes config.GetVolume into the slider.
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
    public class ConfigSliderMediator : Mediator
    {
        [Inject]
        public ConfigSliderView view { get; set; }

        [Inject]
        public ChangeConfigSignal changeConfigSignal { get; set; }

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
            // slider then.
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

        public void updateValue()
        {
            // The view's signal carries no value, so the value is read back from the slider when
            // the change is sent.
            changeConfigSignal.Dispatch(view.configType, view.Value);
        }

        public void updateConfig(HellinkConfig config)
        {
            // If this moves the slider, the slider's event calls updateValue, which sends the same
            // volume back through changeConfigSignal.
            view.Value = config.GetVolume(view.configType);
            Debug.Log("updating slider type " + view.configType.ToString() + " to value " + view.Value.ToString());
        }
    }
}

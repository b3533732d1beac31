/*
 * Stores the dispatched resolution in the main model; any effect of that comes from the model's
 * setter.
 */
using Menu.model;
using strange.extensions.command.impl;
using UnityEngine;

namespace Menu.command
{
    public class ChangeResolutionCommand : Command
    {
        [Inject]
        public Resolution resolution { get; set; }

        [Inject]
        public IMainModel model { get; set; }

        public override void Execute()
        {
            model.Resolution = resolution;
        }
    }
}

/*
 * Links the source icon bar to the game. FeedSourcesSignal gives the view a prefab path,
 * UpdateSourceSignal tells it which source to display by Id, and a click on an icon becomes a
 * ViewClickSignal of type SourceIcon.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using G2.Hellink.constants;
using G2.Hellink.model;
using G2.Hellink.view.go;
using G2.Hellink.signals.mediation;
using G2.Hellink.signals.controller;

namespace G2.Hellink.view.mediators
{
    public class SourceIconCanvasMediator : Mediator
    {
        [Inject]
        public FeedSourcesSignal feedSourceSignal { get; set; }

        [Inject]
        public UpdateSourceSignal updateSourceSignal { get; set; }

        [Inject]
        public ViewClickSignal clickSignal { get; set; }

        [Inject]
        public SourceIconCanvasView view { get; set; }

        public override void OnRegister()
        {
            feedSourceSignal.AddListener(feedSource);
            updateSourceSignal.AddListener(updateSources);
            view.SourceClicked.AddListener(sourceClicked);
        }

        public override void OnRemove()
        {
            feedSourceSignal.RemoveListener(feedSource);
            updateSourceSignal.RemoveListener(updateSources);
            view.SourceClicked.RemoveListener(sourceClicked);
        }

        public void updateSources(HellinkSource source)
        {
            view.DisplaySource(source.Id);
        }

        public void sourceClicked(int id)
        {
            // The view reports ids as int while the click signal takes uint, so the cast turns a
            // negative id into a large value; for example, -1 becomes 4294967295.
            clickSignal.Dispatch((uint)id, SelectableElementType.SourceIcon);
        }

        public void feedSource(string pathtoPrefab)
        {
            view.PathToPrefab = pathtoPrefab;
        }
    }
}

using Common.analytics;
using Common.dialog.command;
using Common.dialog.model.xml;
using Common.dialog.signal;
using G2.Hellink.constants;
using G2.Hellink.model;
using G2.Hellink.signals.mediation;
using strange.extensions.command.impl;

namespace G2.Hellink.command
{
    /// <summary>
    /// A click on a rule icon opens its sub-rules; on a sub-rule, checks it against the selected
    /// binder; on a source icon, shows that source; on the hint button, gives the hint of the next
    /// critical binder of the current source.
    /// </summary>
    public class ViewClickCommand : Command
    {
        [Inject]
        public uint id { get; set; }

        [Inject]
        public SelectableElementType type { get; set; }

        [Inject]
        public IG2Model model { get; set; }

        [Inject]
        public DisplaySubRuleSignal displaySubRuleSignal { get; set; }

        [Inject]
        public HideElementSignal hideElementSignal { get; set; }

        [Inject]
        public ShowRulesSignal showRulesSignal { get; set; }

        [Inject]
        public FeedRulesSignal feedRulesSignal { get; set; }

        [Inject]
        public UpdateSourceSignal updateSourceSignal { get; set; }

        [Inject]
        public UpdateFoundBindersSignal updateFoundBindersSignal { get; set; }

        [Inject]
        public InconsistencyFoundSignal inconsistencyFoundSignal { get; set; }

        [Inject]
        public InconsistencyFoundSignalMinor inconsistencyFoundSignalMinor { get; set; }

        [Inject]
        public ExplosionG2Signal explosionG2Signal { get; set; }

        [Inject]
        public FailureRulesSignal failureRulesSignal { get; set; }

        [Inject]
        public SubruleClickedErrorSignal subruleClickedErrorSignal { get; set; }

        [Inject]
        public SourceDefeatedSignal sourceDefeatedSignal { get; set; }

        [Inject]
        public WinCanvasG2Signal winCanvasG2Signal { get; set; }

        [Inject]
        public AchievementSignal achievementSignal { get; set; }

        [Inject]
        public ControlDialogSignal controlDialogSignal { get; set; }

        private HellinkBinder binder;

        public override void Execute()
        {
            switch (type)
            {
                case SelectableElementType.Rule:
                    Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G2_OuvertureOngletRegle);
                    displaySubRuleSignal.Dispatch(id);
                    break;
                case SelectableElementType.SubRule:
                    subRuleClicked();
                    break;
                case SelectableElementType.SourceIcon:
                    showSource(model.GetSource(id));
                    break;
                case SelectableElementType.Hint:
                    hint();
                    break;
            }
        }

        /// <summary>
        /// Sub-rules are only shown while a binder is selected; the right ones are its RulesIds.
        /// </summary>
        private void subRuleClicked()
        {
            binder = model.CurrentBinder;
            bool found = binder.HasRule && binder.RulesIds.Contains((int)id);
            HA.I.HellinkClickOnRule((int)id, (int)model.CurrentSource.Id, (int)binder.Id, found, binder.IsCritical);
            Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G2_SelectionRegle);
            showRulesSignal.Dispatch(false);
            hideElementSignal.Dispatch(SelectableElementType.Query);

            if (!found)
            {
                model.TotalErrors++;
                Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G2_Echec_MauvaiseRegle);
                failureRulesSignal.Dispatch();
                subruleClickedErrorSignal.Dispatch();
                // The fail line is the current binder's, so it is read before the holders reset.
                DialogSequence failLine = model.GetRandomFailLine();
                model.ResetHolders();
                controlDialogSignal.Dispatch(failLine, delegate { }, this);
                return;
            }

            model.AddFoundBinder(binder);
            model.CurrentSource.AddFoundBinder(binder);
            model.ResetHolders();
            Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G2_Reussite_Incoherence_Part1);
            if (binder.IsCritical)
            {
                Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G2_Reussite_IncoherenceMajeure_Part2);
                inconsistencyFoundSignal.Dispatch();
            }
            else
            {
                Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G2_Reussite_IncoherenceMineure_Part2);
                inconsistencyFoundSignalMinor.Dispatch();
            }
            explosionG2Signal.Dispatch(binder.IsCritical);
            updateFoundBindersSignal.Dispatch();
            // As in a dialog's Mute action, any value but "false" mutes the secondary music.
            if (binder.MuteSecondaryMusic != null)
            {
                Singleton<MusicManager>.Instance.Mute(binder.MuteSecondaryMusic != "false", 1, binder.FadeSecondaryMusic);
            }
            controlDialogSignal.Dispatch(getDialog(binder.WinDialogId), new ResumeExecutionAfterDialog(afterInconsistencyFound), this);
        }

        /// <summary>
        /// Only the last critical binder of a source defeats it, so later minor finds there do not
        /// defeat it again.
        /// </summary>
        private void afterInconsistencyFound(bool hasDialog)
        {
            hideElementSignal.Dispatch(SelectableElementType.All);
            if (!binder.IsCritical || !model.CurrentSource.AllCriticalBindersFound()) return;

            sourceDefeatedSignal.Dispatch();
            nextDialog(getDialog(model.CurrentSource.WinDialogId), afterSourceDefeated);
        }

        /// <summary>
        /// The level is won when every source is defeated; else the next source, if not shown yet,
        /// comes.
        /// </summary>
        private void afterSourceDefeated(bool hasDialog)
        {
            if (model.Sources.TrueForAll(source => source.AllCriticalBindersFound()))
            {
                nextDialog(model.GetFinalWinDialog(), win);
            }
            else if (model.NextSource != null && !model.VisitedSources.Contains(model.NextSource))
            {
                showSource(model.NextSource);
            }
        }

        private void win(bool hasDialog)
        {
            Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G2_FinNiveau_Anim);
            winCanvasG2Signal.Dispatch();
            achievementSignal.Dispatch(model.Achievements);
        }

        private void showSource(HellinkSource source)
        {
            Singleton<MusicManager>.Instance.LaunchSound(model.VisitedSources.Contains(source) ? SoundsEnum.G2_ChangementArticle : SoundsEnum.G2_NouvelArticle);
            model.ResetHolders();
            hideElementSignal.Dispatch(SelectableElementType.All);
            showRulesSignal.Dispatch(false);

            model.CurrentSource = source;
            if (!model.VisitedSources.Contains(source)) model.VisitedSources.Add(source);
            model.DisableRulesForCurrentSource();
            feedRulesSignal.Dispatch(model.Rules);
            updateSourceSignal.Dispatch(source);
        }

        /// <summary>
        /// A defeated source has no critical binder left to hint at.
        /// </summary>
        private void hint()
        {
            HellinkBinder hinted = model.CurrentSource.NextCriticalBinder;
            if (hinted == null) return;

            HA.I.HellinkClickOnHint((int)hinted.Id);
            controlDialogSignal.Dispatch(getDialog(hinted.HintDialogId), delegate { }, this);
        }

        /// <summary>
        /// A dialog that follows another waits for the panel of the one that ended to close.
        /// </summary>
        private void nextDialog(DialogSequence sequence, ResumeExecutionAfterDialog resume)
        {
            DelayAnimation.Instance.Wait(() => controlDialogSignal.Dispatch(sequence, resume, this), 1f);
        }

        /// <summary>
        /// Null for -1 (no dialog), so the caller goes on at once.
        /// </summary>
        private DialogSequence getDialog(int dialogId)
        {
            return dialogId > -1 ? model.GetDialog(dialogId) : null;
        }
    }
}

/*
 * Sets up a G2 level once. The views receive the source button prefab, the colours and the
 * assertion line; the first source is opened; the music and the first start sound play; and the
 * intro dialog goes to the dialog player with a callback. The second start sound waits for that
 * callback, so it plays only after the dialog hands control back.
 */
using Common.dialog.command;
using Common.dialog.signal;
using Common.signals;
using G2.Hellink.constants;
using G2.Hellink.model;
using G2.Hellink.signals.controller;
using G2.Hellink.signals.mediation;
using strange.extensions.command.impl;

namespace G2.Hellink.command
{
    /// <summary>
    /// Starts the level: source icons, keyword colours, assertion line, the first source with its
    /// rules, the music, then the intro dialog.
    /// </summary>
    public class StartCommand : Command
    {
        [Inject]
        public IG2Model model { get; set; }

        [Inject]
        public FeedSourcesSignal feedSourcesSignal { get; set; }

        [Inject]
        public KeywordColorSignal keywordColorSignal { get; set; }

        [Inject]
        public AssertionLineSignal assertionLineSignal { get; set; }

        [Inject]
        public UpdateAdversarySignal updateAdversarySignal { get; set; }

        [Inject]
        public ViewClickSignal viewClickSignal { get; set; }

        [Inject]
        public ControlDialogSignal controlDialogSignal { get; set; }

        public override void Execute()
        {
            feedSourcesSignal.Dispatch(model.SourceButtonPrefab);
            keywordColorSignal.Dispatch(model.KeywordColors);
            assertionLineSignal.Dispatch(model.AssertionLine);
            // The same assertion line feeds both the assertion display and the adversary, through
            // two signals.
            updateAdversarySignal.Dispatch(model.AssertionLine);
            // The first source is shown as a click on its icon shows a source.
            viewClickSignal.Dispatch(model.GetFirstSource.Id, SelectableElementType.SourceIcon);

            // The main and secondary tracks start together, with the same fade-in time.
            Singleton<MusicManager>.Instance.LaunchMusic(model.MusicToLaunch(), 0, model.FadeInTime());
            Singleton<MusicManager>.Instance.LaunchMusic(model.SecondaryMusicToLaunch(), 1, model.FadeInTime());
            Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G2_LancementGameplay_Part1);
            controlDialogSignal.Dispatch(model.GetIntroDialog(), new ResumeExecutionAfterDialog(launchGameplay), this);
        }

        /// <summary>
        /// Runs when the intro dialog resumes execution; it is the only step after the dialog.
        /// </summary>
        private void launchGameplay(bool hasDialog)
        {
            Singleton<MusicManager>.Instance.LaunchSound(SoundsEnum.G2_LancementGameplay_Part2);
        }
    }
}

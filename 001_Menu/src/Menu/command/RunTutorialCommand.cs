/*
 * Finds the chosen game's tutorial chapter in the configuration, records it in the model and loads
 * its scene.
 */
using Common.analytics;
using Menu.constant;
using Menu.model;
using Menu.model.xml;
using strange.extensions.command.impl;

namespace Menu.command
{
    /// <summary>
    /// Plays the tutorial chapter of the chosen game alone, then back to the menu.
    /// </summary>
    public class RunTutorialCommand : Command
    {
        [Inject]
        public TutorialScreenType type { get; set; }

        [Inject]
        public IMainModel model { get; set; }

        public override void Execute()
        {
            // Every value but G1, Null included, selects the G2 tutorial.
            GameModeType mode = type == TutorialScreenType.G1 ? GameModeType.G1Tuto : GameModeType.G2Tuto;
            HellinkChapter chapter = model.Config.Chapters.Find(i => i.Type == mode);
            // Find returns null when the configuration has no chapter of that mode, and reading Id
            // then throws.
            model.CurrentChapterId = (int)chapter.Id;
            model.FlowType = GameFlowType.Chapter;
            model.TutoSceneId = model.GetSceneId(mode);
            HA.I.HellinkStartChapter(chapter.ToString());
            PreloaderView.LoadChapter(model.TutoSceneId);
        }
    }
}

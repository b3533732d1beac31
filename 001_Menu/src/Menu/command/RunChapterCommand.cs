using Common.analytics;
using Menu.model;
using Menu.model.xml;
using strange.extensions.command.impl;

namespace Menu.command
{
    /// <summary>
    /// Loads the scene of a chapter; fromMenu tells a session started from the menu from a move
    /// to the next chapter.
    /// </summary>
    public class RunChapterCommand : Command
    {
        [Inject]
        public uint chapterId { get; set; }

        [Inject]
        public bool fromMenu { get; set; }

        [Inject]
        public IMainModel model { get; set; }

        public override void Execute()
        {
            HellinkChapter chapter = model.GetChapter((int)chapterId);
            model.CurrentChapterId = (int)chapterId;
            if (fromMenu)
            {
                HA.I.HellinkStartChapter(chapter.ToString());
            }
            PreloaderView.LoadChapter(model.GetSceneId(chapter.Type));
        }
    }
}

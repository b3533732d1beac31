using G1.Hellink.model;
using G1.Hellink.signals.mediation;
using strange.extensions.command.impl;

namespace G1.Hellink.command
{
    /// <summary>
    /// Sets the level up once its views are awake: the graph, the question line and the music.
    /// </summary>
    public class StartCommand : Command
    {
        [Inject]
        public IHellinkModel model { get; set; }

        [Inject]
        public FeedGraphSignal feedGraphSignal { get; set; }

        [Inject]
        public QuestionLineSignal questionLineSignal { get; set; }

        public override void Execute()
        {
            feedGraphSignal.Dispatch(model.GraphTemplate);
            questionLineSignal.Dispatch(model.QuestionLine);
            Singleton<MusicManager>.Instance.LaunchMusic(model.MusicToLaunch(), 1, model.FadeInTime());
        }
    }
}

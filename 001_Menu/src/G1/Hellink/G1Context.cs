/*
 * Registers everything a G1 level needs on top of the dialog player's bindings: one shared level
 * model, the signals that commands and mediators exchange, the commands run by input signals, and
 * a mediator for each G1 view. A click reaches a command as a signal; the command updates the
 * model and dispatches display signals that mediators listen to. The framework calls mapBindings
 * before any view registers or command runs.
 */
using Common.dialog;
using G1.Hellink.command;
using G1.Hellink.model;
using G1.Hellink.signals.controller;
using G1.Hellink.signals.mediation;
using G1.Hellink.view;
using G1.Hellink.view.graph;
using UnityEngine;

namespace G1.Hellink
{
    /// <summary>
    /// The bindings of a G1 level, added to the dialog player's.
    /// </summary>
    public class G1Context : DialogContext
    {
        public G1Context(MonoBehaviour view) : base(view)
        {
        }

        protected override void mapBindings()
        {
            // The dialog player's bindings go first, so the G1 ones are added beside them in the
            // same binders.
            base.mapBindings();
            // One model instance is shared by every command and mediator of the level, so what one
            // writes the others read.
            injectionBinder.Bind<IHellinkModel>().To<HellinkModel>().ToSingleton();

            // Display signals are single instances, so a dispatch from any command reaches every
            // mediator that added a listener to it.
            injectionBinder.Bind<ActivateNodeSignal>().ToSingleton();
            injectionBinder.Bind<ActivatePanelSignal>().ToSingleton();
            injectionBinder.Bind<ComboSignal>().ToSingleton();
            injectionBinder.Bind<DisableKeywordSignal>().ToSingleton();
            injectionBinder.Bind<FeedGraphSignal>().ToSingleton();
            injectionBinder.Bind<FillArticleSignal>().ToSingleton();
            injectionBinder.Bind<PauseComboBarSignal>().ToSingleton();
            injectionBinder.Bind<QuestionLineSignal>().ToSingleton();
            injectionBinder.Bind<ScoreSignal>().ToSingleton();
            injectionBinder.Bind<UpdateKeywordColorFromPanelSignal>().ToSingleton();
            injectionBinder.Bind<UpdateKeywordsFoundSignal>().ToSingleton();
            injectionBinder.Bind<VictorySignal>().ToSingleton();
            injectionBinder.Bind<WinCanvasSignal>().ToSingleton();

            // Each dispatch of one of these signals runs a new instance of its command, with the
            // dispatch arguments injected by type, as KeywordSelectedCommand receives its link.
            commandBinder.Bind<StartSignal>().To<StartCommand>();
            commandBinder.Bind<LaunchIntroDialog>().To<LaunchIntroDialogCommand>();
            commandBinder.Bind<DisplayArticleSignal>().To<DisplayArticleCommand>();
            commandBinder.Bind<KeywordSelectedSignal>().To<KeywordSelectedCommand>();
            commandBinder.Bind<ComplexitySliderValueSignal>().To<ComplexitySliderValueCommand>();
            commandBinder.Bind<ComplexitySelectedSignal>().To<ComplexitySelectedCommand>();
            commandBinder.Bind<KeywordFoundSignal>().To<KeywordFoundCommand>();
            commandBinder.Bind<KeywordFailedSignal>().To<KeywordFailedCommand>();
            commandBinder.Bind<LevelWinSignal>().To<LevelWinCommand>();

            mediationBinder.Bind<ArticleTextView>().To<ArticleTextMediator>();
            mediationBinder.Bind<ArticleTitleView>().To<ArticleTitleMediator>();
            mediationBinder.Bind<ComboAndScoreView>().To<ComboAndScoreMediator>();
            mediationBinder.Bind<ComboBarView>().To<ComboBarMediator>();
            mediationBinder.Bind<ComplexityPanelView>().To<ComplexityPanelMediator>();
            mediationBinder.Bind<FeedbackVictoryView>().To<FeedbackVictoryMediator>();
            mediationBinder.Bind<QuestionLineView>().To<QuestionLineMediator>();
            mediationBinder.Bind<RemainingKeywordsView>().To<RemainingKeywordsMediator>();
            mediationBinder.Bind<WinCanvasView>().To<WinCanvasMediator>();
            mediationBinder.Bind<GraphCanvasView>().To<GraphCanvasMediator>();
            mediationBinder.Bind<NodeView>().To<NodeMediator>();
        }
    }
}

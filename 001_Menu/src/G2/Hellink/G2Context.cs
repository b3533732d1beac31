/*
 * Registers a G2 level on top of the dialog player's bindings: one shared level model, the signals
 * that commands dispatch to the views, four commands run by input signals, and a mediator for each
 * G2 view. StartSignal runs StartCommand, which sets the views up and opens the first source
 * through ViewClickSignal, the same path a click on a source icon takes. Element clicks likewise
 * go through a command before any view changes.
 */
using Common.dialog;
using Common.signals;
using G2.Hellink.command;
using G2.Hellink.model;
using G2.Hellink.signals.controller;
using G2.Hellink.signals.mediation;
using G2.Hellink.view;
using G2.Hellink.view.go;
using G2.Hellink.view.mediators;
using UnityEngine;

namespace G2.Hellink
{
    /// <summary>
    /// The G2 bindings, added to the dialog player's: the level model, the signals, the commands
    /// that run the clicks and every G2 view with its mediator.
    /// </summary>
    public class G2Context : DialogContext
    {
        public G2Context(MonoBehaviour view) : base(view)
        {
        }

        protected override void mapBindings()
        {
            // The dialog player's bindings are mapped first, so the G2 ones are added beside them.
            base.mapBindings();

            // One model instance backs every command and mediator of the level.
            injectionBinder.Bind<IG2Model>().To<HellinkG2Model>().ToSingleton();
            // Single instances, so a dispatch reaches every mediator listening; the two
            // inconsistency signals are separate types and therefore separate instances.
            injectionBinder.Bind<KeywordColorSignal>().ToSingleton();
            injectionBinder.Bind<SelectedBinderSignal>().ToSingleton();
            injectionBinder.Bind<HideElementSignal>().ToSingleton();
            injectionBinder.Bind<ShowRulesSignal>().ToSingleton();
            injectionBinder.Bind<AssertionLineSignal>().ToSingleton();
            injectionBinder.Bind<UpdateAdversarySignal>().ToSingleton();
            injectionBinder.Bind<UpdateFoundBindersSignal>().ToSingleton();
            injectionBinder.Bind<FailureRulesSignal>().ToSingleton();
            injectionBinder.Bind<WinCanvasG2Signal>().ToSingleton();
            injectionBinder.Bind<UpdateSourceSignal>().ToSingleton();
            injectionBinder.Bind<FeedRulesSignal>().ToSingleton();
            injectionBinder.Bind<FeedSourcesSignal>().ToSingleton();
            injectionBinder.Bind<DisplaySubRuleSignal>().ToSingleton();
            injectionBinder.Bind<SubruleClickedErrorSignal>().ToSingleton();
            injectionBinder.Bind<SourceDefeatedSignal>().ToSingleton();
            injectionBinder.Bind<InconsistencyFoundSignal>().ToSingleton();
            injectionBinder.Bind<InconsistencyFoundSignalMinor>().ToSingleton();
            injectionBinder.Bind<ExplosionG2Signal>().ToSingleton();
            injectionBinder.Bind<AchievementSignal>().ToSingleton();

            // A signal bound to a command can still be injected, as StartCommand injects
            // ViewClickSignal; each dispatch runs a fresh command with the arguments injected by
            // type.
            commandBinder.Bind<StartSignal>().To<StartCommand>();
            commandBinder.Bind<ArticleLinkClickedSignal>().To<ArticleLinkClickedCommand>();
            commandBinder.Bind<ViewClickSignal>().To<ViewClickCommand>();
            commandBinder.Bind<SelectableElementClickSignal>().To<SelectableElementClickCommand>();

            // A view gets its mediator when it registers with the context, so each G2 view type
            // needs its line here.
            mediationBinder.Bind<AchievementView>().To<AchievementMediator>();
            mediationBinder.Bind<AdversaryView>().To<AdversaryMediator>();
            mediationBinder.Bind<ArticleContentView>().To<ArticleContentMediator>();
            mediationBinder.Bind<AssertionLineView>().To<AssertionLineMediator>();
            mediationBinder.Bind<FeedbackErrorView>().To<FeedbackErrorMediator>();
            mediationBinder.Bind<HintButtonView>().To<HintButtonMediator>();
            mediationBinder.Bind<QueryView>().To<QueryMediator>();
            mediationBinder.Bind<RemainingBinderView>().To<RemainingBinderMediator>();
            mediationBinder.Bind<RuleIconView>().To<RuleIconMediator>();
            mediationBinder.Bind<SelectedElementView>().To<SelectedElementMediator>();
            mediationBinder.Bind<SourceIconCanvasView>().To<SourceIconCanvasMediator>();
            mediationBinder.Bind<SubRuleView>().To<SubRuleMediator>();
            mediationBinder.Bind<WinCanvasG2View>().To<WinCanvasG2Mediator>();
        }
    }
}

/*
 * Registers the menu's model, signals, commands and mediators, then initializes the main model
 * when the context launches. Menu buttons dispatch signals that run commands; the commands write
 * the main model and dispatch ScreenSignal, which the screen mediators follow.
 */
using Menu.command;
using Menu.model;
using Menu.signals;
using Menu.signals.control;
using Menu.signals.crosscontext;
using Menu.signals.mediate;
using Menu.view;
using Menu.view.go;
using Menu.view.mediator;
using strange.extensions.context.impl;
using UnityEngine;

namespace Menu
{
	/// <summary>
	/// The menu's bindings. The main model and the win signal are bound across contexts, so the
	/// chapters' contexts, created later, reach them.
	/// </summary>
	public class MenuContext : MVCSContext
	{
		public MenuContext(MonoBehaviour view) : base(view)
		{
		}

		protected override void mapBindings()
		{
			// CrossContext makes this one instance visible to the chapter contexts too, so the
			// chapters and the menu share one main model.
			injectionBinder.Bind<IMainModel>().To<HellinkMainModel>().ToSingleton().CrossContext();
			// The same instance is also bound to WinGameCommand below, so a chapter that
			// dispatches it runs that command in this context.
			injectionBinder.Bind<WinGameSignal>().ToSingleton().CrossContext();
			// These stay local to the menu context.
			injectionBinder.Bind<ConfigSignal>().ToSingleton();
			injectionBinder.Bind<ScreenSignal>().ToSingleton();
			injectionBinder.Bind<ShowValidBoxSignal>().ToSingleton();
			injectionBinder.Bind<ValidDiscardSaveSignal>().ToSingleton();

			// Each dispatch of these signals runs a new command instance with the dispatch
			// arguments injected by type.
			commandBinder.Bind<WinGameSignal>().To<WinGameCommand>();
			commandBinder.Bind<ContinueGameSignal>().To<ContinueGameCommand>();
			commandBinder.Bind<RunChapterSignal>().To<RunChapterCommand>();
			commandBinder.Bind<RunTutorialSignal>().To<RunTutorialCommand>();
			commandBinder.Bind<OpenScreenSignal>().To<OpenScreenCommand>();
			commandBinder.Bind<HideCurrentScreenSignal>().To<HideCurrentScreenCommand>();
			commandBinder.Bind<HideGameSignal>().To<HideGameCommand>();
			commandBinder.Bind<ShowGameSignal>().To<ShowGameCommand>();
			commandBinder.Bind<BackToLandingSignal>().To<BackToLandingCommand>();
			commandBinder.Bind<ChangeConfigSignal>().To<ChangeConfigCommand>();
			commandBinder.Bind<MuteConfigSignal>().To<MuteConfigCommand>();
			commandBinder.Bind<ChangeResolutionSignal>().To<ChangeResolutionCommand>();
			commandBinder.Bind<ResetConfigSignal>().To<ResetConfigCommand>();

			mediationBinder.Bind<BackToLandingButton>().To<BackToLandingMediator>();
			mediationBinder.Bind<ChangeScreenButton>().To<ChangeScreenMediator>();
			mediationBinder.Bind<ConfigMuteButton>().To<ConfigMuteMediator>();
			mediationBinder.Bind<ConfigSliderView>().To<ConfigSliderMediator>();
			mediationBinder.Bind<ContinueGameButton>().To<ContinueGameMediator>();
			mediationBinder.Bind<HideScreenButton>().To<HideScreenMediator>();
			mediationBinder.Bind<KeyboardEventView>().To<KeyboardEventMediator>();
			mediationBinder.Bind<MenuScreenView>().To<MenuScreenMediator>();
			mediationBinder.Bind<NewGameButton>().To<NewGameMediator>();
			mediationBinder.Bind<QuitGameButton>().To<QuitGameMediator>();
			mediationBinder.Bind<ResetConfigButton>().To<ResetConfigMediator>();
			mediationBinder.Bind<ResolutionComboView>().To<ResolutionComboMediator>();
			mediationBinder.Bind<RunChapterButton>().To<RunChapterMediator>();
			mediationBinder.Bind<RunTutorialButton>().To<RunTutorialMediator>();
			mediationBinder.Bind<ShowGameButton>().To<ShowGameMediator>();
			mediationBinder.Bind<TutorialScreenView>().To<TutorialScreenMediator>();
			mediationBinder.Bind<ValidBoxView>().To<ValidBoxMediator>();
		}

		public override void Launch()
		{
			// The framework calls Launch after mapBindings, so the model fetched here is the bound
			// singleton.
			injectionBinder.GetInstance<IMainModel>().Initialize();
		}
	}
}

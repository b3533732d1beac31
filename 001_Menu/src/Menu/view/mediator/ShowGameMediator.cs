/*
 * Forwards each ShowGameButton click as ShowGameSignal. The listener is added on register and
 * removed on remove.
 */
using Menu.signals;
using Menu.signals.control;
using Menu.view.go;
using strange.extensions.mediation.impl;

namespace Menu.view.mediator
{
    public class ShowGameMediator : Mediator
    {
        [Inject]
        public ShowGameButton view { get; set; }

        [Inject]
        public ShowGameSignal showGameSignal { get; set; }


        #region implemented abstract members of Mediator

        public override void OnRegister()
        {

            view.Click.AddListener(_showGame);
        }

        public override void OnRemove()
        {
            view.Click.RemoveListener(_showGame);
        }

        #endregion

        public void _showGame()
        {
            showGameSignal.Dispatch();
        }
    }
}

using G2.Hellink.signals.controller;
using strange.extensions.context.impl;

namespace G2.Hellink
{
    /// <summary>
    /// Starts the G2 context. The level starts at Start, once the scene's views have registered
    /// with it.
    /// </summary>
    public class G2ContextView : ContextView
    {
        void Awake()
        {
            context = new G2Context(this);
        }

        void Start()
        {
            ((G2Context)context).injectionBinder.GetInstance<StartSignal>().Dispatch();
        }
    }
}

using G1.Hellink.signals.controller;
using strange.extensions.context.impl;

namespace G1.Hellink
{
    /// <summary>
    /// Starts a G1 level's context. It sits on the level's camera, above every G1 view.
    /// </summary>
    public class G1ContextView : ContextView
    {
        void Awake()
        {
            context = new G1Context(this);
        }

        /// <summary>
        /// The level starts once the scene's views are awake, so their mediators hear it.
        /// </summary>
        void Start()
        {
            ((MVCSContext)context).injectionBinder.GetInstance<StartSignal>().Dispatch();
        }
    }
}

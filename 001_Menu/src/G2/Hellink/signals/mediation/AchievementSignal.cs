using G2.Hellink.model;
using strange.extensions.signal.impl;

namespace G2.Hellink.signals.mediation
{
    /// <summary>
    /// Sends the achievements of the finished level.
    /// </summary>
    public class AchievementSignal : Signal<AchievementModel>
    {
    }
}

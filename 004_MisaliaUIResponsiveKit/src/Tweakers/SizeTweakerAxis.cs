/*
 * Chooses which sizeDelta axis RatioToSizeTweaker derives from the screen ratio.
 */
namespace Misalia.UIResponsiveKit.Tweakers
{
    public enum SizeTweakerAxis
    {
        Horizontal,
        Vertical
    }
}

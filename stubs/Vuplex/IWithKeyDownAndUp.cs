// Stands in for Vuplex's Vuplex.WebView.IWithKeyDownAndUp: web views that take key down and key up apart.
namespace Vuplex.WebView
{
    public interface IWithKeyDownAndUp
    {
        void KeyDown(string key, KeyModifier modifiers);
        void KeyUp(string key, KeyModifier modifiers);
    }
}

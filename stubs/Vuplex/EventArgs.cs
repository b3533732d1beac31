// Stands in for Vuplex's Vuplex.WebView event arguments: EventArgs<T>, ProgressChangedEventArgs,
// UrlChangedEventArgs, and the enums the game reads (ProgressChangeType, DragMode,
// ChromiumLogLevel, KeyModifier).
using System;

namespace Vuplex.WebView
{
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value) { Value = value; }
        public T Value { get; }
    }

    public class ProgressChangedEventArgs : EventArgs
    {
        public ProgressChangedEventArgs(ProgressChangeType type, float progress) { Type = type; Progress = progress; }
        public ProgressChangeType Type { get; }
        public float Progress { get; }
    }

    public class UrlChangedEventArgs : EventArgs
    {
        public UrlChangedEventArgs(string url) { Url = url; }
        public string Url { get; }
    }

    public enum ProgressChangeType { Failed, Finished, Started, Updated }

    public enum DragMode { DragToScroll, DragWithinPage, Disabled }

    public enum ChromiumLogLevel { Verbose, Info, Warning, Error, Disabled }

    [Flags]
    public enum KeyModifier { None = 0, Shift = 1, Control = 2, Alt = 4, Meta = 8 }
}

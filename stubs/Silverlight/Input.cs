// Stand-in for Silverlight: the System.Windows.Input types that the game calls.
namespace System.Windows.Input
{
    public enum Key
    {
        Unknown, Left, Up, Right, Down, Space, Enter,
    }

    public class MouseEventArgs : RoutedEventArgs
    {
        private readonly Point position;

        internal MouseEventArgs(Point position) { this.position = position; }

        /// <summary>The pages fill the plug-in from its top left corner, so every element shares its coordinates.</summary>
        public Point GetPosition(UIElement relativeTo) { return position; }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        internal MouseButtonEventArgs(Point position) : base(position) { }

        public bool Handled { get; set; }
    }

    public class KeyEventArgs : RoutedEventArgs
    {
        internal KeyEventArgs(Key key) { Key = key; }

        public Key Key { get; }
        public bool Handled { get; set; }
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
    public delegate void KeyEventHandler(object sender, KeyEventArgs e);
}

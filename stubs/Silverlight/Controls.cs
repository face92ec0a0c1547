// Stand-in for Silverlight: the System.Windows.Controls types that the game calls, plainly, drawing nothing.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
    }

    public class UserControl : Control
    {
        private UIElement content;

        public UIElement Content
        {
            get { return content; }
            set
            {
                object old = content;
                content = value;
                ReplaceChild(old, value);
            }
        }

        internal override IEnumerable<FrameworkElement> LogicalChildren()
        {
            if (content is FrameworkElement e) yield return e;
        }
    }

    public class ContentControl : Control
    {
        private object content;

        public object Content
        {
            get { return content; }
            set
            {
                object old = content;
                content = value;
                ReplaceChild(old, value);
            }
        }

        internal override IEnumerable<FrameworkElement> LogicalChildren()
        {
            if (content is FrameworkElement e) yield return e;
        }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void OnClick() { Click?.Invoke(this, new RoutedEventArgs()); }
    }

    public class UIElementCollection : IEnumerable<UIElement>
    {
        private readonly List<UIElement> items = new List<UIElement>();
        private readonly Panel owner;

        internal UIElementCollection(Panel owner) { this.owner = owner; }

        public int Count { get { return items.Count; } }

        public void Add(UIElement element)
        {
            // A child is not checked for an existing parent: it gets this panel as Parent while
            // still listed in its old panel, whereas Silverlight throws when an element that is
            // already a child is added.
            items.Add(element);
            owner.ReplaceChild(null, element);
        }

        public bool Remove(UIElement element)
        {
            if (!items.Remove(element)) return false;
            owner.ReplaceChild(element, null);
            return true;
        }

        public IEnumerator<UIElement> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Panel : FrameworkElement
    {
        public Panel() { Children = new UIElementCollection(this); }

        public UIElementCollection Children { get; }
        public Brush Background { get; set; }

        internal override IEnumerable<FrameworkElement> LogicalChildren()
        {
            foreach (UIElement e in Children)
            {
                if (e is FrameworkElement f) yield return f;
            }
        }
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = DependencyProperty.RegisterAttached("Left", typeof(double), typeof(Canvas), 0.0);
        public static readonly DependencyProperty TopProperty = DependencyProperty.RegisterAttached("Top", typeof(double), typeof(Canvas), 0.0);
        public static readonly DependencyProperty ZIndexProperty = DependencyProperty.RegisterAttached("ZIndex", typeof(int), typeof(Canvas), 0);
    }

    public class Grid : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
        public double FontSize { get; set; } = 11;
    }

    public class TextBox : Control
    {
        public string Text { get; set; } = "";
    }

    public class Image : FrameworkElement
    {
    }

    public class DataGrid : Control
    {
        public IEnumerable ItemsSource { get; set; }
    }

    /// <summary>Takes its media but plays no sound.</summary>
    public class MediaElement : FrameworkElement
    {
        private Stream source;

        public double Volume { get; set; } = 0.5;

        public event RoutedEventHandler MediaEnded;
        public event EventHandler<ExceptionRoutedEventArgs> MediaFailed;

        public void SetSource(Stream stream)
        {
            source = stream ?? throw new ArgumentNullException(nameof(stream));
        }

        /// <summary>
        /// Nothing is heard: the clip is read through at once and ends. A clip with nothing left
        /// to read fails, and the failure is reported on standard error.
        /// </summary>
        public void Play()
        {
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                // Any stream with at least one byte counts as a clip that plays to its end,
                // whereas Silverlight decodes the media and raises MediaFailed for content it
                // cannot play.
                if (source.Read(new byte[1], 0, 1) > 0)
                {
                    source.CopyTo(Stream.Null);
                    MediaEnded?.Invoke(this, new RoutedEventArgs());
                }
                else
                {
                    Console.Error.WriteLine("MediaElement: the clip has nothing left to read");
                    MediaFailed?.Invoke(this, new ExceptionRoutedEventArgs());
                }
            });
        }
    }
}

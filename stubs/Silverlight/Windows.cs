// Stand-in for Silverlight: the System.Windows types that the game calls, plainly, drawing nothing.
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public enum Visibility { Visible, Collapsed }

    public struct Duration
    {
        public Duration(TimeSpan timeSpan) { TimeSpan = timeSpan; }
        public TimeSpan TimeSpan { get; }
    }

    public class DependencyProperty
    {
        internal Type PropertyType;
        internal object DefaultValue;

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, object defaultValue)
        {
            return new DependencyProperty { PropertyType = propertyType, DefaultValue = defaultValue };
        }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        /// <summary>The element whose XAML created this object; its name scope resolves names such as Storyboard.TargetName.</summary>
        internal FrameworkElement Scope;

        public void SetValue(DependencyProperty dp, object value) { values[dp] = value; }

        public object GetValue(DependencyProperty dp)
        {
            return values.TryGetValue(dp, out object value) ? value : dp.DefaultValue;
        }

        internal bool IsSet(DependencyProperty dp) { return values.ContainsKey(dp); }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public class ExceptionRoutedEventArgs : RoutedEventArgs
    {
    }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }
        public double Opacity { get; set; } = 1.0;
        public Transform RenderTransform { get; set; }
        public Point RenderTransformOrigin { get; set; }

        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseEventHandler MouseMove;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;

        internal void OnMouseLeftButtonDown(MouseButtonEventArgs e) { MouseLeftButtonDown?.Invoke(this, e); }
    }

    public class FrameworkElement : UIElement
    {
        /// <summary>Names registered by the XAML this element loaded as its component.</summary>
        internal Dictionary<string, object> NameScope;

        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public string Name { get; set; } = "";
        public DependencyObject Parent { get; internal set; }
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

        /// <summary>True while the element is in the tree under Application.RootVisual.</summary>
        internal bool IsLoaded;

        public event RoutedEventHandler Loaded;

        public object FindName(string name)
        {
            for (FrameworkElement e = this; e != null; e = e.Parent as FrameworkElement)
            {
                if (e.NameScope != null)
                {
                    return e.NameScope.TryGetValue(name, out object found) ? found : null;
                }
            }
            return null;
        }

        /// <summary>The elements this one holds in the tree.</summary>
        internal virtual IEnumerable<FrameworkElement> LogicalChildren() { yield break; }

        /// <summary>Takes the old child out of the tree and puts the new one in, raising its Loaded when this element is loaded.</summary>
        internal void ReplaceChild(object oldChild, object newChild)
        {
            if (oldChild is FrameworkElement old)
            {
                old.Parent = null;
                old.LeaveTree();
            }
            if (newChild is FrameworkElement child)
            {
                child.Parent = this;
                if (IsLoaded) child.EnterTree();
            }
        }

        internal void EnterTree()
        {
            IsLoaded = true;
            Loaded?.Invoke(this, new RoutedEventArgs());
            foreach (FrameworkElement child in new List<FrameworkElement>(LogicalChildren())) child.EnterTree();
        }

        private void LeaveTree()
        {
            IsLoaded = false;
            foreach (FrameworkElement child in LogicalChildren()) child.LeaveTree();
        }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class Settings
    {
        public int MaxFrameRate { get; set; } = 60;
    }

    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();

        /// <summary>The address of the application's package, which relative web addresses resolve against.</summary>
        public Uri Source { get; internal set; }
    }

    public class Application
    {
        private UIElement rootVisual;

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public SilverlightHost Host { get; } = new SilverlightHost();
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

        public UIElement RootVisual
        {
            get { return rootVisual; }
            set
            {
                rootVisual = value;
                (value as FrameworkElement)?.EnterTree();
            }
        }

        public event StartupEventHandler Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>Builds the component from the XAML that the markup compile embedded under the component's address.</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, 2, StringSplitOptions.None);
            Assembly assembly = Assembly.Load(parts[0]);
            using (IO.Stream stream = assembly.GetManifestResourceStream(parts[1]))
            {
                if (stream == null) throw new ArgumentException("No XAML resource " + resourceLocator, nameof(resourceLocator));
                Markup.XamlLoader.Load(component, stream);
            }
        }

        internal void OnStartup() { Startup?.Invoke(this, new StartupEventArgs()); }
        internal void OnExit() { Exit?.Invoke(this, EventArgs.Empty); }

        /// <summary>Hands the exception to UnhandledException and tells whether the application handled it.</summary>
        internal bool OnUnhandledException(Exception ex)
        {
            var e = new ApplicationUnhandledExceptionEventArgs(ex, false);
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public static class MessageBox
    {
        /// <summary>The message box shows on standard output.</summary>
        public static void Show(string messageBoxText)
        {
            Console.Out.WriteLine(messageBoxText);
        }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly Collections.Concurrent.ConcurrentQueue<Action> queue = new Collections.Concurrent.ConcurrentQueue<Action>();

        public void BeginInvoke(Action a) { queue.Enqueue(a); }

        /// <summary>Takes the next queued call, for the host to run on its thread.</summary>
        internal bool TryDequeue(out Action a) { return queue.TryDequeue(out a); }
    }
}

namespace System.Windows.Browser
{
    public class HtmlWindow
    {
        /// <summary>The script goes to the page, which here is standard error.</summary>
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }

    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }
}

namespace System.Windows.Ink
{
    /// <summary>Present so that the namespace exists; the game calls nothing here.</summary>
    public class Stroke
    {
    }
}

namespace System.Windows.Documents
{
    /// <summary>Present so that the namespace exists; the game calls nothing here.</summary>
    public class Run
    {
    }
}

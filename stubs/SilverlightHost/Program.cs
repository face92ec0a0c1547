// Stand-in for the Silverlight plug-in: creates the game's App, raises Startup, ticks the frames,
// passes on commands read from standard input and prints the page, drawing nothing.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SilverlightHost
{
    internal static class Program
    {
        private const string DefaultSource = "http://127.0.0.1:5180/YukkuriAttack02.html";

        /// <summary>Options: --source URL, the address of the page that holds the game.</summary>
        private static int Main(string[] args)
        {
            int at = Array.IndexOf(args, "--source");
            var source = new Uri(at >= 0 && at + 1 < args.Length ? args[at + 1] : DefaultSource);
            // The package's own folder is its root, so relative content paths resolve as inside the XAP.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);

            var commands = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) commands.Add(line);
                commands.CompleteAdding();
            }) { IsBackground = true }.Start();

            return new Plugin().Run(source, commands);
        }
    }

    /// <summary>Hands posted work, such as WebClient's completion events, back to the frame thread.</summary>
    internal sealed class DispatcherContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state)
        {
            Deployment.Current.Dispatcher.BeginInvoke(() => d(state));
        }
    }

    internal sealed class Plugin
    {
        private Application app;

        public int Run(Uri source, BlockingCollection<string> commands)
        {
            SynchronizationContext.SetSynchronizationContext(new DispatcherContext());
            app = new YukkuriAttack02.App();
            app.Host.Source = source;
            if (!Guard(app.OnStartup)) return 1;

            int frames = 0;
            var clock = Stopwatch.StartNew();
            for (long frame = 1; ; frame++)
            {
                // Commands are taken between frames; wait N lets N frames pass first.
                while (frames == 0 && commands.TryTake(out string line))
                {
                    if (!Guard(() => frames = Execute(line.Split(' ', 3)))) return 1;
                }
                if (frames == 0 && commands.IsCompleted) break;

                if (!Guard(CompositionTarget.OnRendering)) return 1;
                while (Deployment.Current.Dispatcher.TryDequeue(out Action call))
                {
                    if (!Guard(call)) return 1;
                }
                if (frames > 0) frames--;

                TimeSpan due = TimeSpan.FromSeconds((double)frame / app.Host.Settings.MaxFrameRate) - clock.Elapsed;
                if (due > TimeSpan.Zero) Thread.Sleep(due);
            }
            return Guard(app.OnExit) ? 0 : 1;
        }

        /// <summary>Runs the call; what it throws goes to Application.UnhandledException, and left unhandled ends the host.</summary>
        private bool Guard(Action call)
        {
            try
            {
                call();
                return true;
            }
            catch (Exception ex) when (app.OnUnhandledException(ex))
            {
                return true;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                return false;
            }
        }

        /// <summary>Runs one command and returns how many frames to let pass before the next.</summary>
        private int Execute(string[] words)
        {
            switch (words[0])
            {
                case "click":
                    Find<Button>(words[1], b => b.IsEnabled)?.OnClick();
                    return 0;
                case "type":
                    Find<TextBox>(words[1], t => true)?.Text = words.Length > 2 ? words[2] : "";
                    return 0;
                case "mouse":
                    var args = new MouseButtonEventArgs(new Point(double.Parse(words[1], CultureInfo.InvariantCulture), double.Parse(words[2].Split(' ')[0], CultureInfo.InvariantCulture)));
                    UIElement page = app.RootVisual;
                    while ((page as UserControl)?.Content is UserControl inner) page = inner;
                    // MouseLeftButtonDown goes to the innermost page, then to each parent up to
                    // the root, and stops once a handler sets Handled. Silverlight instead starts
                    // at the topmost element under the point, so here x and y reach handlers only
                    // as the event's position.
                    for (UIElement e = page; e != null && !args.Handled; e = (e as FrameworkElement)?.Parent as UIElement)
                    {
                        e.OnMouseLeftButtonDown(args);
                    }
                    return 0;
                case "wait":
                    return int.Parse(words[1], CultureInfo.InvariantCulture);
                case "show":
                    Show((FrameworkElement)app.RootVisual, 0);
                    Console.Out.WriteLine();
                    return 0;
                default:
                    Console.Error.WriteLine("unknown command: " + string.Join(" ", words));
                    return 0;
            }
        }

        private T Find<T>(string name, Func<T, bool> usable) where T : FrameworkElement
        {
            T found = Descendants((FrameworkElement)app.RootVisual).OfType<T>().FirstOrDefault(e => e.Name == name && usable(e) && Shows(e));
            if (found == null) Console.Error.WriteLine("no " + typeof(T).Name + " named " + name);
            return found;
        }

        /// <summary>Whether the element and every element above it are visible.</summary>
        private static bool Shows(FrameworkElement element)
        {
            for (FrameworkElement e = element; e != null; e = e.Parent as FrameworkElement)
            {
                if (e.Visibility != Visibility.Visible) return false;
            }
            return true;
        }

        private static IEnumerable<FrameworkElement> Descendants(FrameworkElement element)
        {
            yield return element;
            foreach (FrameworkElement child in element.LogicalChildren())
            {
                foreach (FrameworkElement e in Descendants(child)) yield return e;
            }
        }

        /// <summary>Prints the element and the tree below it, one element a line.</summary>
        private static void Show(FrameworkElement element, int depth)
        {
            string indent = new string(' ', 2 * depth);
            var line = new List<string> { indent + element.GetType().Name };
            if (element.Name != "") line.Add("#" + element.Name);
            line.Add(element.Visibility.ToString());
            if (element.IsSet(Canvas.LeftProperty)) line.Add("left=" + Number((double)element.GetValue(Canvas.LeftProperty)));
            if (element.IsSet(Canvas.TopProperty)) line.Add("top=" + Number((double)element.GetValue(Canvas.TopProperty)));
            switch (element)
            {
                case TextBlock t: line.Add("text=\"" + t.Text + "\""); break;
                case TextBox t: line.Add("text=\"" + t.Text + "\""); break;
                case ContentControl { Content: string content }: line.Add("content=\"" + content + "\""); break;
            }
            Console.Out.WriteLine(string.Join(" ", line));
            if (element is DataGrid grid && grid.ItemsSource != null)
            {
                foreach (object item in grid.ItemsSource)
                {
                    IEnumerable<string> values = item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                        .Select(p => p.Name + "=" + p.GetValue(item));
                    Console.Out.WriteLine(indent + "  " + string.Join(" ", values));
                }
            }
            foreach (FrameworkElement child in element.LogicalChildren()) Show(child, depth + 1);
        }

        private static string Number(double value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }
}

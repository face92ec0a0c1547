// Stand-in for Silverlight: the System.Windows.Media types that the game calls, plainly, drawing nothing.
using System.Collections.Generic;
using System.Reflection;

namespace System.Windows.Media
{
    public static class CompositionTarget
    {
        /// <summary>Raised by the host once a frame.</summary>
        public static event EventHandler Rendering;

        internal static void OnRendering() { Rendering?.Invoke(null, EventArgs.Empty); }
    }

    public class Brush : DependencyObject
    {
        /// <summary>A brush of one named colour, as XAML gives it.</summary>
        public Brush(string color) { Color = color; }

        public string Color { get; }
    }

    public class Transform : DependencyObject
    {
    }

    public class ScaleTransform : Transform
    {
        public double ScaleX { get; set; } = 1.0;
        public double ScaleY { get; set; } = 1.0;
        public double CenterX { get; set; }
    }
}

namespace System.Windows.Media.Animation
{
    public class Timeline : DependencyObject
    {
        public Duration Duration { get; set; }
    }

    public class DoubleAnimation : Timeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
    }

    public class Storyboard : Timeline
    {
        public static readonly DependencyProperty TargetNameProperty = DependencyProperty.RegisterAttached("TargetName", typeof(string), typeof(Storyboard), null);
        public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.RegisterAttached("TargetProperty", typeof(string), typeof(Storyboard), null);

        public List<Timeline> Children { get; } = new List<Timeline>();

        /// <summary>Nothing is drawn, so each animated property goes straight to its end value.</summary>
        public void Begin()
        {
            foreach (DoubleAnimation animation in Children)
            {
                if (animation.To == null) continue;
                object target = Scope.FindName((string)animation.GetValue(TargetNameProperty));
                PropertyInfo property = target.GetType().GetProperty((string)animation.GetValue(TargetPropertyProperty));
                property.SetValue(target, animation.To.Value);
            }
        }
    }
}

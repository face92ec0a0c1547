// Stand-in for Silverlight: builds a component from its XAML, as Application.LoadComponent does.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    internal sealed class XamlLoader
    {
        private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string ClrNamespacePrefix = "clr-namespace:";

        /// <summary>The types that the default XAML namespace names, by their short name.</summary>
        private static readonly Dictionary<string, Type> PresentationTypes = typeof(XamlLoader).Assembly.GetExportedTypes()
            .Where(t => t.Namespace.StartsWith("System.Windows", StringComparison.Ordinal))
            .ToDictionary(t => t.Name);

        private readonly object component;
        private readonly Dictionary<string, object> names = new Dictionary<string, object>();

        private XamlLoader(object component) { this.component = component; }

        /// <summary>The root element's attributes and children go onto the component itself.</summary>
        internal static void Load(object component, Stream xaml)
        {
            var loader = new XamlLoader(component);
            if (component is FrameworkElement element) element.NameScope = loader.names;
            loader.Fill(component, XElement.Load(xaml));
        }

        private void Fill(object target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration) continue;
                string name = attribute.Name.LocalName;
                if (attribute.Name.NamespaceName == XamlNamespace)
                {
                    if (name == "Name") Register(target, attribute.Value);
                    continue;
                }
                int dot = name.IndexOf('.');
                if (dot > 0)
                {
                    // Owner.Property sets an attached property.
                    Type owner = ResolveType(element.GetDefaultNamespace().NamespaceName, name.Substring(0, dot));
                    var dp = (DependencyProperty)owner.GetField(name.Substring(dot + 1) + "Property").GetValue(null);
                    ((DependencyObject)target).SetValue(dp, Convert(attribute.Value, dp.PropertyType));
                }
                else if (target.GetType().GetEvent(name) is EventInfo ev)
                {
                    MethodInfo handler = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, component, handler));
                }
                else
                {
                    PropertyInfo property = target.GetType().GetProperty(name)
                        ?? throw new InvalidOperationException(target.GetType().Name + " has no property " + name);
                    property.SetValue(target, Convert(attribute.Value, property.PropertyType));
                }
            }

            // Only child elements are read, so text content such as <Button>OK</Button> is
            // dropped, whereas Silverlight sets it as the content.
            foreach (XElement child in element.Elements())
            {
                int dot = child.Name.LocalName.IndexOf('.');
                if (dot > 0)
                {
                    // A property element, such as UserControl.Resources, fills that property.
                    var resources = (ResourceDictionary)target.GetType().GetProperty(child.Name.LocalName.Substring(dot + 1)).GetValue(target);
                    foreach (XElement item in child.Elements())
                    {
                        resources.Add((string)item.Attribute(XName.Get("Name", XamlNamespace)) ?? (string)item.Attribute(XName.Get("Key", XamlNamespace)), Create(item));
                    }
                }
                else
                {
                    AddChild(target, Create(child));
                }
            }
        }

        private object Create(XElement element)
        {
            object created = Activator.CreateInstance(ResolveType(element.Name.NamespaceName, element.Name.LocalName));
            if (created is DependencyObject d) d.Scope = component as FrameworkElement;
            Fill(created, element);
            return created;
        }

        private void Register(object target, string name)
        {
            // A repeated x:Name silently replaces the earlier entry, whereas Silverlight rejects
            // duplicate names in one scope with a parse error.
            names[name] = target;
            if (target is FrameworkElement element) element.Name = name;
        }

        private static void AddChild(object parent, object child)
        {
            switch (parent)
            {
                case Panel panel: panel.Children.Add((UIElement)child); break;
                case UserControl user: user.Content = (UIElement)child; break;
                case ContentControl content: content.Content = child; break;
                case Storyboard storyboard: storyboard.Children.Add((Timeline)child); break;
                default: throw new InvalidOperationException(parent.GetType().Name + " takes no child elements");
            }
        }

        private Type ResolveType(string xmlNamespace, string name)
        {
            if (!xmlNamespace.StartsWith(ClrNamespacePrefix, StringComparison.Ordinal))
            {
                return PresentationTypes.TryGetValue(name, out Type type) ? type : throw new InvalidOperationException("Unknown element " + name);
            }
            // clr-namespace:NS;assembly=A names NS.Name, in the component's assembly or in this stand-in.
            string fullName = xmlNamespace.Substring(ClrNamespacePrefix.Length).Split(';')[0] + "." + name;
            return component.GetType().Assembly.GetType(fullName) ?? typeof(XamlLoader).Assembly.GetType(fullName)
                ?? throw new InvalidOperationException("Unknown element " + fullName);
        }

        /// <summary>Converts attribute text to the property's type.</summary>
        private static object Convert(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string) || type == typeof(object)) return text;
            if (type == typeof(double)) return text == "Auto" ? double.NaN : double.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(int)) return int.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(bool)) return bool.Parse(text);
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(Point))
            {
                string[] xy = text.Split(',');
                return new Point(double.Parse(xy[0], CultureInfo.InvariantCulture), double.Parse(xy[1], CultureInfo.InvariantCulture));
            }
            // Only a time span parses here, whereas Silverlight also accepts Automatic and
            // Forever, which make TimeSpan.Parse throw.
            if (type == typeof(Duration)) return new Duration(TimeSpan.Parse(text, CultureInfo.InvariantCulture));
            return Activator.CreateInstance(type, text);
        }
    }
}

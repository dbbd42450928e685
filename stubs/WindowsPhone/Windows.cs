// Stand-in for the Silverlight runtime of Windows Phone 7 (System.Windows), which no registry serves and
// which can't run here: no rendering, only what the app's code relies on, done for real.
namespace System.Windows
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Input;
    using System.Xml.Linq;

    /// <summary>
    /// The application object. LoadComponent builds a view from the XAML in an assembly's resources.
    /// </summary>
    public class Application
    {
        internal static readonly XNamespace XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";

        private static readonly Dictionary<string, Type> ElementTypes = typeof(Application).Assembly.GetExportedTypes()
            .Where(type => !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            .ToDictionary(type => type.Name);

        public Application()
        {
            Current = this;
        }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static Application Current { get; private set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public UIElement RootVisual { get; set; }

        /// <summary>
        /// Reads the XAML that the URI (/Assembly Name;component/Path) names and builds it onto the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = Uri.UnescapeDataString(resourceLocator.OriginalString).TrimStart('/').Split(";component/");
            Build(component, ReadXml(Assembly.Load(parts[0]), parts[1]), component, null);
        }

        internal static XElement ReadXml(Assembly assembly, string path)
        {
            using (Stream stream = assembly.GetManifestResourceStream(path))
            {
                return stream == null ? null : XElement.Load(stream);
            }
        }

        /// <summary>
        /// Raises UnhandledException and tells whether a handler handled the exception.
        /// </summary>
        internal bool OnUnhandledException()
        {
            ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs();
            this.UnhandledException?.Invoke(this, args);
            return args.Handled;
        }

        private static void Build(object component, XElement xaml, object element, UIElement parent)
        {
            if (element != null)
            {
                parent?.Children.Add(element);
                if (element is UIElement uiElement)
                {
                    uiElement.Parent = parent;
                    parent = uiElement;
                }
                foreach (XAttribute attribute in xaml.Attributes())
                {
                    Apply(component, element, attribute);
                }
            }
            foreach (XElement child in xaml.Elements())
            {
                Type type;
                Build(component, child, ElementTypes.TryGetValue(child.Name.LocalName, out type) ? Activator.CreateInstance(type) : null, parent);
            }
        }

        private static void Apply(object component, object element, XAttribute attribute)
        {
            FrameworkElement root = component as FrameworkElement;
            if (attribute.Name == XamlNamespace + "Name" && root != null)
            {
                root.Names[attribute.Value] = element;
            }
            if (attribute.Name.Namespace != XNamespace.None)
            {
                return;
            }
            string value = attribute.Value;
            EventInfo eventInfo = element.GetType().GetEvent(attribute.Name.LocalName);
            PropertyInfo property = element.GetType().GetProperty(attribute.Name.LocalName);
            if (eventInfo != null)
            {
                eventInfo.AddEventHandler(element, Delegate.CreateDelegate(eventInfo.EventHandlerType, component, value));
            }
            else if (property?.GetSetMethod() == null)
            {
                return;
            }
            else if (value.StartsWith("{Binding "))
            {
                Bind(root.DataContext, value.Trim('{', '}').Substring(8).Replace("Path=", string.Empty).Split(',')[0].Trim(), element, property);
            }
            else if (!value.StartsWith("{"))
            {
                property.SetValue(element, ConvertTo(value, property.PropertyType, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// A one-way binding: the target property follows the source's property on PropertyChanged.
        /// </summary>
        private static void Bind(object source, string path, object target, PropertyInfo property)
        {
            PropertyInfo sourceProperty = source.GetType().GetProperty(path);
            Action update = () => property.SetValue(target, ConvertTo(sourceProperty.GetValue(source), property.PropertyType, CultureInfo.CurrentCulture));
            update();
            if (source is INotifyPropertyChanged notifier)
            {
                notifier.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == path)
                    {
                        update();
                    }
                };
            }
        }

        private static object ConvertTo(object value, Type type, IFormatProvider culture)
        {
            return Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, culture);
        }
    }

    /// <summary>
    /// The host's settings; with no screen here, the frame-rate counter is only a stored flag.
    /// </summary>
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    /// <summary>
    /// The host's settings.
    /// </summary>
    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    /// <summary>
    /// The data of an exception that escaped a handler; Handled keeps the app running.
    /// </summary>
    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    /// <summary>
    /// An element of a view. One element has focus at a time; a key goes to it and bubbles up to the page.
    /// </summary>
    public class UIElement
    {
        internal static UIElement Focused;

        internal readonly List<object> Children = new List<object>();

        internal UIElement Parent;

        public event KeyEventHandler KeyDown;

        public event RoutedEventHandler GotFocus;

        public event RoutedEventHandler LostFocus;

        internal bool TakeFocus()
        {
            UIElement old = Focused;
            if (old != this)
            {
                Focused = this;
                old?.LostFocus?.Invoke(old, new RoutedEventArgs());
                this.GotFocus?.Invoke(this, new RoutedEventArgs());
            }
            return true;
        }

        internal void PressKey(Key key)
        {
            KeyEventArgs args = new KeyEventArgs(key);
            for (UIElement element = this; element != null; element = element.Parent)
            {
                element.KeyDown?.Invoke(element, args);
            }
        }
    }

    /// <summary>
    /// An element with a data context and, for a loaded view, the elements named in its XAML.
    /// </summary>
    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public object DataContext { get; set; }

        public object FindName(string name)
        {
            object element;
            return this.Names.TryGetValue(name, out element) ? element : null;
        }
    }

    /// <summary>
    /// The data of a routed event.
    /// </summary>
    public class RoutedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Handles a routed event.
    /// </summary>
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    /// <summary>
    /// A named style; with no rendering its setters are not kept.
    /// </summary>
    public class Style
    {
    }

    /// <summary>
    /// The message box: it prints the caption and the text, and is answered OK at once.
    /// </summary>
    public static class MessageBox
    {
        public static void Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("[" + caption + "] " + messageBoxText);
        }
    }

    /// <summary>
    /// The buttons of a message box.
    /// </summary>
    public enum MessageBoxButton
    {
        OK,
    }
}

namespace System.Windows.Ink
{
    /// <summary>
    /// Holds the namespace that GuiHelpers names in a using directive; nothing uses it.
    /// </summary>
    internal class Namespace
    {
    }
}

namespace System.Windows.Media.Animation
{
    /// <summary>
    /// Holds the namespace that GuiHelpers names in a using directive; nothing uses it.
    /// </summary>
    internal class Namespace
    {
    }
}

namespace System.Windows.Input
{
    /// <summary>
    /// A key of the phone's keyboard.
    /// </summary>
    public enum Key
    {
        Enter,
    }

    /// <summary>
    /// The key that was pressed.
    /// </summary>
    public class KeyEventArgs : RoutedEventArgs
    {
        internal KeyEventArgs(Key key)
        {
            this.Key = key;
        }

        public Key Key { get; private set; }
    }

    /// <summary>
    /// Handles a key event.
    /// </summary>
    public delegate void KeyEventHandler(object sender, KeyEventArgs e);
}

namespace System.Windows.Navigation
{
    using Microsoft.Phone.Controls;

    /// <summary>
    /// A page's way to its frame's navigation.
    /// </summary>
    public class NavigationService
    {
        private readonly PhoneApplicationFrame frame;

        internal NavigationService(PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return this.frame.Navigate(source);
        }
    }

    /// <summary>
    /// Handles a finished navigation.
    /// </summary>
    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);

    /// <summary>
    /// The data of a finished navigation.
    /// </summary>
    public class NavigationEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Handles a failed navigation.
    /// </summary>
    public delegate void NavigationFailedEventHandler(object sender, NavigationFailedEventArgs e);

    /// <summary>
    /// The data of a failed navigation.
    /// </summary>
    public class NavigationFailedEventArgs : EventArgs
    {
    }
}

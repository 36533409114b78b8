// Stand-in of the phone's Silverlight runtime (System.Windows): it draws nothing, it only loads the
// XAML's buttons and lifetime objects, joins their events to the app's code and raises them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Interop;
using System.Xml.Linq;

namespace System.Windows
{
    /// <summary>
    /// Imitates Silverlight's Application, elements and Button only as far as loading a page's
    /// XAML, finding its named elements and raising Click and unhandled-exception events need.
    /// </summary>
    public class Application
    {
        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public Application()
        {
            Current = this;
        }

        internal void RaiseUnhandledException(ApplicationUnhandledExceptionEventArgs e)
        {
            if (UnhandledException != null)
                UnhandledException(this, e);
        }

        /// <summary>
        /// Reads the XAML embedded in the assembly that the uri names ("/Assembly;component/File.xaml"),
        /// creates each element whose type this runtime holds, sets its string properties (x:Name,
        /// Content) and hooks each attribute that names one of its events to the component's method.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            XDocument xaml = XDocument.Load(Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]));
            foreach (XElement node in xaml.Root.Descendants())
            {
                string space = node.Name.NamespaceName.StartsWith("clr-namespace:")
                    ? node.Name.NamespaceName.Substring("clr-namespace:".Length).Split(';')[0]
                    : "System.Windows.Controls";
                Type type = typeof(Application).Assembly.GetType(space + "." + node.Name.LocalName);
                // A tag whose type this stub lacks is skipped without error, whereas Silverlight's
                // XAML parser throws; the elements made here are also never joined into a visual
                // tree.
                if (type == null)
                    continue;
                object element = Activator.CreateInstance(type);
                foreach (XAttribute attribute in node.Attributes().Where(a => !a.IsNamespaceDeclaration))
                {
                    EventInfo handler = type.GetEvent(attribute.Name.LocalName);
                    PropertyInfo property = type.GetProperty(attribute.Name.LocalName);
                    if (handler != null)
                        handler.AddEventHandler(element, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
                    else if (property != null && property.PropertyType.IsAssignableFrom(typeof(string)))
                        property.SetValue(element, attribute.Value);
                }
                if (element is FrameworkElement named && named.Name != null && component is FrameworkElement owner)
                    owner.names[named.Name] = named;
            }
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject)
        {
            ExceptionObject = exceptionObject;
        }

        public Exception ExceptionObject { get; private set; }

        public bool Handled { get; set; }
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public string Name { get; set; }

        public object FindName(string name)
        {
            object element;
            names.TryGetValue(name, out element);
            return element;
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        /// <summary>
        /// Setting this draws no counter in this stub, unlike the phone, which then shows
        /// frame-rate figures on screen.
        /// </summary>
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class Button : FrameworkElement
    {
        public object Content { get; set; }

        public event RoutedEventHandler Click;

        /// <summary>
        /// The user's tap. A handler's exception goes to Application.UnhandledException and, unless a
        /// handler set Handled, on to the caller, as the phone then closes the app.
        /// </summary>
        public void Tap()
        {
            try
            {
                if (Click != null)
                    Click(this, new RoutedEventArgs());
            }
            catch (Exception ex)
            {
                ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs(ex);
                Application.Current.RaiseUnhandledException(args);
                if (!args.Handled)
                    throw;
            }
        }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }

        public bool Handled { get; set; }
    }

    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);

    public delegate void NavigationFailedEventHandler(object sender, NavigationFailedEventArgs e);
}

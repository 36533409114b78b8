// Stand-in of the phone's runtime (Microsoft.Phone): a frame that opens the app's pages and the
// lifetime service whose events the host raises. Nothing is drawn.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : FrameworkElement
    {
    }

    public class PhoneApplicationFrame : FrameworkElement
    {
        public object Content { get; private set; }

        public event NavigatedEventHandler Navigated;

        public event NavigationFailedEventHandler NavigationFailed;

        /// <summary>
        /// Creates the page that x:Class of the XAML at the uri names in the app's assembly. When that
        /// fails, NavigationFailed is raised and, unless a handler set Handled, the exception goes on.
        /// </summary>
        public void Navigate(Uri source)
        {
            try
            {
                Assembly app = Application.Current.GetType().Assembly;
                XDocument xaml = XDocument.Load(app.GetManifestResourceStream(source.OriginalString.TrimStart('/')));
                Content = Activator.CreateInstance(app.GetType(xaml.Root.Attribute(XName.Get("Class", "http://schemas.microsoft.com/winfx/2006/xaml")).Value));
            }
            catch (Exception ex)
            {
                NavigationFailedEventArgs args = new NavigationFailedEventArgs(ex is TargetInvocationException ? ex.InnerException : ex);
                if (NavigationFailed != null)
                    NavigationFailed(this, args);
                if (!args.Handled)
                    ExceptionDispatchInfo.Throw(args.Exception);
                return;
            }
            if (Navigated != null)
                Navigated(this, new NavigationEventArgs());
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class PhoneApplicationService
    {
        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        public PhoneApplicationService()
        {
            Current = this;
        }

        // Raised by the host when it starts the app.
        public void RaiseLaunching()
        {
            if (Launching != null)
                Launching(this, new LaunchingEventArgs());
        }

        // Raised by the host when it ends the app.
        public void RaiseClosing()
        {
            if (Closing != null)
                Closing(this, new ClosingEventArgs());
        }
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }
}

// Stand-in for the Microsoft.Phone assembly of Windows Phone 7, which no registry serves: the frame's
// navigation, the app bar buttons and the application's lifetime events, done for real.
namespace Microsoft.Phone.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Navigation;
    using System.Xml.Linq;

    /// <summary>
    /// A page of a phone application.
    /// </summary>
    public class PhoneApplicationPage : Page
    {
    }

    /// <summary>
    /// The frame that shows the application's pages, with their back stack.
    /// </summary>
    public class PhoneApplicationFrame : Control
    {
        private readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public event NavigatedEventHandler Navigated;

        public event NavigationFailedEventHandler NavigationFailed;

        internal PhoneApplicationPage Content { get; private set; }

        /// <summary>
        /// Creates the x:Class page of the XAML at that path in the application's assembly and shows it.
        /// </summary>
        public bool Navigate(Uri source)
        {
            XElement xaml = Application.ReadXml(Application.Current.GetType().Assembly, source.OriginalString.TrimStart('/'));
            if (xaml == null)
            {
                this.NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                return false;
            }
            Type pageClass = Application.Current.GetType().Assembly.GetType(xaml.Attribute(Application.XamlNamespace + "Class").Value);
            PhoneApplicationPage page = (PhoneApplicationPage)Activator.CreateInstance(pageClass);
            page.NavigationService = new NavigationService(this);
            if (this.Content != null)
            {
                this.backStack.Push(this.Content);
            }
            this.Show(page);
            return true;
        }

        /// <summary>
        /// Shows the previous page again; false on the first page.
        /// </summary>
        internal bool GoBack()
        {
            if (this.backStack.Count == 0)
            {
                return false;
            }
            this.Show(this.backStack.Pop());
            return true;
        }

        private void Show(PhoneApplicationPage page)
        {
            this.Content = page;
            page.Focus();
            this.Navigated?.Invoke(this, new NavigationEventArgs());
        }
    }
}

namespace Microsoft.Phone.Shell
{
    using System;

    /// <summary>
    /// A button of a page's application bar.
    /// </summary>
    public class ApplicationBarIconButton
    {
        public event EventHandler Click;

        public string Text { get; set; }

        internal void OnClick()
        {
            this.Click?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The application's lifetime service, declared in App.xaml; the phone raises its events.
    /// </summary>
    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public event EventHandler<ClosingEventArgs> Closing;

        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        internal void OnLaunching()
        {
            this.Launching?.Invoke(this, new LaunchingEventArgs());
        }

        internal void OnClosing()
        {
            this.Closing?.Invoke(this, new ClosingEventArgs());
        }
    }

    /// <summary>
    /// Whether the phone locks when the user is idle.
    /// </summary>
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled,
    }

    /// <summary>
    /// The data of the Launching event.
    /// </summary>
    public class LaunchingEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The data of the Activated event.
    /// </summary>
    public class ActivatedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The data of the Deactivated event.
    /// </summary>
    public class DeactivatedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The data of the Closing event.
    /// </summary>
    public class ClosingEventArgs : EventArgs
    {
    }
}

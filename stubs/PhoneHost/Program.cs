// Stand-in for the phone, which can't be had here: it creates the app, raises Launching, opens the
// manifest's default page, then plays a user's actions read from standard input, one a line (tap NAME,
// type TEXT, key KEY, back), and prints the screen after each. At the end of input it raises Closing.
namespace PhoneHost
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml.Linq;
    using Fuel_Calculator;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;

    /// <summary>
    /// The phone that runs the Fuel Calculator.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            App app = new App();
            bool? running = Handle(app, () => Start(app));
            for (string line; running == true && (line = Console.ReadLine()) != null; )
            {
                running = Handle(app, () => Act(app, line));
            }
            if (running == null)
            {
                return 1;
            }
            PhoneApplicationService.Current.OnClosing();
            return 0;
        }

        /// <summary>
        /// Runs an action and prints the screen: true while the app runs, false when it has ended, null when
        /// an exception escaped and no UnhandledException handler handled it.
        /// </summary>
        private static bool? Handle(App app, Func<bool> action)
        {
            try
            {
                if (!action())
                {
                    return false;
                }
            }
            catch (Exception exception)
            {
                if (!app.OnUnhandledException())
                {
                    Console.WriteLine("The app ends on an unhandled exception: " + exception.Message);
                    return null;
                }
            }
            PhoneApplicationFrame frame = app.RootVisual as PhoneApplicationFrame;
            if (frame != null)
            {
                Console.WriteLine("--- " + frame.Content.GetType().Name);
                Print(frame.Content);
            }
            return true;
        }

        private static bool Start(App app)
        {
            PhoneApplicationService.Current.OnLaunching();
            XElement task = Application.ReadXml(typeof(App).Assembly, "WMAppManifest.xml").Descendants("DefaultTask").First();
            app.RootFrame.Navigate(new Uri("/" + task.Attribute("NavigationPage").Value, UriKind.Relative));
            return true;
        }

        private static bool Act(App app, string line)
        {
            string[] words = line.Split(' ', 2);
            string argument = words.Length > 1 ? words[1] : string.Empty;
            object target = app.RootFrame.Content.FindName(argument);
            Key key;
            switch (words[0])
            {
                case "tap" when target is ApplicationBarIconButton button:
                    button.OnClick();
                    break;
                case "tap" when target is Control control:
                    control.Focus();
                    if (control is RadioButton radioButton)
                    {
                        radioButton.IsChecked = true;
                    }
                    break;
                case "type" when UIElement.Focused is TextBox textBox:
                    textBox.Text += argument;
                    break;
                case "key" when Enum.TryParse(argument, out key):
                    UIElement.Focused.PressKey(key);
                    break;
                case "back":
                    return app.RootFrame.GoBack();
                default:
                    Console.WriteLine("Nothing to do for: " + line);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Prints an element and its children in document order.
        /// </summary>
        private static void Print(object element)
        {
            string text = element switch
            {
                TextBlock textBlock => textBlock.Text,
                TextBox textBox => "[" + textBox.Text + "]",
                RadioButton radioButton => (radioButton.IsChecked == true ? "(o) " : "( ) ") + radioButton.Content,
                ApplicationBarIconButton button => "<" + button.Text + ">",
                _ => null,
            };
            if (text != null)
            {
                Console.WriteLine(text);
            }
            foreach (object child in (element as UIElement)?.Children ?? Enumerable.Empty<object>())
            {
                Print(child);
            }
        }
    }
}

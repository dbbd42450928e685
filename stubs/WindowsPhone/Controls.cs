// Stand-in for the Silverlight controls of Windows Phone 7 (System.Windows.Controls), which no registry
// serves: no rendering, only focus, text and radio groups, done for real.
namespace System.Windows.Controls
{
    using System.Linq;
    using System.Windows.Navigation;

    /// <summary>
    /// An element that takes focus.
    /// </summary>
    public class Control : FrameworkElement
    {
        public bool Focus()
        {
            return this.TakeFocus();
        }
    }

    /// <summary>
    /// A box the user types text into.
    /// </summary>
    public class TextBox : Control
    {
        public string Text { get; set; }
    }

    /// <summary>
    /// A text shown on the page.
    /// </summary>
    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    /// <summary>
    /// A radio button; checking it unchecks the other radio buttons of the same parent.
    /// </summary>
    public class RadioButton : Control
    {
        private bool? isChecked = false;

        public event RoutedEventHandler Checked;

        public object Content { get; set; }

        public bool? IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                bool wasChecked = this.isChecked == true;
                this.isChecked = value;
                if (value == true && !wasChecked)
                {
                    foreach (RadioButton other in this.Parent.Children.OfType<RadioButton>().Where(other => other != this))
                    {
                        other.IsChecked = false;
                    }
                    this.Checked?.Invoke(this, new RoutedEventArgs());
                }
            }
        }
    }

    /// <summary>
    /// A layout panel of rows and columns.
    /// </summary>
    public class Grid : FrameworkElement
    {
    }

    /// <summary>
    /// A layout panel that stacks its children.
    /// </summary>
    public class StackPanel : FrameworkElement
    {
    }

    /// <summary>
    /// A scrolling view of its content.
    /// </summary>
    public class ScrollViewer : Control
    {
    }

    /// <summary>
    /// A page that its frame navigates to.
    /// </summary>
    public class Page : Control
    {
        public NavigationService NavigationService { get; internal set; }
    }
}

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    using System;
    using System.IO;
    using System.Windows.Controls;
    using Fuel_Calculator;
    using JalveVo.GUI;
    using Xunit;

    /// <summary>
    /// The calculator's screens, run on the phone with a user's actions.
    /// </summary>
    public class PhoneTests
    {
        [Fact]
        public void StartShowsTheStartingValuesAndTheTotal()
        {
            // Screen 1 from the end is the last one printed; with no actions, that is the page
            // shown on launch.
            string screen = Screen(Run(), 1);
            Assert.StartsWith("MainPage", screen);
            Assert.Contains("[25.5]\n(o) distance per fuel unit (MPG, km/L)\n( ) fuel per 100", screen);
            Assert.Contains("[3.65]\nDistance per trip\n[40]\nNumber of trips\n[1]\nTotal fuel cost\n5.73\n", screen);
        }

        [Fact]
        public void EnterCommitsTheTypedValue()
        {
            // At 30 per unit: 40 / 30 × 3.65 = 4.8667, shown as 4.87.
            string screen = Screen(Run("tap FuelEfficiencyInput", "type 30", "key Enter"), 1);
            Assert.Contains("[30]", screen);
            Assert.Contains("\n4.87\n", screen);
        }

        [Fact]
        public void TappingAnotherControlCommitsTheTypedValue()
        {
            string screen = Screen(Run("tap FuelEfficiencyInput", "type 30", "tap DistanceInput"), 1);
            Assert.Contains("[30]", screen);
            // The box just tapped shows empty, while the box left behind keeps the value typed
            // into it.
            Assert.Contains("Distance per trip\n[]", screen);
            Assert.Contains("\n4.87\n", screen);
        }

        [Theory]
        [InlineData("FuelEfficiencyInput", "", "[25.5]")]
        [InlineData("FuelEfficiencyInput", "abc", "[25.5]")]
        [InlineData("DistanceInput", "0", "[40]")]
        [InlineData("NumTripsInput", "2.5", "[1]")]
        public void BadEntryKeepsTheOldValue(string box, string text, string shown)
        {
            // Empty text, a non-number, zero and a fractional trip count are each refused, so the
            // old value and the 5.73 total stay.
            string screen = Screen(Run("tap " + box, "type " + text, "key Enter"), 1);
            Assert.Contains(shown, screen);
            Assert.Contains("\n5.73\n", screen);
        }

        [Fact]
        public void RadioButtonsSwitchTheUnits()
        {
            string output = Run("tap LPer100KMRadioBtn", "tap FuelEfficiencyInput", "type 8", "key Enter", "tap MPGOrKMPerLRadioBtn");
            // Screen 2 from the end follows Enter, where 8 per 100 gives 11.68. The last screen,
            // after switching back, keeps the 8 as distance per unit: 40 / 8 × 3.65 = 18.25.
            Assert.Contains("( ) distance per fuel unit (MPG, km/L)\n(o) fuel per 100", Screen(output, 2));
            Assert.Contains("\n11.68\n", Screen(output, 2));
            Assert.Contains("(o) distance per fuel unit (MPG, km/L)\n( ) fuel per 100", Screen(output, 1));
            Assert.Contains("\n18.25\n", Screen(output, 1));
        }

        [Fact]
        public void HelpShowsTheHelpTextAndBackReturnsToTheSameCalculator()
        {
            // The second back finds the back stack empty, so Main stops reading and the About tap
            // never runs; Main still returns 0.
            string output = Run("tap FuelEfficiencyInput", "type 30", "key Enter", "tap HelpAppBarBtn", "back", "back", "tap AboutAppBarBtn");
            Assert.StartsWith("HelpPage", Screen(output, 2));
            Assert.Contains("press Enter", Screen(output, 2));
            Assert.StartsWith("MainPage", Screen(output, 1));
            Assert.Contains("[30]", Screen(output, 1));
            Assert.DoesNotContain("[About]", output);
        }

        [Fact]
        public void AboutShowsTheAssemblyNameAndVersion()
        {
            string output = Run("tap AboutAppBarBtn");
            Assert.Contains("[About] Fuel Calculator\nVersion " + typeof(App).Assembly.GetName().Version + "\nCopyright", output);
        }

        [Fact]
        public void ResetTextBoxSetsTheTextAndFocusesTheBox()
        {
            TextBox box = new TextBox { Text = "12" };
            int focused = 0;
            box.GotFocus += (sender, e) => focused++;
            // Without a text argument the box is emptied, and each call raises GotFocus exactly
            // once.
            GuiHelpers.ResetTextBox(box);
            Assert.Equal(string.Empty, box.Text);
            Assert.Equal(1, focused);
            TextBox other = new TextBox();
            other.GotFocus += (sender, e) => focused++;
            GuiHelpers.ResetTextBox(other, "7");
            Assert.Equal("7", other.Text);
            Assert.Equal(2, focused);
        }

        private static string Run(params string[] lines)
        {
            TextReader input = Console.In;
            TextWriter output = Console.Out;
            StringWriter screen = new StringWriter();
            Console.SetIn(new StringReader(string.Join("\n", lines)));
            Console.SetOut(screen);
            try
            {
                // Main returns 0 unless an exception escaped with no UnhandledException handler
                // marking it handled.
                Assert.Equal(0, PhoneHost.Program.Main());
            }
            finally
            {
                // The real console is restored even when the assertion throws.
                Console.SetIn(input);
                Console.SetOut(output);
            }
            return screen.ToString();
        }

        private static string Screen(string output, int fromEnd)
        {
            // Each screen starts with the "--- " marker that Handle prints, so part 0 holds only
            // output from before the first screen.
            string[] screens = output.Split("--- ");
            return screens[screens.Length - fromEnd];
        }
    }
}

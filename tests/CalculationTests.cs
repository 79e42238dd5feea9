using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using RadiationOfPlasma.UserControls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RadiationOfPlasma.Tests
{
    public class CalculationTests
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this control is built before the
        /// static fields are reset.
        /// </summary>
        private readonly Calculation calculation = new Calculation();

        // Calculation keeps its state in static fields that every instance shares; each test starts
        // from their initial values, as a freshly started program does.
        public CalculationTests() => typeof(Calculation).TypeInitializer.Invoke(null, null);

        /// <summary>
        /// Only direct children are searched. An unknown name gives null, which fails at first use.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
            => (T)parent.Controls[name];

        // Runs the action while a timer presses OK on every message box it opens; returns how many it closed.
        private static int ClosingMessageBoxes(Action action)
        {
            int closed = 0;
            // A WinForms timer ticks only while a message loop runs, as inside a modal dialog.
            // Each tick closes every form in Application.OpenForms and counts it.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    // Copied first, because closing a form removes it from OpenForms during the
                    // loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        form.Close();
                        closed++;
                    }
                };
                timer.Start();
                action();
            }
            return closed;
        }

        private int Sync(string valid, string background, string concentration)
        {
            Find<TextBox>(calculation, "ValidITextBox").Text = valid;
            Find<TextBox>(calculation, "BackGroundIValueTextBox").Text = background;
            Find<TextBox>(calculation, "ConcentrationTextBoxValue").Text = concentration;
            return ClosingMessageBoxes(Find<Button>(calculation, "SyncCalculationBtn").PerformClick);
        }

        private string Calculate()
        {
            ClosingMessageBoxes(Find<Button>(calculation, "CalculationBtn").PerformClick);
            return Find<RichTextBox>(calculation, "CalculationResultTextBox").Text;
        }

        [Fact]
        public void SyncStoresTheValuesWhoseCountsMatch()
        {
            Sync("1 2", "3 4", "5 6");
            // The earlier two-value sync shows that a good sync replaces the stored values. The
            // double space still yields three values.
            Assert.Equal(0, Sync("10 20  30", "4 5 6", "1 3 4"));
            Assert.Equal(3, calculation.GetAmountOfSignals());
            Assert.Equal("Успешная синхронизация. Значения сохранены!", Find<RichTextBox>(calculation, "CalculationResultTextBox").Text);
        }

        [Fact]
        public void SyncWithMissingOrBadValuesWarnsAndStoresNone()
        {
            Find<TextBox>(calculation, "ValidITextBox").Text = "10";
            Assert.Equal(1, ClosingMessageBoxes(Find<Button>(calculation, "SyncCalculationBtn").PerformClick));
            Assert.Equal(0, calculation.GetAmountOfSignals());

            // Three valid values against two background values give one warning and store nothing.
            Assert.Equal(1, Sync("10 20 30", "4 5", "1 3 4"));
            Assert.Equal(0, calculation.GetAmountOfSignals());

            Sync("10 20 30", "4 5 6", "1 3 4");
            // A bad value after a successful sync leaves zero stored, not the earlier three.
            Assert.Equal(1, Sync("10 2x 30", "4 5 6", "1 3 4"));
            Assert.Equal(0, calculation.GetAmountOfSignals());
        }

        [Fact]
        public void CalculatePrintsTheExactAndPlainBackgroundValues()
        {
            Sync("10 20 30", "4 5 6", "1 2 3");
            Assert.Equal(0, ClosingMessageBoxes(Find<Button>(calculation, "CalculationBtn").PerformClick));
            string result = Calculate();
            // The button was pressed twice, so the text holds two reports. LastIndexOf checks only
            // the second.
            Assert.Equal("\nКоличество введенных значений: 3\n\nТочные значения фонового сигнала:\n0 324 324 \n"
                + "Значение при обычном рассчете:\n0 324 1296 ", result.Substring(result.LastIndexOf("\nКоличество")));
        }

        [Fact]
        public void CalculateBeforeSyncDoesNothing()
        {
            Assert.Equal("", Calculate());
        }

        [Fact]
        public void CalculateGoesOnWhenTheFitHasTooFewPoints()
        {
            Sync("10", "4", "2");
            Assert.EndsWith("Значение при обычном рассчете:\n0 ", Calculate());
        }

        [Fact]
        public void GraphPlotsTheCalculatedValuesAgainstTheConcentrationOffsets()
        {
            Sync("10 20 30", "4 5 6", "1 2 3");
            Calculate();
            Graph graph = new Graph();
            // Clicked twice, yet each series has three points, so an update replaces the points
            // rather than appending.
            Find<Button>(graph, "UpdateGraphBtn").PerformClick();
            Find<Button>(graph, "UpdateGraphBtn").PerformClick();
            Assert.Equal(new[] { "1 0", "1 324", "2 324" }, Points(graph, "RealValuesChart", "Точное Фон. Значение"));
            Assert.Equal(new[] { "1 0", "1 324", "2 1296" }, Points(graph, "FakeValuesChart", "Фон. значение"));
        }

        private static string[] Points(Graph graph, string chart, string series)
            => Find<Chart>(graph, chart).Series[series].Points.Select(p => p.XValue + " " + p.YValues[0]).ToArray();

        [Fact]
        public void LeastSquaresGivesBackTheCoefficientsOfAQuadratic()
        {
            double[] x = { 0, 1, 2, 3, 4 };
            double[] y = x.Select(v => 1 + 2 * v + 3 * v * v).ToArray();
            double[] coefficients = new LSM(x, y).Polynomial(2);
            // Rounding to 9 places absorbs elimination error. y = 1 + 2x + 3x² is 1, 6, 17, 34, 57
            // here, an exact fit.
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, coefficients.Select(c => Math.Round(c, 9)));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using RadiationOfPlasma.UserControls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RadiationOfPlasma.Tests
{
    public class CalculationTests
    {
        private readonly Calculation calculation = new Calculation();

        // Calculation keeps its lists in static fields that every instance shares; each test starts afresh.
        public CalculationTests()
        {
            foreach (FieldInfo field in typeof(Calculation).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            {
                if (field.GetValue(null) is List<double> list)
                    list.Clear();
                else if (field.FieldType == typeof(int))
                    field.SetValue(null, 0);
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control
            => (T)parent.Controls[name];

        // Runs the action while a timer presses OK on every message box it opens; returns how many it closed.
        private static int ClosingMessageBoxes(Action action)
        {
            int closed = 0;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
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
            Find<TextBox>(calculation, "ValidITextFob").Text = valid;
            Find<TextBox>(calculation, "BackGroundIValueTextBox").Text = background;
            Find<TextBox>(calculation, "ConcentrationTextBoxValue").Text = concentration;
            return ClosingMessageBoxes(Find<Button>(calculation, "SyncCalculationBtn").PerformClick);
        }

        private string Calculate()
        {
            ClosingMessageBoxes(Find<Button>(calculation, "AuthBtn").PerformClick);
            return Find<RichTextBox>(calculation, "CalculationResultTextBox").Text;
        }

        [Fact]
        public void SyncStoresTheValuesWhoseCountsMatch()
        {
            Assert.Equal(0, Sync("10 20  30", "4 5 6", "1 3 4"));
            Assert.Equal(3, calculation.GetAmountOfSygnals());
            Assert.Equal("Успешная синхронизация. Значения сохранены!", Find<RichTextBox>(calculation, "CalculationResultTextBox").Text);
        }

        [Fact]
        public void SyncWithCountsThatDifferWarnsAndStoresNone()
        {
            Assert.Equal(1, Sync("10 20 30", "4 5", "1 3 4"));
            Assert.Equal(0, calculation.GetAmountOfSygnals());
        }

        [Fact]
        public void CalculatePrintsTheExactAndPlainBackgroundValues()
        {
            Sync("10 20 30", "4 5 6", "1 3 4");
            string result = Calculate();
            Assert.Contains("Количество введенных значений: 3", result);
            Assert.Contains("Точные значения фонового сигнала:\n0 81 144 \n", result);
            Assert.EndsWith("Значение при обычном рассчете:\n0 324 1296 ", result);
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
            Sync("10 20 30", "4 5 6", "1 3 4");
            Calculate();
            Graph graph = new Graph();
            Find<Button>(graph, "UpdateGrapghBtn").PerformClick();
            Assert.Equal(new[] { "1 0", "2 81", "3 144" }, Points(graph, "RealValuesChart", "Точное Фон. Значение"));
            Assert.Equal(new[] { "1 0", "2 324", "3 1296" }, Points(graph, "FakeValuesChart", "Фон. значение"));
        }

        private static string[] Points(Graph graph, string chart, string series)
            => Find<Chart>(graph, chart).Series[series].Points.Select(p => p.XValue + " " + p.YValues[0]).ToArray();

        [Fact]
        public void LeastSquaresGivesBackTheCoefficientsOfAQuadratic()
        {
            double[] x = { 0, 1, 2, 3, 4 };
            double[] y = x.Select(v => 1 + 2 * v + 3 * v * v).ToArray();
            double[] coefficients = new LSM(x, y).Polynomial(2);
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, coefficients.Select(c => Math.Round(c, 9)));
        }
    }
}

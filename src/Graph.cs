/*
 * Plots the latest Calculation results as two charts against the concentration deltas when the
 * update button is pressed. It reads them through a fresh Calculation instance, which works
 * because that class keeps its data in static fields shared by every instance.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.ComponentModel;
using Siticone.Desktop.UI.WinForms;

namespace RadiationOfPlasma.UserControls
{
    public class Graph : UserControl
    {
        private Chart RealValuesChart;
        private Chart FakeValuesChart;
        private SiticoneButton UpdateGraphBtn;
        private IContainer components = null;

        public Graph() => InitializeComponent();

        private void UpdateGraphBtn_Click(object sender, EventArgs e)
        {
            // The new instance only serves to reach the shared static data, and its controls are
            // never shown. The count comes from the last sync, and each getter returns 0 past the
            // end of its list.
            Calculation calculation = new Calculation();
            int amount = calculation.GetAmountOfSignals();
            RealValuesChart.Series["Точное Фон. Значение"].Points.Clear();
            FakeValuesChart.Series["Фон. значение"].Points.Clear();
            if (amount > 0)
            {
                for(int i = 0; i < amount; i++)
                {
                    // Series names must match those set in InitializeComponent. The old points
                    // were cleared above, so each click shows the current values once.
                    RealValuesChart.Series["Точное Фон. Значение"].Points.AddXY(calculation.GetDeltaValueC(i), calculation.GetCalculationValue(i));
                    FakeValuesChart.Series["Фон. значение"].Points.AddXY(calculation.GetDeltaValueC(i), calculation.GetFakeCalculationValue(i));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ChartArea realChartArea = new ChartArea();
            Legend realLegend = new Legend();
            Series realSeries = new Series();
            ChartArea fakeChartArea = new ChartArea();
            Legend fakeLegend = new Legend();
            Series fakeSeries = new Series();
            this.RealValuesChart = new Chart();
            this.FakeValuesChart = new Chart();
            this.UpdateGraphBtn = new SiticoneButton();
            ((ISupportInitialize)(this.RealValuesChart)).BeginInit();
            ((ISupportInitialize)(this.FakeValuesChart)).BeginInit();
            this.SuspendLayout();
            // 
            // RealValuesChart
            // 
            realChartArea.Name = "ChartArea1";
            this.RealValuesChart.ChartAreas.Add(realChartArea);
            realLegend.Name = "Legend1";
            this.RealValuesChart.Legends.Add(realLegend);
            this.RealValuesChart.Location = new Point(26, 25);
            this.RealValuesChart.Name = "RealValuesChart";
            realSeries.ChartArea = "ChartArea1";
            realSeries.Legend = "Legend1";
            realSeries.Name = "Точное Фон. Значение";
            this.RealValuesChart.Series.Add(realSeries);
            this.RealValuesChart.Size = new Size(411, 300);
            this.RealValuesChart.TabIndex = 0;
            this.RealValuesChart.Text = "ChartRealValues";
            // 
            // FakeValuesChart
            // 
            fakeChartArea.Name = "ChartArea1";
            this.FakeValuesChart.ChartAreas.Add(fakeChartArea);
            fakeLegend.Name = "Legend1";
            this.FakeValuesChart.Legends.Add(fakeLegend);
            this.FakeValuesChart.Location = new Point(462, 25);
            this.FakeValuesChart.Name = "FakeValuesChart";
            fakeSeries.ChartArea = "ChartArea1";
            fakeSeries.Legend = "Legend1";
            fakeSeries.Name = "Фон. значение";
            this.FakeValuesChart.Series.Add(fakeSeries);
            this.FakeValuesChart.Size = new Size(411, 300);
            this.FakeValuesChart.TabIndex = 1;
            this.FakeValuesChart.Text = "ChartFakeValues";
            // 
            // UpdateGraphBtn
            // 
            this.UpdateGraphBtn.Animated = true;
            this.UpdateGraphBtn.BorderRadius = 5;
            this.UpdateGraphBtn.CheckedState.Parent = this.UpdateGraphBtn;
            this.UpdateGraphBtn.Cursor = Cursors.Hand;
            this.UpdateGraphBtn.CustomImages.Parent = this.UpdateGraphBtn;
            this.UpdateGraphBtn.DisabledState.BorderColor = Color.DarkGray;
            this.UpdateGraphBtn.DisabledState.CustomBorderColor = Color.DarkGray;
            this.UpdateGraphBtn.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            this.UpdateGraphBtn.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            this.UpdateGraphBtn.DisabledState.Parent = this.UpdateGraphBtn;
            this.UpdateGraphBtn.FillColor = SystemColors.HotTrack;
            this.UpdateGraphBtn.Font = new Font("Bahnschrift Condensed", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.UpdateGraphBtn.ForeColor = Color.White;
            this.UpdateGraphBtn.HoverState.Parent = this.UpdateGraphBtn;
            this.UpdateGraphBtn.Location = new Point(673, 346);
            this.UpdateGraphBtn.Name = "UpdateGraphBtn";
            this.UpdateGraphBtn.PressedColor = Color.White;
            this.UpdateGraphBtn.ShadowDecoration.Parent = this.UpdateGraphBtn;
            this.UpdateGraphBtn.Size = new Size(200, 45);
            this.UpdateGraphBtn.TabIndex = 9;
            this.UpdateGraphBtn.Text = "Обновить";
            this.UpdateGraphBtn.Click += new EventHandler(this.UpdateGraphBtn_Click);
            // 
            // Graph
            // 
            this.AutoScaleDimensions = new SizeF(5F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(17, 23, 43);
            this.Controls.Add(this.UpdateGraphBtn);
            this.Controls.Add(this.FakeValuesChart);
            this.Controls.Add(this.RealValuesChart);
            this.Font = new Font("Bahnschrift Condensed", 10F);
            this.ForeColor = Color.White;
            this.Margin = new Padding(2, 4, 2, 4);
            this.Name = "Graph";
            this.Size = new Size(896, 413);
            ((ISupportInitialize)(this.RealValuesChart)).EndInit();
            ((ISupportInitialize)(this.FakeValuesChart)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

// Stand-in for System.Windows.Forms.DataVisualization.Charting: Mono's build of it throws in
// Chart.BeginInit and no registry serves it for net48. It holds only what src/Graph.cs uses.
// The chart draws each series' points scaled into its area, joined by lines, with the series name.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartElement
    {
        public string Name { get; set; }
        internal Control Owner { get; set; }
    }

    public class ChartArea : ChartElement { }

    public class Legend : ChartElement { }

    public class ChartElementCollection<T> : Collection<T> where T : ChartElement
    {
        private readonly Control owner;

        internal ChartElementCollection(Control owner) => this.owner = owner;

        /// <summary>
        /// A missing name throws InvalidOperationException here. The real collection throws
        /// ArgumentException.
        /// </summary>
        public T this[string name] => this.First(element => element.Name == name);

        /// <summary>
        /// Duplicate names are accepted here. The real collection rejects them with
        /// ArgumentException.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            item.Owner = owner;
            base.InsertItem(index, item);
            owner.Invalidate();
        }
    }

    public class DataPoint
    {
        public DataPoint(double x, double y)
        {
            XValue = x;
            YValues = new[] { y };
        }

        public double XValue { get; }
        public double[] YValues { get; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series series;

        internal DataPointCollection(Series series) => this.series = series;

        public void AddXY(double x, double y) => Add(new DataPoint(x, y));

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            series.Owner?.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            series.Owner?.Invalidate();
        }
    }

    public class Series : ChartElement
    {
        public Series() => Points = new DataPointCollection(this);

        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public DataPointCollection Points { get; }
    }

    public class Chart : Control, ISupportInitialize
    {
        public Chart()
        {
            ChartAreas = new ChartElementCollection<ChartArea>(this);
            Legends = new ChartElementCollection<Legend>(this);
            Series = new ChartElementCollection<Series>(this);
            BackColor = Color.White;
            ForeColor = Color.Black;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public ChartElementCollection<ChartArea> ChartAreas { get; }
        public ChartElementCollection<Legend> Legends { get; }
        public ChartElementCollection<Series> Series { get; }

        public void BeginInit() { }

        public void EndInit() => Invalidate();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle area = new Rectangle(30, 30, Width - 60, Height - 60);
            e.Graphics.DrawRectangle(Pens.Gray, area);
            DataPoint[] all = Series.SelectMany(series => series.Points).ToArray();
            double minX = all.Length > 0 ? all.Min(p => p.XValue) : 0;
            double maxX = all.Length > 0 ? all.Max(p => p.XValue) : 1;
            double minY = all.Length > 0 ? all.Min(p => p.YValues[0]) : 0;
            double maxY = all.Length > 0 ? all.Max(p => p.YValues[0]) : 1;
            double spanX = maxX > minX ? maxX - minX : 1;
            double spanY = maxY > minY ? maxY - minY : 1;
            using (Pen pen = new Pen(Color.RoyalBlue, 2))
            {
                // Series are always drawn as lines on one shared scale. The real chart's default
                // type is column.
                for (int s = 0; s < Series.Count; s++)
                {
                    e.Graphics.DrawString(Series[s].Name, Font, Brushes.RoyalBlue, area.Left, 8 + s * Font.Height);
                    PointF[] points = Series[s].Points.Select(p => new PointF(
                        (float)(area.Left + (p.XValue - minX) / spanX * area.Width),
                        (float)(area.Bottom - (p.YValues[0] - minY) / spanY * area.Height))).ToArray();
                    if (points.Length > 1)
                        e.Graphics.DrawLines(pen, points);
                    foreach (PointF point in points)
                        e.Graphics.FillEllipse(Brushes.RoyalBlue, point.X - 3, point.Y - 3, 6, 6);
                }
            }
        }
    }
}

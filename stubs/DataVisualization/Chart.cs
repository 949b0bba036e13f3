// Stand-in for System.Windows.Forms.DataVisualization (the chart control, which Mono ships unimplemented): a control
// holding chart areas, legends, titles and series of points, drawn as one horizontal bar per point (width by value),
// with the point's colour and label, under the first title.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, Line, Bar, Column, Pie, Doughnut, Funnel, Pyramid, Area }

    public class NamedCollection<T> : Collection<T>
    {
        readonly Func<T, string> name;
        internal NamedCollection(Func<T, string> name) { this.name = name; }
        public T this[string key] { get { return this.First(i => name(i) == key); } }
    }

    /// <summary>
    /// The real control renders in 3D when Enable3D is set; here these values are stored but never
    /// drawn.
    /// </summary>
    public class Area3DStyle
    {
        public bool Enable3D { get; set; }
        public int PointDepth { get; set; }
        public int PointGapDepth { get; set; }
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Area3DStyle Area3DStyle { get; } = new Area3DStyle();
    }

    public class Legend
    {
        public string Name { get; set; }
    }

    public class Title
    {
        public Title() { }
        public Title(string text) { Text = text; }
        public string Text { get; set; }
        public Font Font { get; set; }
    }

    public class TitleCollection : NamedCollection<Title>
    {
        public TitleCollection() : base(t => t.Text) { }
        public Title Add(string text) { var t = new Title(text); Add(t); return t; }
    }

    public class DataPoint
    {
        public object XValue { get; private set; }
        public double[] YValues { get; private set; } = new double[0];
        public Color Color { get; set; }
        public string Label { get; set; }
        public Font Font { get; set; }

        public void SetValueXY(object xValue, params object[] yValue)
        {
            XValue = xValue;
            YValues = yValue.Select(Convert.ToDouble).ToArray();
        }
    }

    public class Series
    {
        readonly Dictionary<string, string> custom = new Dictionary<string, string>();
        public Series() { }
        public Series(string name) { Name = name; }
        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public SeriesChartType ChartType { get; set; }
        public Color Color { get; set; }
        public Collection<DataPoint> Points { get; } = new Collection<DataPoint>();
        /// <summary>Custom drawing settings (FunnelStyle and the like), kept as given.</summary>
        public string this[string name] { get { string v; return custom.TryGetValue(name, out v) ? v : null; } set { custom[name] = value; } }
    }

    public class Chart : Control, ISupportInitialize
    {
        public NamedCollection<ChartArea> ChartAreas { get; } = new NamedCollection<ChartArea>(a => a.Name);
        public NamedCollection<Legend> Legends { get; } = new NamedCollection<Legend>(l => l.Name);
        public NamedCollection<Series> Series { get; } = new NamedCollection<Series>(s => s.Name);
        public TitleCollection Titles { get; } = new TitleCollection();

        public Chart() { DoubleBuffered = true; BackColor = Color.White; }

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }

        /// <summary>
        /// The real chart draws each series by its ChartType, with axes and legends. This stub
        /// ignores ChartType, ChartAreas, Legends and the 3D style and draws every point of every
        /// series as a centred horizontal bar whose width is scaled to the largest first Y value.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            float top = 4;
            if (Titles.Count > 0)
            {
                Font f = Titles[0].Font ?? Font;
                e.Graphics.DrawString(Titles[0].Text, f, Brushes.Black, 4, top);
                top += f.GetHeight(e.Graphics) + 4;
            }
            var points = Series.SelectMany(s => s.Points.Select(p => new { p, s.Color })).ToList();
            if (points.Count == 0) return;
            double max = points.Max(x => x.p.YValues.Length == 0 ? 0 : x.p.YValues[0]);
            float h = (Height - top - 4) / points.Count;
            foreach (var x in points)
            {
                double v = x.p.YValues.Length == 0 ? 0 : x.p.YValues[0];
                float w = max <= 0 ? 0 : (float)(v / max * (Width - 8));
                using (var b = new SolidBrush(x.p.Color.IsEmpty ? x.Color : x.p.Color))
                    e.Graphics.FillRectangle(b, (Width - w) / 2, top, w, h - 2);
                e.Graphics.DrawString(x.p.Label ?? Convert.ToString(x.p.XValue), x.p.Font ?? Font, Brushes.Black, 4, top);
                top += h;
            }
        }
    }
}

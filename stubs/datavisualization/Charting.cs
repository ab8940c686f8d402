// Stand-in for System.Windows.Forms.DataVisualization (the .NET Framework chart control) under Mono,
// whose own copy leaves Chart.BeginInit and DataPointCollection.DataBindY/DataBindXY unimplemented.
// Built with mcs into System.Windows.Forms.DataVisualization.dll beside MaskFit02.exe; Mono takes the
// copy beside the program first, .NET Framework keeps the one it has. Only the members that
// RealTimeData calls, drawing for real: one chart area with linear or logarithmic axes, grid,
// titles, a legend and line/spline series with markers; NaN values leave a gap.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point = 0, Line = 3, Spline = 4 }
    public enum MarkerStyle { None = 0, Square = 1, Circle = 2, Diamond = 3 }

    public abstract class ChartElement { }

    public abstract class ChartNamedElement : ChartElement
    {
        public string Name { get; set; }
    }

    public class ChartAreaCollection : Collection<ChartArea> { }
    public class LegendCollection : Collection<Legend> { }
    public class SeriesCollection : Collection<Series>
    {
        internal Chart Chart;
        protected override void InsertItem(int index, Series item) { item.Chart = Chart; base.InsertItem(index, item); Chart.Invalidate(); }
        protected override void ClearItems() { base.ClearItems(); Chart.Invalidate(); }
    }
    public class TitleCollection : Collection<Title>
    {
        internal Chart Chart;
        public Title Add(string text) { Title t = new Title(text); Add(t); return t; }
        protected override void InsertItem(int index, Title item) { base.InsertItem(index, item); Chart.Invalidate(); }
        protected override void ClearItems() { base.ClearItems(); Chart.Invalidate(); }
    }

    public class Title : ChartElement
    {
        public Title(string text) { Text = text; Font = new Font("Microsoft Sans Serif", 8F); }
        public string Text { get; set; }
        public Font Font { get; set; }
    }

    public class Legend : ChartNamedElement { }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public Color LineColor { get; set; } = Color.Black;
    }

    public class Axis
    {
        public string Title { get; set; } = "";
        public Font TitleFont { get; set; } = new Font("Microsoft Sans Serif", 8F);
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public double Interval { get; set; }
        public bool IsLogarithmic { get; set; }
        public int LabelAutoFitMaxFontSize { get; set; } = 10;
        public Grid MajorGrid { get; } = new Grid();

        // Position of v between Minimum and Maximum, 0 to 1, on a log10 scale when IsLogarithmic.
        internal double Fraction(double v, double min, double max)
        {
            if (IsLogarithmic) { v = Math.Log10(v); min = Math.Log10(min); max = Math.Log10(max); }
            return (v - min) / (max - min);
        }
    }

    public class ChartArea : ChartNamedElement
    {
        public Color BackColor { get; set; } = Color.White;
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
    }

    public class DataPointCustomProperties : ChartNamedElement
    {
        /// <summary>
        /// Defaults to Color.Empty and nothing in this stub assigns a colour, so a series left
        /// unset draws its line and legend stroke with an empty, transparent colour; the library
        /// gives such a series a colour from its palette instead.
        /// </summary>
        public Color Color { get; set; } = Color.Empty;
        public Color MarkerColor { get; set; } = Color.Empty;
        public int MarkerSize { get; set; } = 5;
        public MarkerStyle MarkerStyle { get; set; }
        public string LegendText { get; set; } = "";
        public string CustomProperties { get; set; } = "";
    }

    public class DataPoint : DataPointCustomProperties
    {
        internal double YValue = double.NaN;
        internal string AxisLabel = "";
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        internal Series Series;

        protected override void ClearItems() { base.ClearItems(); if (Series.Chart != null) Series.Chart.Invalidate(); }

        public void DataBindY(params IEnumerable[] yValue) { DataBindXY(null, yValue); }

        /// <summary>One point per Y value, in order; X values, when given, become the axis labels.</summary>
        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
        {
            Clear();
            // Only the first Y source is read and any further ones are ignored, whereas the
            // library fills the second and later Y values of each point from them.
            foreach (object y in yValues[0])
            {
                Add(new DataPoint { YValue = Convert.ToDouble(y) });
            }
            // X values become labels only, and every point is still plotted at X equal to its
            // index, while the library places points at their numeric X values.
            if (xValue != null)
            {
                int i = 0;
                foreach (object x in xValue)
                {
                    if (i < Count) this[i++].AxisLabel = Convert.ToString(x);
                }
            }
        }
    }

    public class Series : DataPointCustomProperties
    {
        internal Chart Chart;
        public Series() { Points = new DataPointCollection { Series = this }; }
        /// <summary>
        /// ChartArea and Legend names are stored but never read in this stub: every series draws in
        /// ChartAreas[0] and in the single legend when any legend exists, while the library matches
        /// them by name.
        /// </summary>
        public string ChartArea { get; set; } = "";
        public string Legend { get; set; } = "";
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Line;
        public DataPointCollection Points { get; }
    }

    public class Chart : Control, ISupportInitialize
    {
        public Chart()
        {
            Series = new SeriesCollection { Chart = this };
            Titles = new TitleCollection { Chart = this };
            BackColor = Color.White;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
        public LegendCollection Legends { get; } = new LegendCollection();
        public SeriesCollection Series { get; }
        public TitleCollection Titles { get; }
        /// <summary>
        /// Stored but never read in this stub; in the library it decides whether non-critical chart
        /// exceptions are swallowed.
        /// </summary>
        public bool SuppressExceptions { get; set; }
        public void BeginInit() { }
        public void EndInit() { Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle r = ClientRectangle;
            int top = 4;
            foreach (Title t in Titles)
            {
                SizeF s = g.MeasureString(t.Text, t.Font);
                g.DrawString(t.Text, t.Font, Brushes.Black, (r.Width - s.Width) / 2, top);
                top += (int)s.Height + 2;
            }
            if (ChartAreas.Count == 0) return;
            ChartArea area = ChartAreas[0];
            Axis ax = area.AxisX, ay = area.AxisY;
            Font fx = new Font(Font.FontFamily, Math.Min(ax.LabelAutoFitMaxFontSize, 8));
            Font fy = new Font(Font.FontFamily, Math.Min(ay.LabelAutoFitMaxFontSize, 8));

            // Legend on the right, one line per series.
            int legendWidth = 0;
            if (Legends.Count > 0)
            {
                foreach (Series s in Series) legendWidth = Math.Max(legendWidth, (int)g.MeasureString(s.LegendText, Font).Width + 30);
                int y = top + 10;
                foreach (Series s in Series)
                {
                    using (Pen p = new Pen(s.Color, 2)) g.DrawLine(p, r.Right - legendWidth, y + 7, r.Right - legendWidth + 20, y + 7);
                    // An empty LegendText draws no text here, where the library shows the series
                    // name.
                    g.DrawString(s.LegendText, Font, Brushes.Black, r.Right - legendWidth + 24, y);
                    y += Font.Height + 4;
                }
            }

            double xmin = double.IsNaN(ax.Minimum) ? 0 : ax.Minimum;
            double xmax = double.IsNaN(ax.Maximum) ? Math.Max(1, MaxCount() - 1) : ax.Maximum;
            double ymin = double.IsNaN(ay.Minimum) ? (ay.IsLogarithmic ? 1 : 0) : ay.Minimum;
            double ymax = double.IsNaN(ay.Maximum) ? ymin + 100 : ay.Maximum;
            int left = 12 + fy.Height + (int)g.MeasureString(ymax.ToString("0"), fy).Width;
            Rectangle plot = Rectangle.FromLTRB(r.Left + left, top + 8, r.Right - legendWidth - 12, r.Bottom - 2 * fx.Height - 12);
            if (plot.Width < 10 || plot.Height < 10) return;
            using (Brush b = new SolidBrush(area.BackColor)) g.FillRectangle(b, plot);

            // Y grid and labels: each power of ten on a log axis, else ten steps.
            List<double> ys = new List<double>();
            if (ay.IsLogarithmic) { for (double v = ymin; v <= ymax * 1.0001; v *= 10) ys.Add(v); }
            else { for (int i = 0; i <= 10; i++) ys.Add(ymin + (ymax - ymin) * i / 10); }
            foreach (double v in ys)
            {
                float py = plot.Bottom - (float)(ay.Fraction(v, ymin, ymax) * plot.Height);
                if (ay.MajorGrid.Enabled) using (Pen p = new Pen(ay.MajorGrid.LineColor)) g.DrawLine(p, plot.Left, py, plot.Right, py);
                string text = v.ToString("0");
                g.DrawString(text, fy, Brushes.Black, plot.Left - g.MeasureString(text, fy).Width - 2, py - fy.Height / 2);
            }

            // X grid every Interval, labelled with the bound X values where there are some.
            DataPointCollection labels = null;
            foreach (Series s in Series) if (s.Points.Count > 0 && s.Points[0].AxisLabel != "") { labels = s.Points; break; }
            double step = ax.Interval > 0 ? ax.Interval : (xmax - xmin) / 10;
            for (double v = xmin; v <= xmax + 1e-9; v += step)
            {
                float px = plot.Left + (float)(ax.Fraction(v, xmin, xmax) * plot.Width);
                if (ax.MajorGrid.Enabled) using (Pen p = new Pen(ax.MajorGrid.LineColor)) g.DrawLine(p, px, plot.Top, px, plot.Bottom);
                string text = labels != null && (int)v < labels.Count ? labels[(int)v].AxisLabel : v.ToString("0");
                g.DrawString(text, fx, Brushes.Black, px - g.MeasureString(text, fx).Width / 2, plot.Bottom + 2);
            }
            g.DrawRectangle(Pens.Black, plot);
            g.DrawString(ax.Title, ax.TitleFont, Brushes.Black, plot.Left + (plot.Width - g.MeasureString(ax.Title, ax.TitleFont).Width) / 2, plot.Bottom + fx.Height + 6);
            GraphicsState state = g.Save();
            g.TranslateTransform(r.Left + 2, plot.Top + (plot.Height + g.MeasureString(ay.Title, ay.TitleFont).Width) / 2);
            g.RotateTransform(-90);
            g.DrawString(ay.Title, ay.TitleFont, Brushes.Black, 0, 0);
            g.Restore(state);

            // Series: point i at X = i, clipped to the plot; each run of numbers is one line.
            g.SetClip(plot);
            foreach (Series s in Series)
            {
                List<PointF> run = new List<PointF>();
                for (int i = 0; i <= s.Points.Count; i++)
                {
                    double v = i < s.Points.Count ? s.Points[i].YValue : double.NaN;
                    if (!double.IsNaN(v) && !(ay.IsLogarithmic && v <= 0))
                    {
                        run.Add(new PointF(plot.Left + (float)(ax.Fraction(i, xmin, xmax) * plot.Width),
                            plot.Bottom - (float)(ay.Fraction(v, ymin, ymax) * plot.Height)));
                        continue;
                    }
                    DrawRun(g, s, run);
                    run.Clear();
                }
            }
            g.ResetClip();
        }

        private int MaxCount()
        {
            int n = 0;
            foreach (Series s in Series) n = Math.Max(n, s.Points.Count);
            return n;
        }

        private static void DrawRun(Graphics g, Series s, List<PointF> run)
        {
            if (run.Count == 0) return;
            using (Pen p = new Pen(s.Color, 2))
            {
                if (run.Count > 1 && s.ChartType == SeriesChartType.Spline) g.DrawCurve(p, run.ToArray(), 0.5F);
                else if (run.Count > 1 && s.ChartType == SeriesChartType.Line) g.DrawLines(p, run.ToArray());
            }
            if (s.MarkerStyle == MarkerStyle.None) return;
            float m = s.MarkerSize / 2F;
            using (Brush b = new SolidBrush(s.MarkerColor.IsEmpty ? s.Color : s.MarkerColor))
            {
                foreach (PointF c in run)
                {
                    if (s.MarkerStyle == MarkerStyle.Diamond)
                        g.FillPolygon(b, new[] { new PointF(c.X, c.Y - m), new PointF(c.X + m, c.Y), new PointF(c.X, c.Y + m), new PointF(c.X - m, c.Y) });
                    else if (s.MarkerStyle == MarkerStyle.Circle) g.FillEllipse(b, c.X - m, c.Y - m, 2 * m, 2 * m);
                    else g.FillRectangle(b, c.X - m, c.Y - m, 2 * m, 2 * m);
                }
            }
        }
    }
}

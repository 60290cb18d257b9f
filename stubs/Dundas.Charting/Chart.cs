// Stand-in for the Dundas Chart WinForms control (Dundas.Charting.WinControl), which is not served.
// Written from the program's callers only: it keeps its areas, axes, series and points and every value
// the code sets, and paints each series plainly as a line (no chart renderer, whatever its type), on
// its area's axis limits where the code set them, else on the range of its points. A timer repaints,
// so points added from any thread show without a call.
// Series.ChartType is given both a type name ("Line") and a SeriesChartType, so it is an object;
// Series.Type is the enum. Every ChartArea is a ChartArea3D and every Axis an AxisScale, so the
// callers' casts to those types hold.
// Indexers take an int, a name or an object-cast int. The code often indexes through hidden keys
// (StringVault gives the key as text, ConstantTable.cvd(2) gives 2) or after Series.Clear(), so an
// element not found is created and added on demand: those lines then run instead of throwing.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Dundas.Charting.WinControl
{
    public enum SeriesChartType { Bar, Bubble, Column, FastLine, Line, Pie, Point, Spline, StackedColumn }

    public enum LightStyle { Realistic }

    public enum ChartColorPalette { Excel }

    public class ChartElement { public string Name = ""; }

    public class ChartCollection<T> : Collection<T> where T : ChartElement, new()
    {
        public T Add(string name)
        {
            T made = new T();
            made.Name = name;
            Add(made);
            return made;
        }

        public T this[object key]
        {
            get
            {
                string name = key as string;
                if (name != null) return this.FirstOrDefault(item => item.Name == name) ?? Add(name);
                int i = Convert.ToInt32(key);
                while (Count <= i) Add(new T());
                return Items[i];
            }
        }
    }

    public class Area3DStyle
    {
        public bool Enable3D;
        public int XAngle, YAngle, WallWidth;
        public LightStyle Light;
    }

    public class ChartArea3D : ChartElement { public Area3DStyle Area3DStyle = new Area3DStyle(); }

    public class ChartArea : ChartArea3D
    {
        public Color BorderColor;
        public Axis AxisX = new Axis(), AxisY = new Axis();
    }

    public class AxisScale { public double Minimum = double.NaN, Maximum = double.NaN; }

    public class LabelStyle
    {
        public Font Font;
        public Color FontColor;
        public string Format = "";
    }

    public class StripLine : ChartElement
    {
        public Color BackColor;
        public double IntervalOffset, StripWidth;
    }

    public class Axis : AxisScale
    {
        public string Title = "";
        public Color TitleColor;
        public bool LabelsAutoFit = true, Margin = true;
        public LabelStyle LabelStyle = new LabelStyle();
        public ChartCollection<StripLine> StripLines = new ChartCollection<StripLine>();
    }

    public class DataPoint
    {
        public double X, Y;

        public DataPoint(double x, double y) { X = x; Y = y; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        public void AddXY(double x, double y) { Add(new DataPoint(x, y)); }

        public void AddY(double y) { Add(new DataPoint(Count + 1, y)); }
    }

    public class Series : ChartElement
    {
        public object ChartType;
        public SeriesChartType Type;
        public string ChartArea = "";
        public Color BorderColor, FontColor;
        public Font Font;
        public int ShadowOffset;
        public Color[] PaletteCustomColors;
        public DataPointCollection Points = new DataPointCollection();
    }

    public class Legend : ChartElement { public bool Enabled = true; }

    public class Title : ChartElement
    {
        public Font Font;
        public Color Color;
    }

    public class Chart : Control, ISupportInitialize
    {
        public ChartColorPalette Palette;
        public bool AlwaysRecreateHotregions;
        public ChartCollection<ChartArea> ChartAreas = new ChartCollection<ChartArea>();
        public ChartCollection<Series> Series = new ChartCollection<Series>();
        public ChartCollection<Legend> Legends = new ChartCollection<Legend>();
        public ChartCollection<Title> Titles = new ChartCollection<Title>();

        public Chart()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            Timer repaint = new Timer { Interval = 250, Enabled = true };
            repaint.Tick += (s, e) => { if (Visible) Invalidate(); };
            Disposed += (s, e) => repaint.Dispose();
        }

        public void BeginInit() { }

        public void EndInit() { }

        private static double Limit(double set, double data) { return double.IsNaN(set) ? data : set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Color[] colors = { Color.Lime, Color.Orange, Color.DeepSkyBlue, Color.Red, Color.Yellow };
            int n = 0;
            foreach (Series s in Series.ToArray())
            {
                DataPoint[] p = s.Points.ToArray();
                if (p.Length < 2) continue;
                ChartArea a = ChartAreas.FirstOrDefault(c => c.Name == s.ChartArea) ?? ChartAreas.FirstOrDefault() ?? new ChartArea();
                double x0 = Limit(a.AxisX.Minimum, p.Min(q => q.X)), x1 = Limit(a.AxisX.Maximum, p.Max(q => q.X));
                double y0 = Limit(a.AxisY.Minimum, Math.Min(0, p.Min(q => q.Y))), y1 = Limit(a.AxisY.Maximum, p.Max(q => q.Y));
                if (x1 <= x0) x1 = x0 + 1;
                if (y1 <= y0) y1 = y0 + 1;
                PointF[] line = p.Select(q => new PointF((float)((q.X - x0) / (x1 - x0) * Width), (float)(Height - (q.Y - y0) / (y1 - y0) * Height))).ToArray();
                using (Pen pen = new Pen(colors[n++ % colors.Length], 2))
                    e.Graphics.DrawLines(pen, line);
            }
        }
    }
}

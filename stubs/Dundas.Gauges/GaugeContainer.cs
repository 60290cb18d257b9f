// Stand-in for the Dundas Gauge WinForms control (Dundas.Gauges.WinControl), which is not served.
// Written from the program's callers only: it keeps every value the code sets and paints it plainly
// (no dial renderer): each circular gauge as a scale bar with a mark and the value of each pointer and
// knob in text, each numeric indicator as its value in text, each state indicator as a circle filled
// in its FillColor. Element Location/Size are percent of the container (default: all of it).
// Pressing or dragging on a gauge moves its interactive knobs along the scale, before the form's
// MouseUp handlers read them. A timer repaints, so values set from any thread show without a call.
// Indexers take an int, a name or an object-cast int. The code often indexes through hidden keys
// (IntConstants.cvd(2) gives 2, StringTable gives the key as text) that match no element a designer
// made, so an element not found is created and added on demand: those lines then run on a fresh
// element instead of throwing.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Dundas.Gauges.WinControl
{
    public enum BackFrameShape { }
    public enum BackFrameStyle { }
    public enum GradientType { }
    public enum StateIndicatorStyle { }

    public class GaugeLocation { public float X, Y; }

    public class GaugeSize { public float Width = 100, Height = 100; }

    public class GaugeElement
    {
        public string Name = "";
        public GaugeLocation Location = new GaugeLocation();
        public GaugeSize Size = new GaugeSize();

        internal RectangleF Bounds(Size area)
        {
            return new RectangleF(area.Width * Location.X / 100, area.Height * Location.Y / 100, area.Width * Size.Width / 100, area.Height * Size.Height / 100);
        }
    }

    public class GaugeCollection<T> : Collection<T> where T : GaugeElement, new()
    {
        public T this[object key]
        {
            get
            {
                string name = key as string;
                if (name != null)
                {
                    T found = this.FirstOrDefault(item => item.Name == name);
                    if (found != null) return found;
                    T made = new T();
                    made.Name = name;
                    Add(made);
                    return made;
                }
                int i = Convert.ToInt32(key);
                while (Count <= i) Add(new T());
                return Items[i];
            }
        }
    }

    public class BackFrame
    {
        public BackFrameShape FrameShape;
        public BackFrameStyle FrameStyle;
        public float FrameWidth;
        public Color BackColor, BackGradientEndColor, FrameColor, FrameGradientEndColor;
        public GradientType BackGradientType, FrameGradientType;
    }

    public class TickMark { public double Interval; }

    public class ScaleBase : GaugeElement
    {
        public double Minimum, Maximum = 100, Interval = 10;
        public TickMark MajorTickMark = new TickMark(), MinorTickMark = new TickMark();
    }

    public class Range : GaugeElement { public double EndValue; }

    public class PointerBase : GaugeElement
    {
        public double Value;
        public bool Interactive;
    }

    public class Knob : PointerBase
    {
        public Knob() { Interactive = true; }
    }

    public class CircularGauge : GaugeElement
    {
        public BackFrame BackFrame = new BackFrame();
        public GaugeLocation PivotPoint = new GaugeLocation();
        public GaugeCollection<PointerBase> Pointers = new GaugeCollection<PointerBase>();
        public GaugeCollection<Knob> Knobs = new GaugeCollection<Knob>();
        public GaugeCollection<ScaleBase> Scales = new GaugeCollection<ScaleBase>();
        public GaugeCollection<Range> Ranges = new GaugeCollection<Range>();
    }

    public class NumericIndicator : GaugeElement
    {
        public double Value;
        public int Decimals;
        public string OutOfRangeString = "", OffString = "";
    }

    public class State : GaugeElement { }

    public class InputValue : GaugeElement { }

    public class StateIndicator : GaugeElement
    {
        public Color FillColor = Color.DarkGray, FillGradientEndColor = Color.Black;
        public StateIndicatorStyle IndicatorStyle;
        public string Parent = "", ValueSource = "";
        public GaugeCollection<State> States = new GaugeCollection<State>();
    }

    public class GaugeContainer : Control, ISupportInitialize
    {
        public bool AutoLayout, InternalBackgroundPaint;
        public BackFrame BackFrame = new BackFrame();
        public GaugeCollection<CircularGauge> CircularGauges = new GaugeCollection<CircularGauge>();
        public GaugeCollection<StateIndicator> StateIndicators = new GaugeCollection<StateIndicator>();
        public GaugeCollection<NumericIndicator> NumericIndicators = new GaugeCollection<NumericIndicator>();
        public GaugeCollection<InputValue> Values = new GaugeCollection<InputValue>();

        public GaugeContainer()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            Timer repaint = new Timer { Interval = 250, Enabled = true };
            repaint.Tick += (s, e) => { if (Visible) Invalidate(); };
            Disposed += (s, e) => repaint.Dispose();
        }

        public void BeginInit() { }

        public void EndInit() { }

        protected override void OnMouseDown(MouseEventArgs e) { MoveKnobs(e); base.OnMouseDown(e); }

        protected override void OnMouseMove(MouseEventArgs e) { if (e.Button != MouseButtons.None) MoveKnobs(e); base.OnMouseMove(e); }

        private void MoveKnobs(MouseEventArgs e)
        {
            foreach (CircularGauge g in CircularGauges.ToArray())
            {
                RectangleF r = g.Bounds(ClientSize);
                if (!r.Contains(e.Location) || r.Width <= 0) continue;
                ScaleBase s = g.Scales[0];
                foreach (PointerBase p in g.Knobs.Concat(g.Pointers).Where(p => p.Interactive))
                    p.Value = s.Minimum + (s.Maximum - s.Minimum) * (e.X - r.Left) / r.Width;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Brush text = new SolidBrush(ForeColor))
            using (Pen pen = new Pen(ForeColor, 2))
            {
                foreach (CircularGauge g in CircularGauges.ToArray())
                {
                    RectangleF r = g.Bounds(ClientSize);
                    ScaleBase s = g.Scales[0];
                    float y = r.Top + r.Height / 2;
                    e.Graphics.DrawLine(pen, r.Left, y, r.Right, y);
                    string values = "";
                    foreach (PointerBase p in g.Pointers.Concat(g.Knobs).ToArray())
                    {
                        double part = s.Maximum > s.Minimum ? Math.Max(0, Math.Min(1, (p.Value - s.Minimum) / (s.Maximum - s.Minimum))) : 0;
                        float x = r.Left + (float)part * r.Width;
                        e.Graphics.DrawLine(pen, x, y - 8, x, y + 8);
                        values += p.Value.ToString("0.##") + " ";
                    }
                    e.Graphics.DrawString(values, Font, text, r.Left, r.Top);
                }
                foreach (NumericIndicator n in NumericIndicators.ToArray())
                {
                    RectangleF r = n.Bounds(ClientSize);
                    e.Graphics.DrawString(n.Value.ToString("F" + n.Decimals), Font, text, r);
                }
            }
            foreach (StateIndicator i in StateIndicators.ToArray())
            {
                RectangleF r = i.Bounds(ClientSize);
                float d = Math.Min(r.Width, r.Height);
                using (Brush fill = new SolidBrush(i.FillColor))
                    e.Graphics.FillEllipse(fill, r.Left + (r.Width - d) / 2, r.Top + (r.Height - d) / 2, d, d);
            }
        }
    }
}

// Stand-in for the outside ProgressODoom control library (ProgressBarEx and its painters) that the
// PingAssist monitor embeds in its host list and that no registry serves. Only the members the monitor
// uses, drawn with plain WinForms: background colour, a flat or 3D border, the filled part and the text.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ProgressODoom
{
    public class PlainBackgroundPainter
    {
        public Color Color { get; set; } = Color.White;
    }

    public class StyledBorderPainter
    {
        public Border3DStyle Border3D { get; set; } = Border3DStyle.Flat;
    }

    public class JavaProgressPainter
    {
        public Color Color { get; set; } = Color.Gray;
    }

    public class ProgressBarEx : Control
    {
        private int maximum = 100, value;

        public ProgressBarEx() { DoubleBuffered = true; }

        public PlainBackgroundPainter BackgroundPainter { get; set; }
        public StyledBorderPainter BorderPainter { get; set; }
        public JavaProgressPainter ProgressPainter { get; set; }

        public int Maximum { get { return maximum; } set { maximum = value; Invalidate(); } }
        public int Value { get { return value; } set { this.value = value; Invalidate(); } }
        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (Brush back = new SolidBrush(BackgroundPainter != null ? BackgroundPainter.Color : BackColor))
                g.FillRectangle(back, ClientRectangle);
            int filled = maximum > 0 ? (int)((long)ClientSize.Width * Math.Max(0, Math.Min(value, maximum)) / maximum) : 0;
            using (Brush bar = new SolidBrush(ProgressPainter != null ? ProgressPainter.Color : SystemColors.Highlight))
                g.FillRectangle(bar, 0, 0, filled, ClientSize.Height);
            ControlPaint.DrawBorder3D(g, ClientRectangle, BorderPainter != null ? BorderPainter.Border3D : Border3DStyle.Flat);
            TextRenderer.DrawText(g, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}

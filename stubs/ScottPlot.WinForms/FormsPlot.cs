// Stand-in for ScottPlot.WinForms' FormsPlot control (ScottPlot.WinForms is not served by the
// registry). It holds a real ScottPlot 5 Plot (ScottPlot core package) and shows it by rendering
// the plot to a PNG image at the control's size on every Refresh and resize.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ScottPlot.WinForms
{
    public class FormsPlot : Control
    {
        private Bitmap _image;

        public Plot Plot { get; } = new Plot();

        public FormsPlot()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public override void Refresh()
        {
            Render();
            base.Refresh();
        }

        private void Render()
        {
            if (Width < 10 || Height < 10)
                return;

            var bytes = Plot.GetImageBytes(Width, Height, ImageFormat.Png);
            var old = _image;
            using (var stream = new MemoryStream(bytes))
            {
                _image = new Bitmap(stream);
            }
            old?.Dispose();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Render();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            if (_image != null)
                e.Graphics.DrawImage(_image, 0, 0);
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _image?.Dispose();
            base.Dispose(disposing);
        }
    }
}

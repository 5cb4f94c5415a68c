using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PingAssist
{
    /// <summary>
    /// The tree of host groups on the main form.
    /// </summary>
    public class TreeViewGroup : TreeView
    {
    }

    /// <summary>
    /// The host list: a ListView that shows controls (the response-time bars) inside its cells.
    /// Each embedded control is kept over the cell (column, row) it was added for.
    /// </summary>
    public class ListViewHost : ListView
    {
        private struct EmbeddedControl
        {
            public Control Control;
            public int Column;
            public int Row;
        }

        private readonly List<EmbeddedControl> _embeddedControls = new List<EmbeddedControl>();

        public void AddEmbeddedControl(Control c, int col, int row)
        {
            EmbeddedControl ec;
            ec.Control = c;
            ec.Column = col;
            ec.Row = row;
            _embeddedControls.Add(ec);
            c.Click += (s, e) => { if (row < Items.Count) Items[row].Selected = true; };
            Controls.Add(c);
            c.BringToFront();
            PlaceEmbeddedControls();
        }

        public void RemoveEmbeddedControl(Control c)
        {
            for (int i = 0; i < _embeddedControls.Count; i++)
            {
                if (_embeddedControls[i].Control == c)
                {
                    Controls.Remove(c);
                    _embeddedControls.RemoveAt(i);
                    return;
                }
            }
        }

        public Control GetEmbeddedControl(int col, int row)
        {
            foreach (EmbeddedControl ec in _embeddedControls)
                if (ec.Row == row && ec.Column == col) return ec.Control;
            return null;
        }

        /// <summary>Puts every embedded control over its cell; controls of rows out of view are hidden.</summary>
        private void PlaceEmbeddedControls()
        {
            if (View != View.Details) return;
            foreach (EmbeddedControl ec in _embeddedControls)
            {
                if (ec.Row >= Items.Count || ec.Column >= Columns.Count) { ec.Control.Visible = false; continue; }
                Rectangle r = Items[ec.Row].Bounds;
                int x = r.Left;
                for (int i = 0; i < ec.Column; i++) x += Columns[i].Width;
                Rectangle cell = new Rectangle(x + 1, r.Top + 1, Columns[ec.Column].Width - 2, r.Height - 2);
                ec.Control.Visible = r.Bottom > 0 && r.Top < ClientSize.Height && cell.Width > 0;
                if (ec.Control.Bounds != cell) ec.Control.Bounds = cell;
            }
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            PlaceEmbeddedControls();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            PlaceEmbeddedControls();
        }

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            PlaceEmbeddedControls();
        }

        protected override void WndProc(ref Message m)
        {
            // WM_PAINT: the list was scrolled or redrawn
            if (m.Msg == 0x000F) PlaceEmbeddedControls();
            base.WndProc(ref m);
        }
    }
}

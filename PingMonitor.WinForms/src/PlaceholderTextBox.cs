namespace PingMonitor.WinForms.Forms;

/// <summary>
/// TextBox with the PlaceholderText of newer WinForms, which net48 lacks: the hint is drawn in gray
/// while the box is empty and has no focus.
/// </summary>
public class PlaceholderTextBox : TextBox
{
    private const int WM_PAINT = 0x000F;
    private string _placeholderText = string.Empty;

    public string PlaceholderText
    {
        get => _placeholderText;
        set { _placeholderText = value ?? string.Empty; Invalidate(); }
    }

    protected override void WndProc(ref Message m)
    {
        base.WndProc(ref m);
        if (m.Msg == WM_PAINT && TextLength == 0 && !Focused && _placeholderText.Length > 0)
        {
            using var g = CreateGraphics();
            TextRenderer.DrawText(g, _placeholderText, Font, ClientRectangle, SystemColors.GrayText, BackColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }
    }

    protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }

    protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
}

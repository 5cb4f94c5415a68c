namespace PingMonitor.WinForms.Properties;

/// <summary>
/// The program's resources. The icon is a blank placeholder: a transparent 16x16 icon built in
/// memory.
/// </summary>
internal static class Resources
{
    private static Icon _icon;

    public static Icon icon => _icon ??= CreateBlankIcon();

    private static Icon CreateBlankIcon()
    {
        const int size = 16;
        var stream = new MemoryStream();
        var w = new BinaryWriter(stream);
        // ICONDIR and one ICONDIRENTRY
        w.Write((short)0); w.Write((short)1); w.Write((short)1);
        w.Write((byte)size); w.Write((byte)size); w.Write((byte)0); w.Write((byte)0);
        w.Write((short)1); w.Write((short)32);
        int maskBytes = size * 4; // 1 bit per pixel, rows padded to 32 bits
        w.Write(40 + size * size * 4 + maskBytes); w.Write(22);
        // BITMAPINFOHEADER, height doubled for the XOR and AND masks
        w.Write(40); w.Write(size); w.Write(size * 2); w.Write((short)1); w.Write((short)32);
        w.Write(0); w.Write(size * size * 4 + maskBytes); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
        w.Write(new byte[size * size * 4]);
        w.Write(Enumerable.Repeat((byte)0xFF, maskBytes).ToArray());
        w.Flush();
        stream.Position = 0;
        return new Icon(stream);
    }
}

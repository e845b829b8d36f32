using System.Drawing;
using System.Text;
using ComponentAce.Barcoding;
using Xunit;
using ZXing;

// libgdiplus measures and draws text through Pango, which is not safe from several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Draws a barcode to a bitmap and reads it back, with a decoder or as its bar pattern.
/// </summary>
internal static class Render
{
    /// <summary>
    /// Draws the barcode on a white bitmap at (0, 0).
    /// </summary>
    internal static Bitmap Draw(Barcode barcode, int width = 700, int height = 140)
    {
        Bitmap bitmap = new Bitmap(width, height);
        using (Graphics g = Graphics.FromImage(bitmap))
        {
            g.Clear(Color.White);
            barcode.Draw(g, new PointF(0, 0));
        }
        return bitmap;
    }

    /// <summary>
    /// Draws the barcode and decodes it as the given format; null when nothing is read. Codabar
    /// is read with its start and stop, Code 39 in the barcode's extended mode.
    /// </summary>
    internal static Result Decode(Barcode barcode, BarcodeFormat format, int width = 700)
    {
        using (Bitmap bitmap = Draw(barcode, width))
        {
            BarcodeReader reader = new BarcodeReader();
            reader.Options.PossibleFormats = new[] { format };
            reader.Options.TryHarder = true;
            reader.Options.ReturnCodabarStartEnd = true;
            reader.Options.UseCode39ExtendedMode = barcode.SymbologyOptions.Code39ExtendedMode;
            return reader.Decode(bitmap);
        }
    }

    /// <summary>
    /// Draws the barcode and returns the modules of its middle row from the first bar to the last,
    /// 1 for a bar and 0 for a space, each run rounded to whole XDimensions.
    /// </summary>
    internal static string Modules(Barcode barcode)
    {
        StringBuilder modules = new StringBuilder();
        using (Bitmap bitmap = Draw(barcode))
        {
            int y = (int)barcode.Size.Height / 2, x = 0;
            while (x < bitmap.Width && !IsDark(bitmap, x, y)) x++;
            while (x < bitmap.Width)
            {
                bool dark = IsDark(bitmap, x, y);
                int run = 0;
                for (; x < bitmap.Width && IsDark(bitmap, x, y) == dark; x++) run++;
                modules.Append(dark ? '1' : '0', (int)System.Math.Round(run / barcode.XDimension));
            }
        }
        return modules.ToString().TrimEnd('0');
    }

    /// <summary>
    /// Returns the modules of elements given as N (narrow) and W (wide), bar first, then
    /// alternating; a wide element is barRatio modules.
    /// </summary>
    internal static string Elements(string narrowWide, int barRatio = 3)
    {
        StringBuilder modules = new StringBuilder();
        for (int i = 0; i < narrowWide.Length; i++)
            modules.Append(i % 2 == 0 ? '1' : '0', narrowWide[i] == 'W' ? barRatio : 1);
        return modules.ToString().TrimEnd('0');
    }

    /// <summary>
    /// Asserts that the barcode's value is refused with its symbology's rule.
    /// </summary>
    internal static void AssertRefused(Barcode barcode)
    {
        Assert.False(barcode.CanCode(barcode.Value));
        IncorrectBarcodeValueException e = Assert.Throws<IncorrectBarcodeValueException>(() => Draw(barcode));
        Assert.Equal(SymbologyRules.BarcodeAcceptableValuesRules[(int)barcode.Symbology], e.CorrectBarcodeValueRule);
    }

    private static bool IsDark(Bitmap bitmap, int x, int y)
    {
        return bitmap.GetPixel(x, y).GetBrightness() < 0.5f;
    }
}

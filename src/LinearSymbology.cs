using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;

namespace ComponentAce.Barcoding
{
    /// <summary>
    /// A symbology drawn as one row of bars: value, check, symbols, bars, text and row.
    /// </summary>
    internal abstract class LinearSymbology : Symbology
    {
        /// <summary>
        /// Width of the drawn barcode with its margins, set by Draw.
        /// </summary>
        private float drawnWidth;

        /// <summary>
        /// Gets the width of the last drawn barcode with its margins.
        /// </summary>
        internal float DrawnWidth
        {
            get { return drawnWidth; }
        }

        /// <summary>
        /// Splits the value into one entry per character. An override may change the value; the value
        /// as it leaves is the text shown.
        /// </summary>
        protected virtual StringCollection TransformInput(ref string value, SymbologyOptions symbologyOptions)
        {
            StringCollection result = new StringCollection();
            foreach (char c in value)
                result.Add(c.ToString());
            return result;
        }

        /// <summary>
        /// Returns the check entries of the data, which are appended to it, and the check text.
        /// </summary>
        protected abstract StringCollection GetChecksumValue(StringCollection value, out string checksumToDisplay);

        /// <summary>
        /// Returns the symbols of the data with its check, start and stop included.
        /// </summary>
        protected abstract int[] GetCodeSymbols(StringCollection value, SymbologyOptions symbologyOptions);

        /// <summary>
        /// Returns the bars and spaces of one symbol.
        /// </summary>
        protected abstract Bar[] GetSymbolBars(int symbol);

        /// <summary>
        /// Tells whether the data with its check can be coded.
        /// </summary>
        protected abstract bool InternalCanCode(StringCollection value, SymbologyOptions symbologyOptions);

        /// <summary>
        /// Returns the data with its check appended.
        /// </summary>
        private StringCollection GetData(ref string value, SymbologyOptions symbologyOptions, out string checksumToDisplay)
        {
            StringCollection data = TransformInput(ref value, symbologyOptions);
            foreach (string entry in GetChecksumValue(data, out checksumToDisplay))
                data.Add(entry);
            return data;
        }

        internal override bool CanCode(string value, SymbologyOptions symbologyOptions)
        {
            string checksumToDisplay;
            try
            {
                return InternalCanCode(GetData(ref value, symbologyOptions, out checksumToDisplay), symbologyOptions);
            }
            catch (FormatException)
            {
                // A letter where the check parses digits.
                return false;
            }
        }

        internal override void Draw(Graphics g, PointF topLeft, SizingType sizingType, float xDimension, SizeF size, MarginF barcodeMargins, Color barColor, Color spaceColor,
                                    string value, BarcodeOptions options, SymbologyOptions symbologyOptions)
        {
            if (!CanCode(value, symbologyOptions))
                throw new IncorrectBarcodeValueException("The current symbology cannot code this value.", GetAcceptableValuesRule());

            string checksumToDisplay;
            StringCollection data = GetData(ref value, symbologyOptions, out checksumToDisplay);
            List<Bar> bars = new List<Bar>();
            foreach (int symbol in GetCodeSymbols(data, symbologyOptions))
                bars.AddRange(GetSymbolBars(symbol));

            float modules = 0;
            foreach (Bar bar in bars)
                modules += GetModules(bar, options.BarRatio);
            float barWidth = sizingType == SizingType.XDimensionBased ? xDimension : (size.Width - barcodeMargins.Left - barcodeMargins.Right) / modules;
            float areaWidth = barWidth * modules;
            float areaHeight = size.Height - barcodeMargins.Top - barcodeMargins.Bottom;
            drawnWidth = areaWidth + barcodeMargins.Left + barcodeMargins.Right;

            using (Brush background = new SolidBrush(spaceColor))
                g.FillRectangle(background, topLeft.X, topLeft.Y, drawnWidth, size.Height);
            PointF areaTopLeft = new PointF(topLeft.X + barcodeMargins.Left, topLeft.Y + barcodeMargins.Top);
            SizeF text = DrawCodeText(g, areaTopLeft, value + checksumToDisplay, options.TextFont, barColor, spaceColor, areaWidth, areaHeight);
            DrawRow(g, areaTopLeft, bars.ToArray(), barWidth, options.BarRatio, areaHeight - text.Height, barColor, spaceColor);
        }

        /// <summary>
        /// Returns the width of an element in modules: RelativeWidth where widths are counted in
        /// modules, else 1 for narrow and barRatio for wide.
        /// </summary>
        private float GetModules(Bar bar, int barRatio)
        {
            return IsManyWidth() || bar.RelativeWidth == 1 ? bar.RelativeWidth : barRatio;
        }

        /// <summary>
        /// Draws the text centred at the bottom of the barcode area and returns its size.
        /// </summary>
        protected virtual SizeF DrawCodeText(Graphics g, PointF barcodeTopLeft, string value, Font font, Color textColor, Color backgroundColor,
                                             float barcodeWidth, float barcodeHeight)
        {
            SizeF textSize = g.MeasureString(value, font);
            PointF p = new PointF(barcodeTopLeft.X + (barcodeWidth - textSize.Width) / 2, barcodeTopLeft.Y + barcodeHeight - textSize.Height);
            using (Brush brush = new SolidBrush(textColor))
                g.DrawString(value, font, brush, p);
            return textSize;
        }

        /// <summary>
        /// Draws the bars left to right from pos; a space leaves the background.
        /// </summary>
        protected virtual void DrawRow(Graphics g, PointF pos, Bar[] bars, float barWidth, int barRatio, float height, Color barColor, Color backGroundColor)
        {
            float x = pos.X;
            using (Brush brush = new SolidBrush(barColor))
                foreach (Bar bar in bars)
                {
                    float width = GetModules(bar, barRatio) * barWidth;
                    if (bar.BarType == BarType.Bar)
                        g.FillRectangle(brush, x, pos.Y + bar.TopIndent * height, width, bar.RelativeHeight * height);
                    x += width;
                }
        }
    }
}

using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;

namespace ComponentAce.Barcoding
{
    /// <summary>
    /// Represents the EAN-13 symbology: twelve data digits and a check digit. The first digit is not
    /// drawn as bars; it picks the sets of digits 2 to 7.
    /// </summary>
    internal class Ean13Symbology : LinearSymbology
    {
        #region constant

        const string alphabet = "0123456789";

        /// <summary>
        /// Rows 0-9 are the digits in set A, 10-19 in set B, 20-29 in set C; row 30 is the outer
        /// guard, 31 the centre guard and 32 the UPC-E end guard. Entries index codeBar.
        /// </summary>
        static readonly int[][] alphabetCodes = {
                             new int[]{4,3,0,1},
                             new int[]{2,3,2,1},
                             new int[]{2,1,2,3},
                             new int[]{0,7,0,1},
                             new int[]{0,1,4,3},
                             new int[]{0,3,4,1}, //5
                             new int[]{0,1,0,7},
                             new int[]{0,5,0,3},
                             new int[]{0,3,0,5},
                             new int[]{4,1,0,3},
                             new int[]{0,1,2,5}, //set B
                             new int[]{0,3,2,3},
                             new int[]{2,3,0,3},
                             new int[]{0,1,6,1},
                             new int[]{2,5,0,1},
                             new int[]{0,5,2,1},
                             new int[]{6,1,0,1},
                             new int[]{2,1,4,1},
                             new int[]{4,1,2,1},
                             new int[]{2,1,0,5},
                             new int[]{5,2,1,0}, //set C
                             new int[]{3,2,3,0},
                             new int[]{3,0,3,2},
                             new int[]{1,6,1,0},
                             new int[]{1,0,5,2},
                             new int[]{1,2,5,0},
                             new int[]{1,0,1,6},
                             new int[]{1,4,1,2},
                             new int[]{1,2,1,4},
                             new int[]{5,0,1,2},
                             new int[]{9,8,9}, //outer guard
                             new int[]{8,9,8,9,8}, //centre guard
                             new int[]{8,9,8,9,8,9} //UPC-E end guard
                             };

        /// <summary>
        /// The sets of digits 2 to 7 by the first digit: 0 is set A, 1 set B.
        /// </summary>
        protected static readonly int[][] encodings = {
                             new int[]{0,0,0,0,0,0},
                             new int[]{0,0,1,0,1,1},
                             new int[]{0,0,1,1,0,1},
                             new int[]{0,0,1,1,1,0},
                             new int[]{0,1,0,0,1,1},
                             new int[]{0,1,1,0,0,1},
                             new int[]{0,1,1,1,0,0},
                             new int[]{0,1,0,1,0,1},
                             new int[]{0,1,0,1,1,0},
                             new int[]{0,1,1,0,1,0}
                             };

        /// <summary>
        /// An even index is a space and an odd index a bar, width index/2+1 modules; 8 and 9 are the
        /// taller guard elements.
        /// </summary>
        static readonly Bar[] codeBar ={
                                   new Bar(BarType.Space,1,1f,0f),
                                   new Bar(BarType.Bar,1,1f,0f),
                                   new Bar(BarType.Space,2,1f,0f),
                                   new Bar(BarType.Bar,2,1f,0f),
                                   new Bar(BarType.Space,3,1f,0f),
                                   new Bar(BarType.Bar,3,1f,0f),
                                   new Bar(BarType.Space,4,1f,0f),
                                   new Bar(BarType.Bar,4,1f,0f),
                                   new Bar(BarType.Space,1,1.1f,0f),
                                   new Bar(BarType.Bar,1,1.1f,0f)
                               };
        #endregion
        #region static methods

        /// <summary>
        /// Returns the row of a digit in the given set: 0, 1 or 2 for set A, B or C.
        /// </summary>
        protected static int GetSymbolNumber(string symbol, int encoding)
        {
            return alphabet.IndexOf(symbol) + 10 * encoding;
        }

        /// <summary>
        /// Tells whether the value is count digits.
        /// </summary>
        protected static bool IsDigits(StringCollection value, int count)
        {
            if (value.Count != count)
                return false;
            foreach (string str in value)
                foreach (char symbol in str)
                    if (!char.IsDigit(symbol))
                        return false;
            return true;
        }
        #endregion
        #region internal methods

        internal override bool IsManyWidth()
        {
            return true;
        }

        internal override SymbologyType GetSymbologyType()
        {
            return SymbologyType.EAN13;
        }

        /// <summary>
        /// Widens the margins for the digits printed outside the bars and below them.
        /// </summary>
        internal override void Draw(Graphics g, PointF topLeft, SizingType sizingType, float xDimension, SizeF size, MarginF barcodeMargins, Color barColor, Color spaceColor,
                                    string value, BarcodeOptions options, SymbologyOptions symbologyOptions)
        {
            SizeF textSize = g.MeasureString(value, options.TextFont);
            MarginF margins = new MarginF(barcodeMargins.Left + 2 * textSize.Width / 13, barcodeMargins.Top,
                                          barcodeMargins.Right + 2 * textSize.Width / 13, barcodeMargins.Bottom + textSize.Height / 4);
            base.Draw(g, topLeft, sizingType, xDimension, size, margins, barColor, spaceColor, value, options, symbologyOptions);
        }
        #endregion
        #region protected methods

        /// <summary>
        /// Clears the hyphens and spaces that may separate the digits.
        /// </summary>
        protected override StringCollection TransformInput(ref string value, SymbologyOptions symbologyOptions)
        {
            value = value.Replace("-", "").Replace(" ", "");
            return base.TransformInput(ref value, symbologyOptions);
        }

        protected override StringCollection GetChecksumValue(StringCollection value, out string checksumToDisplay)
        {
            return GetModulo10Checksum(value, out checksumToDisplay);
        }

        /// <summary>
        /// The modulo 10 check digit of digits, weights 3 and 1 from the last digit; ITF-14 takes it too.
        /// </summary>
        internal static StringCollection GetModulo10Checksum(StringCollection value, out string checksumToDisplay)
        {
            byte[] data = new byte[value.Count];
            for (int i = 0; i < value.Count; i++)
                data[i] = byte.Parse(value[i]);
            checksumToDisplay = ModuloNChecksum.GetChecksum(data, 10, new byte[2] { 3, 1 }, true).ToString();
            StringCollection checksum = new StringCollection();
            checksum.Add(checksumToDisplay);
            return checksum;
        }

        protected override int[] GetCodeSymbols(StringCollection value, SymbologyOptions symbologyOptions)
        {
            if (!InternalCanCode(value, symbologyOptions))
                throw new IncorrectBarcodeValueException("The current symbology cannot code this value.", GetAcceptableValuesRule());

            List<int> symbols = new List<int>();
            int[] encoding = encodings[GetSymbolNumber(value[0], 0)];
            symbols.Add(30);
            for (int i = 1; i < value.Count; i++)
            {
                if (i == 7)
                    symbols.Add(31);
                symbols.Add(GetSymbolNumber(value[i], i < 7 ? encoding[i - 1] : 2));
            }
            symbols.Add(30);
            return symbols.ToArray();
        }

        protected override Bar[] GetSymbolBars(int symbol)
        {
            List<Bar> bars = new List<Bar>();
            foreach (int number in alphabetCodes[symbol])
                bars.Add(codeBar[number]);
            return bars.ToArray();
        }

        protected override bool InternalCanCode(StringCollection value, SymbologyOptions symbologyOptions)
        {
            return IsDigits(value, 13);
        }

        /// <summary>
        /// Prints the first digit left of the bars and the two groups of six under them.
        /// </summary>
        protected override SizeF DrawCodeText(Graphics g, PointF barcodeTopLeft, string value, Font font, Color textColor, Color backgroundColor,
                                              float barcodeWidth, float barcodeHeight)
        {
            SizeF textSize = g.MeasureString(value, font);
            float y = barcodeTopLeft.Y + barcodeHeight - 5 * textSize.Height / 6;
            using (Brush brush = new SolidBrush(textColor))
            {
                g.DrawString(value.Substring(0, 1), font, brush, new PointF(barcodeTopLeft.X - 2 * textSize.Width / 13, y));
                g.DrawString(value.Substring(1, 6), font, brush, new PointF(barcodeTopLeft.X + barcodeWidth / 4 - 3 * textSize.Width / 13, y));
                g.DrawString(value.Substring(7, 6), font, brush, new PointF(barcodeTopLeft.X + 3 * barcodeWidth / 4 - 3 * textSize.Width / 13, y));
            }
            return textSize;
        }
        #endregion
    }
}

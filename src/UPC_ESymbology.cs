using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;

namespace ComponentAce.Barcoding
{
    /// <summary>
    /// UPC-E: number system 0 or 1, six digits and the check digit of the UPC-A value that the six
    /// digits stand for. An eleven-digit UPC-A value is zero-suppressed to UPC-E where it can be.
    /// </summary>
    internal class UPC_ESymbology : Ean13Symbology
    {
        #region Implementation
        internal override SymbologyType GetSymbologyType()
        {
            return SymbologyType.UPC_E;
        }

        /// <summary>
        /// Returns the eleven-digit UPC-A value of a seven-digit UPC-E value; the last of the six
        /// digits tells where the zeros go.
        /// </summary>
        static string Expand(string value)
        {
            char last = value[6];
            if (last <= '2')
                return value.Substring(0, 3) + last + "0000" + value.Substring(3, 3);
            if (last == '3')
                return value.Substring(0, 4) + "00000" + value.Substring(4, 2);
            if (last == '4')
                return value.Substring(0, 5) + "00000" + value[5];
            return value.Substring(0, 6) + "0000" + last;
        }

        /// <summary>
        /// Replaces an eleven-digit UPC-A value by the UPC-E value that expands to it, if there is one.
        /// </summary>
        protected override StringCollection TransformInput(ref string value, SymbologyOptions symbologyOptions)
        {
            StringCollection result = base.TransformInput(ref value, symbologyOptions);
            if (value.Length != 11)
                return result;
            string[] candidates = {
                value.Substring(0, 3) + value.Substring(8, 3) + value[3],
                value.Substring(0, 4) + value.Substring(9, 2) + "3",
                value.Substring(0, 5) + value[10] + "4",
                value.Substring(0, 6) + value[10]
            };
            foreach (string candidate in candidates)
            {
                if (Expand(candidate) == value)
                {
                    value = candidate;
                    return base.TransformInput(ref value, symbologyOptions);
                }
            }
            return result;
        }

        /// <summary>
        /// The check digit of the expanded UPC-A value.
        /// </summary>
        protected override StringCollection GetChecksumValue(StringCollection value, out string checksumToDisplay)
        {
            string data = string.Empty;
            foreach (string s in value)
                data += s;
            if (data.Length == 7)
                data = Expand(data);
            return base.GetChecksumValue(base.TransformInput(ref data, null), out checksumToDisplay);
        }

        protected override int[] GetCodeSymbols(StringCollection value, SymbologyOptions symbologyOptions)
        {
            if (!InternalCanCode(value, symbologyOptions))
                throw new IncorrectBarcodeValueException("The current symbology cannot code this value.", GetAcceptableValuesRule());

            // Number system 1 takes the sets that EAN-13 gives for the check digit, but AAABBB for
            // 0; number system 0 takes the other ones.
            int[] encoding = value[7] == "0" ? new int[] { 0, 0, 0, 1, 1, 1 } : encodings[GetSymbolNumber(value[7], 0)];
            int swap = value[0] == "0" ? 1 : 0;
            List<int> result = new List<int>();
            result.Add(30);
            for (int i = 1; i < 7; i++)
                result.Add(GetSymbolNumber(value[i], encoding[i - 1] ^ swap));
            result.Add(32);
            return result.ToArray();
        }

        protected override bool InternalCanCode(StringCollection value, SymbologyOptions symbologyOptions)
        {
            return IsDigits(value, 8) && (value[0] == "0" || value[0] == "1");
        }

        /// <summary>
        /// Prints the number system left of the bars, the six digits under them and the check digit
        /// right of them.
        /// </summary>
        protected override SizeF DrawCodeText(Graphics g, PointF barcodeTopLeft, string value, Font font, Color textColor, Color backgroundColor, float barcodeWidth, float barcodeHeight)
        {
            SizeF textSize = g.MeasureString(value, font);
            float y = barcodeTopLeft.Y + barcodeHeight - 5 * textSize.Height / 6;
            using (Brush brush = new SolidBrush(textColor))
            {
                g.DrawString(value.Substring(0, 1), font, brush, new PointF(barcodeTopLeft.X - 2 * textSize.Width / 13, y));
                g.DrawString(value.Substring(1, 6), font, brush, new PointF(barcodeTopLeft.X + barcodeWidth / 2 - 3 * textSize.Width / 8, y));
                g.DrawString(value.Substring(7, 1), font, brush, new PointF(barcodeTopLeft.X + barcodeWidth + textSize.Width / 26, y));
            }
            return textSize;
        }
        #endregion Implementation
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections.Specialized;

namespace ComponentAce.Barcoding
{
    /// <summary>
    /// Represents the EAN-8 symbology
    /// </summary>
    class EAN8Symbology : LinearSymbology
    {
        #region constant

        /// <summary>
        /// A digit's position in this string is its index into alphabetCodes; the right-hand set
        /// starts 10 entries later.
        /// </summary>
        const string alphabet = "0123456789";

        /// <summary>
        /// defines a symbol - set of codes for the left and the right part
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
                             new int[]{5,2,1,0},
                             new int[]{3,2,3,0},
                             new int[]{3,0,3,2},
                             new int[]{1,6,1,0},
                             new int[]{1,0,5,2},
                             new int[]{1,2,5,0},
                             new int[]{1,0,1,6},
                             new int[]{1,4,1,2},
                             new int[]{1,2,1,4},
                             new int[]{5,0,1,2},
                             new int[]{9,8,9}, //start
                             new int[]{8,9,8,9,8} //central marker
                             };

        /// <summary>
        /// matching between bars and numbers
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
        /// returns the number of a symbol in the alphabet
        /// </summary>
        /// <param name="symbol">the symbol</param>
        /// <param name="encoding">the encoding 0 or 1</param>
        /// <returns></returns>
        static int GetSymbolNumber(string symbol, int encoding)
        {
            // Encoding 1 moves the index into the right-half rows, so "7" with encoding 1 gives
            // 17.
            return alphabet.IndexOf(symbol) + 10 * encoding;
        }
        /// <summary>
        /// returns a code for the symbol
        /// </summary>
        /// <param name="symbol">the number of the symbol</param>
        /// <returns>the code</returns>
        static int[] GetSymbolCode(int symbol)
        {
            return alphabetCodes[symbol];
        }
        /// <summary>
        /// returns bars corresponding to the code
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        static Bar[] GetCodeBars(int[] code)
        {
            // Each code number becomes one bar or space, in the order given, so a digit always
            // yields four elements and the centre guard yields five.
            List<Bar> bars = new List<Bar>();
            foreach (int number in code)
            {
                bars.Add(codeBar[number]);
            }
            return bars.ToArray();
        }
        #endregion
        #region internal methods

        /// <summary>
        /// overridden
        /// </summary>
        /// <returns></returns>
        internal override bool IsManyWidth()
        {
            // The elements are one to four modules wide, so this symbology has more than one
            // width.
            return true;
        }
        /// <summary>
        /// overridden
        /// </summary>
        /// <returns></returns>
        internal override SymbologyType GetSymbologyType()
        {
            return SymbologyType.EAN8;
        }
        #endregion
        #region protected methods

        /// <summary>
        /// overridden
        /// </summary>
        /// <param name="value"></param>
        /// <param name="checksumToDisplay"></param>
        /// <returns></returns>
        protected override StringCollection GetChecksumValue(StringCollection value,out string checksumToDisplay) 
        {
            byte[] data = GetDataBytes(value);//data without checksum
            StringCollection checksum = new StringCollection();

            // This is a modulo-10 check digit with weights that alternate between 3 and 1, worked
            // over the digits as parsed by GetDataBytes.
            checksumToDisplay = ModuloNChecksum.GetChecksum(data, 10, new byte[2] { 3, 1 }, true).ToString();
            checksum.Add(checksumToDisplay);

            return checksum;
        }
        /// <summary>
        /// returns the values of the data
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        static byte[] GetDataBytes(StringCollection data)
        {
            byte[] dataBytes = new byte[data.Count];
            for (int i = 0; i < data.Count; i++)
            {
                // Each entry is parsed as a whole byte. The digits reach this point as separate
                // one-character entries.
                dataBytes[i] = byte.Parse(data[i]);
            }
            return dataBytes;
        }
        /// <summary>
        /// overridden
        /// </summary>
        /// <param name="value"></param>
        /// <param name="symbologyOptions"></param>
        /// <returns></returns>
        protected override int[] GetCodeSymbols(StringCollection value, SymbologyOptions symbologyOptions)
        {
            // The value must pass the same eight-digit check here, before any symbol indices are
            // built from it.
            if (!InternalCanCode(value, symbologyOptions))
                throw new IncorrectBarcodeValueException("The current symbology cannot code this value.", GetAcceptableValuesRule());

            List<int> symbols = new List<int>();

            // The order is outer guard, four left digits, centre guard, four right digits, outer
            // guard: 11 symbols for eight digits.
            symbols.Add(20);//first line
            for (int i = 0; i < value.Count; i++)
            {
                // The centre guard goes in just before the fifth digit, which is where the
                // encoding switches from left to right.
                if (i == 4)
                    symbols.Add(21);//central line
                if (i < 4)
                    symbols.Add(GetSymbolNumber(value[i], 0));//left 
                else
                    symbols.Add(GetSymbolNumber(value[i], 1));//right
            }

            symbols.Add(20);//last line
            return symbols.ToArray();
        }
        /// <summary>
        /// overridden
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        protected override Bar[] GetSymbolBars(int symbol)
        {
            int[] code = GetSymbolCode(symbol);
            return GetCodeBars(code);
        }
        /// <summary>
        /// overridden
        /// </summary>
        /// <param name="value"></param>
        /// <param name="symbologyOptions"></param>
        /// <returns></returns>
        protected override bool InternalCanCode(StringCollection value, SymbologyOptions symbologyOptions)
        {
            // The input must hold exactly eight entries; the layout in GetCodeSymbols and the 4/4
            // text split both depend on this count.
            if (value.Count != 8)
                return false;

            foreach (string str in value)
            {
                foreach (char symbol in str)
                {
                    // Every character of every entry is checked. An entry with no characters
                    // passes this loop.
                    if (!char.IsDigit(symbol))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// overridden
        /// </summary>
        /// <param name="g"></param>
        /// <param name="topLeft"></param>
        /// <param name="sizingType"></param>
        /// <param name="xDimension"></param>
        /// <param name="size"></param>
        /// <param name="barcodeMargins"></param>
        /// <param name="barColor"></param>
        /// <param name="spaceColor"></param>
        /// <param name="value"></param>
        /// <param name="options"></param>
        /// <param name="symbologyOptions"></param>
        internal override void Draw(Graphics g, PointF topLeft, SizingType sizingType, float xDimension, SizeF size, MarginF barcodeMargins, Color barColor, Color spaceColor,
                                    string value, BarcodeOptions options, SymbologyOptions symbologyOptions)
        {
            //we need to include some spaces for '<' and '>' signs
            SizeF textSize = g.MeasureString(value, options.TextFont);
            // The margins are copied so that the caller's barcodeMargins object is left unchanged
            // by the widening below.
            MarginF margins = new MarginF(barcodeMargins.Left, barcodeMargins.Top, barcodeMargins.Right, barcodeMargins.Bottom);//create the copy
            // Each side gains 1.5/8 of the full text width, about one and a half characters of an
            // eight-character value, to make room for the '<' and '>' markers.
            margins.Left += 1.5f * textSize.Width / 8;//add free place
            margins.Right += 1.5f * textSize.Width / 8;
            // A quarter of the text height is added below so the digits that hang under the bars
            // have room.
            margins.Bottom += textSize.Height / 4;

            base.Draw(g, topLeft, sizingType, xDimension, size, margins, barColor, spaceColor, value, options, symbologyOptions);
        }
        /// <summary>
        /// overridden
        /// </summary>
        /// <param name="g"></param>
        /// <param name="barcodeTopLeft"></param>
        /// <param name="value"></param>
        /// <param name="font"></param>
        /// <param name="textColor"></param>
        /// <param name="backgroundColor"></param>
        /// <param name="barcodeWidth"></param>
        /// <param name="barcodeHeight"></param>
        /// <returns></returns>
        protected override SizeF DrawCodeText(Graphics g, PointF barcodeTopLeft, string value, Font font, Color textColor, Color backgroundColor, 
                                    float barcodeWidth, float barcodeHeight)
        {
            SizeF textSize = g.MeasureString(value, font);//the size of one character
            using (Brush brush = new SolidBrush(textColor))
            {
                //'<' sign
                PointF p = new PointF(barcodeTopLeft.X - 1.5f * textSize.Width / 8, barcodeTopLeft.Y + barcodeHeight - 5*textSize.Height/6);
                g.DrawString("<", font, brush, p);
                //left text
                p = new PointF(barcodeTopLeft.X + (barcodeWidth - textSize.Width) / 4, barcodeTopLeft.Y + barcodeHeight - 5 * textSize.Height / 6);
                g.DrawString(value.Substring(0,4), font, brush, p);
                //right text
                p = new PointF(barcodeTopLeft.X + 3 * barcodeWidth / 4 - textSize.Width / 4, barcodeTopLeft.Y + barcodeHeight - 5 * textSize.Height / 6);
                g.DrawString(value.Substring(4,value.Length - 4), font, brush, p);
                //'>' sign
                p = new PointF(barcodeTopLeft.X + barcodeWidth, barcodeTopLeft.Y + barcodeHeight - 5 * textSize.Height / 6);
                g.DrawString(">", font, brush, p);
            }

            // The size returned is the measured size of the whole value string.
            return textSize;
        }
        #endregion
    }
}

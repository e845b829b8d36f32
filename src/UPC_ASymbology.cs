/*
 * Builds UPC-A barcodes on top of the EAN-13 machinery. The value must be exactly twelve digits.
 * GetCodeSymbols turns those digits into a sequence of symbol numbers framed by guard codes, with
 * the left half drawn from encoding 0 and the right half from encoding 2. DrawCodeText then prints
 * the digits in four groups around and under the bars.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Drawing;

namespace ComponentAce.Barcoding
{
    internal class UPC_ASymbology : Ean13Symbology
    {
        #region Implementation
        protected override int[] GetCodeSymbols(StringCollection value, SymbologyOptions symbologyOptions)
        {
            if (!InternalCanCode(value, symbologyOptions))
            {
                throw new IncorrectBarcodeValueException("The current symbology cannot code this value.", GetAcceptableValuesRule());
            }

            // Добавляем обязательный символ начала кода
            List<int> result = new List<int>();
            // Code 30 serves as both the opening and closing guard.
            result.Add(30);

            // Переводим каждый из двенадцати символов в числовые коды
            for (int i = 0; i < value.Count; i++)
            {
                // После шестого символа добавляем код центрального ограничителя кода
                if (i == 6)
                {
                    // Goes in before the seventh digit, so twelve digits give 1 + 6 + 1 + 6 + 1 =
                    // 15 codes.
                    result.Add(31);
                }
                // Первые шесть кодов для кодирования первой половины используют подмножество А
                if (i < 6)
                {
                    result.Add(Ean13Symbology.GetSymbolNumber(value[i], 0));
                }
                // Коды добавочного символа и шестой кодируются с использованием подмножества Г
                else
                {
                     result.Add(Ean13Symbology.GetSymbolNumber(value[i], 2));
                }
            }

            // Завершаем последовательность символом окончания кода
            result.Add(30);

            // Throws IncorrectBarcodeValueException, carrying the acceptable-values rule, before
            // any codes are built if the check fails.
            return result.ToArray();
        }

        internal override SymbologyType GetSymbologyType()
        {
            return SymbologyType.UPC_A;
        }
        
		protected override bool InternalCanCode(StringCollection value, SymbologyOptions symbologyOptions)
		{
			// Exactly twelve elements, each made only of digit characters; thirteen, as EAN-13
			// takes, is rejected.
			if(value.Count != 12)
			{
				return false;
			}
			foreach(string barStr in value)
			{
				foreach(char c in barStr)
				{
					if(!char.IsDigit(c))
					{
						return false;
					}
				}
			}
			return true;
		}

		protected override SizeF DrawCodeText(Graphics g, PointF barcodeTopLeft, string value, Font font, Color textColor, Color backgroundColor, float barcodeWidth, float barcodeHeight)
		{
			SizeF textSize = g.MeasureString(value, font);
			using (Brush brush = new SolidBrush(textColor))
			{
				// Each text line sits at the bar area's bottom minus five sixths of the text
				// height, so the digits overlap the lower bars. The first digit starts left of the
				// bars by 2/13 of the full text width.
				PointF textTopLeft = new PointF(barcodeTopLeft.X - 2 * textSize.Width / 13, barcodeTopLeft.Y + barcodeHeight - 5 * textSize.Height / 6);
				g.DrawString(value.Substring(0,1), font, brush, textTopLeft);

				textTopLeft = new PointF(barcodeTopLeft.X + (barcodeWidth - textSize.Width) / 4, barcodeTopLeft.Y + barcodeHeight - 5 * textSize.Height / 6);
				g.DrawString(value.Substring(1,5), font, brush, textTopLeft);

				textTopLeft = new PointF(barcodeTopLeft.X + 3 * barcodeWidth / 4 - textSize.Width / 4, barcodeTopLeft.Y + barcodeHeight - 5 * textSize.Height / 6);
				// For a twelve-character value this takes 12 − 7 = 5 characters (indexes 6 to 10).
				// This gives groups of 1, 5, 5 and 1, with index 11 placed just right of the bars.
				g.DrawString(value.Substring(6,value.Length-7), font, brush, textTopLeft);

				textTopLeft = new PointF(barcodeTopLeft.X + barcodeWidth + textSize.Width / 26, barcodeTopLeft.Y + barcodeHeight - 5 * textSize.Height / 6);
				g.DrawString(value.Substring(11,1), font, brush, textTopLeft);
			}

			// Returns the size of the whole string measured once, not the sum of the four pieces.
			return textSize;
		}

		#endregion Implementation
	}
}

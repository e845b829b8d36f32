using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Drawing;

namespace ComponentAce.Barcoding
{
    /// <summary>
    /// Five-digit add-on symbol. A value is exactly five digit elements and no check digit is
    /// printed: the check is carried only by which of two pattern sets each digit uses.
    /// </summary>
    internal class UpcSupplement5Symbology : LinearSymbology
    {
        protected const string alphabet = "0123456789";

        private SizeF textSize; // Размер текста

        /// <summary>
        /// One row per check digit 0..9 and one column per digit position; 0 or 1 picks the pattern
        /// set for that position. Every row has exactly two ones.
        /// </summary>
        protected static readonly int[][] encodings =
		{
			new int[]{1,1,0,0,0},
			new int[]{1,0,1,0,0},
			new int[]{1,0,0,1,0},
			new int[]{1,0,0,0,1},
			new int[]{0,1,1,0,0},
			new int[]{0,0,1,1,0},
			new int[]{0,0,0,1,1},
			new int[]{0,1,0,1,0},
			new int[]{0,1,0,0,1},
			new int[]{0,0,1,0,1}
		};

        /// <summary>
        /// Rows 0..9 are the digits in set 0, rows 10..19 the same digits in set 1, row 20 the
        /// start pattern and row 21 the separator. Entries index codeBar, so {4,3,0,1} is space 3,
        /// bar 2, space 1, bar 1 modules.
        /// </summary>
        private static readonly int[][] alphabetCodes =
		{
			new int[] {4,3,0,1},
			new int[] {2,3,2,1},
			new int[] {2,1,2,3},
			new int[] {0,7,0,1},
			new int[] {0,1,4,3},
			new int[] {0,3,4,1},
			new int[] {0,1,0,7},
			new int[] {0,5,0,3},
			new int[] {0,3,0,5},
			new int[] {4,1,0,3},
			new int[] {0,1,2,5},
			new int[] {0,3,2,3},
			new int[] {2,3,0,3},
			new int[] {0,1,6,1},
			new int[] {2,5,0,1},
			new int[] {0,5,2,1},
			new int[] {6,1,0,1},
			new int[] {2,1,4,1},
			new int[] {4,1,2,1},
			new int[] {2,1,0,5},
			new int[] {1,0,3},
			new int[] {0,1}
		};


		/// <summary>
		/// An even index is a space and an odd index a bar, width index/2+1 modules, so index 5 is
		/// a bar 3 modules wide. These instances are shared by every barcode drawn.
		/// </summary>
		private static readonly Bar[] codeBar = 
		{
			// 0
			new Bar(BarType.Space,1,1f,0),
			// 1
			new Bar(BarType.Bar,1,1f,0),
			// 2
			new Bar(BarType.Space,2,1f,0),
			// 3
			new Bar(BarType.Bar,2,1f,0),
			// 4
			new Bar(BarType.Space,3,1f,0),
			// 5
			new Bar(BarType.Bar,3,1f,0),
			// 6
			new Bar(BarType.Space,4,1f,0),
			// 7
			new Bar(BarType.Bar,4,1f,0)
		};



        // *************************************************************

		/// <summary>
		/// Возвращает код символа, который соответствует 
		/// элементу подмножества А для языка С
		/// </summary>
		/// <param name="symbol">Номер символа</param>
		/// <param name="encoding">Номер кодировки</param>
		/// <returns>Код элемента</returns>
		protected static int GetSymbolNumber(string symbol, int encoding)
		{
			// Digit position plus 10 per set, so "7" in set 1 gives row 17. The encoding has to be
			// 0 or 1 to stay below the start row 20.
			return UpcSupplement5Symbology.alphabet.IndexOf(symbol) + 10 * encoding;
		}

        /// <summary>
        /// Возвращает шаблон кодировки заданного элемента
        /// </summary>
        /// <param name="symbol">Код элемента</param>
        /// <returns>Шаблон кодировки элемента</returns>
        private static int[] GetSymbolCode(int symbol)
        {
            return alphabetCodes[symbol];
        }

		/// <summary>
		/// Возвращает шаблоны штрих-элементов, входящих в состав кода
		/// </summary>
		/// <param name="code">Код, включающий идентификатор значения</param>
		/// <returns>Массив штрихов-элементов</returns>
		private static Bar[] GetCodeBars(int[] code)
		{
			List<Bar> bars = new List<Bar>();
			foreach(int index in code)
			{
				// The array holds the same Bar objects as codeBar, not copies.
				bars.Add(UpcSupplement5Symbology.codeBar[index]);
			}
			return bars.ToArray();
		}

		/// <summary>
		///  Является ли символика многоразмерной?
		/// </summary>
		/// <returns>Многоразмерная<c>(true)</c> или линейная<c>(false)</c></returns>
		internal override bool IsManyWidth()
		{
			return true;
		}

        /// <summary>
        /// Возвращает тип символики
        /// </summary>
        /// <returns>Значение перечисления</returns>
        internal override SymbologyType GetSymbologyType()
		{
			return SymbologyType.UpcSupplement5;
		}

		/// <summary>
		/// Возвращает коды контрольных символов по введённому значению
		/// </summary>
		/// <param name="value">Вводимое значение</param>
		/// <returns>Коды контрольных символов</returns>
		protected override StringCollection GetChecksumValue(StringCollection value, out string checksumToDisplay)
		{
			// Nothing is appended to the value; the check digit only steers the pattern sets in
			// GetCodeSymbols.
			checksumToDisplay = string.Empty;
			return new StringCollection();
		}

		/// <summary>
		/// Each element must parse as a byte. GetCodeSymbols calls this only after InternalCanCode
		/// has accepted the value.
		/// </summary>
		private static byte[] GetDataBytes(StringCollection data)
		{
			byte[] result = new byte[data.Count];
			for (int i = 0; i < data.Count; i++)
			{
				result[i] = byte.Parse(data[i]);
			}

			return result;
		}

        /// <summary>
        /// Возвращает структуру кода из STL-кодов,
        /// соотвествующих вводимому значению
        /// </summary>
        /// <param name="value">Вводимое значение</param>
        /// <returns>Код</returns>
        protected override int[] GetCodeSymbols(StringCollection value, SymbologyOptions symbologyOptions)
        {
            if (!InternalCanCode(value, symbologyOptions))
            {
                throw new IncorrectBarcodeValueException("The current symbology cannot code this value.", GetAcceptableValuesRule());
            }

            // Добавляем обязательный символ начала кода
            List<int> result = new List<int>();
            result.Add(20);

            // Первый символ кода - проверочный символ
            byte[] data = GetDataBytes(value);
            // The result is used as a row of encodings, so it has to fall in 0..9.
            byte encodingCode = ModuloNChecksum.GetChecksum(data, 10, new byte[2] { 3, 9 }, false);

            // Переводим все символы в числовые коды
            for (int i = 0; i < value.Count; i++)
            {
                // The separator goes between digits only, so five digits give 20, d, 21, d, 21, d,
                // 21, d, 21, d, which is ten symbols.
                if (i > 0)
                {
                    result.Add(21); // Добавляем обязательный код для разделения символов
                }
                // i runs 0..4, matching the five columns of each encodings row.
                result.Add(UpcSupplement5Symbology.GetSymbolNumber(value[i], UpcSupplement5Symbology.encodings[encodingCode][i]));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Возвращает структуру штрих-элементов по введённому значению
        /// </summary>
        /// <param name="symbol">Вводимое значение (коды STL)</param>
        /// <returns>Массив штрих-элементов</returns>
        protected override Bar[] GetSymbolBars(int symbol)
        {
            // Получаем шаблон кодировки элемента
            int[] symbolCode = GetSymbolCode(symbol);

            return GetCodeBars(symbolCode);
        }

		/// <summary>
		/// An actual implementation for CanCode method.
		/// </summary>
		/// <param name="value">Value to check.</param>
		/// <returns>Does the symbology can code this value.</returns>
		protected override bool InternalCanCode(StringCollection value, SymbologyOptions symbologyOptions)
		{
			// Exactly five elements, because each encodings row has five columns and a longer
			// value would index past them.
			if(value.Count != 5)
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

		/// <summary>
		/// Рисует текст под штрих-кодом
		/// </summary>
		/// <param name="g">Где рисовать</param>
		/// <param name="barcodeTopLeft">Верхняя левая часть области, отведённой для штрих-кода</param>
		/// <param name="value">Текст для вывода</param>
		/// <param name="font">Используемый шрифт</param>
		/// <param name="textColor">Цвет текста</param>
		/// <param name="backgroundColor">Цвет заднего плана</param>
		/// <param name="barcodeWidth">Ширина области штрих-кода</param>
		/// <param name="barcodeHeight">Высота области штрих-кода</param>
		/// <returns>Размер области, занятой текстом</returns>
		protected override SizeF DrawCodeText(Graphics g, PointF barcodeTopLeft, string value, Font font, Color textColor, Color backgroundColor, float barcodeWidth, float barcodeHeight)
		{
			// Stored for DrawRow, which drops the bars by this height. The text has to be drawn
			// before the bars, or the offset comes from the previous call, or is zero on a fresh
			// instance.
			textSize = g.MeasureString(value, font);
			// Centred over the bars: with an area 100 wide and text 40 wide, the text starts 30 to
			// the right of the left edge.
			PointF textTopLeft = new PointF(barcodeTopLeft.X + (barcodeWidth - textSize.Width) / 2, barcodeTopLeft.Y);
			using (Brush brush = new SolidBrush(textColor))
				g.DrawString(value, font, brush, textTopLeft);
			return textSize;
		}

		/// <summary>
		/// Draws the bars row.
		/// </summary>
		/// <param name="g">Where to draw.</param>
		/// <param name="pos">Top left corner of the row.</param>
		/// <param name="bars">Bars to draw.</param>
		/// <param name="barWidth">Initial bar width.</param>
		/// <param name="barRatio">Bar width/height ratio.</param>
		/// <param name="height">Row height.</param>
		/// <param name="barColor">Bars color.</param>
		/// <param name="backGroundColor">Background color.</param>
		protected override void DrawRow(Graphics g, PointF pos, Bar[] bars, float barWidth, int barRatio, float height, Color barColor,Color backGroundColor)
		{
			// The bars start below the text measured in DrawCodeText.
			pos.Y += textSize.Height;
			base.DrawRow(g, pos, bars, barWidth, barRatio, height, barColor, backGroundColor);
		}

    }
}

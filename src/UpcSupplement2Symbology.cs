using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;

namespace ComponentAce.Barcoding
{
    /// <summary>
    /// Two-digit add-on. A value is exactly two digit elements; the check is carried by which
    /// pattern set each digit uses, not by an extra digit.
    /// </summary>
    internal class UpcSupplement2Symbology : LinearSymbology
    {
        protected const string alphabet = "0123456789";

		private SizeF textSize; // Размер текста

		/// <summary>
		/// The row is the two-digit number modulo 4, so only rows 0..3 occur. Each entry, 0 or 1,
		/// picks the pattern set for that digit.
		/// </summary>
		protected static readonly int[][] encodings =
		{
			new int[]{0,0},
			new int[]{0,1},
			new int[]{1,0},
			new int[]{1,1}
		};

		/// <summary>
		/// Same layout as in the five-digit add-on: rows 0..19 are digits in sets 0 and 1, row 20
		/// is the start and row 21 the separator. Entries index codeBar.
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
		/// An even index is a space and an odd index a bar, width index/2+1 modules. The instances
		/// are shared by every barcode drawn.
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
			// "4" in set 0 gives 4 and in set 1 gives 14.
			return UpcSupplement2Symbology.alphabet.IndexOf(symbol) + 10 * encoding;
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
				// Returns references to the shared codeBar objects.
				bars.Add(UpcSupplement2Symbology.codeBar[index]);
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
			return SymbologyType.UpcSupplement2;
		}

		/// <summary>
		/// Возвращает коды контрольных символов по введённому значению
		/// </summary>
		/// <param name="value">Вводимое значение</param>
		/// <returns>Коды контрольных символов</returns>
		protected override StringCollection GetChecksumValue(StringCollection value, out string checksumToDisplay)
		{
            // No check digit is added to the value.
            checksumToDisplay = string.Empty;
			return new StringCollection();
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
            byte encoding = (byte)((UpcSupplement2Symbology.alphabet.IndexOf(value[0]) * 10 + UpcSupplement2Symbology.alphabet.IndexOf(value[1])) % 4);

            // Переводим все символы в числовые коды
            result.Add(UpcSupplement2Symbology.GetSymbolNumber(value[0], UpcSupplement2Symbology.encodings[encoding][0]));
            result.Add(21); // Добавляем обязательный код для разделения символов
            result.Add(UpcSupplement2Symbology.GetSymbolNumber(value[1], UpcSupplement2Symbology.encodings[encoding][1]));

            // For "34": 34 mod 4 = 2 picks row {1,0}, so the result is 20, 13, 21, 4.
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
			// Exactly two elements; GetCodeSymbols reads only value[0] and value[1].
			if(value.Count != 2)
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
			// Kept for DrawRow, so the text has to be drawn before the bars.
			textSize = g.MeasureString(value, font);
			// Centred horizontally at the top of the barcode area.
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
			// Moves the bars below the text.
			pos.Y += textSize.Height;
			base.DrawRow(g, pos, bars, barWidth, barRatio, height, barColor, backGroundColor);
		}
    }
}

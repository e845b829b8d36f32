using System.Collections.Generic;
using System.Collections.Specialized;

namespace ComponentAce.Barcoding
{
    /// <summary>
    /// Represents the Code 39 symbology: 43 characters and * as start/stop, each of 5 bars and
    /// 4 spaces of which 3 are wide, with a narrow space between characters and no check character.
    /// </summary>
    internal class Code39Symbology : LinearSymbology
    {
        /// <summary>
        /// A character's position in this string is its index into alphabetCodes; * (43) is the start/stop.
        /// </summary>
        private const string alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%*";

        /// <summary>
        /// The widths (1 narrow, 2 wide) of each character's elements, bar first.
        /// </summary>
        private static readonly int[][] alphabetCodes =
        {
            new int[] { 1, 1, 1, 2, 2, 1, 2, 1, 1 }, // 0
            new int[] { 2, 1, 1, 2, 1, 1, 1, 1, 2 }, // 1
            new int[] { 1, 1, 2, 2, 1, 1, 1, 1, 2 }, // 2
            new int[] { 2, 1, 2, 2, 1, 1, 1, 1, 1 }, // 3
            new int[] { 1, 1, 1, 2, 2, 1, 1, 1, 2 }, // 4
            new int[] { 2, 1, 1, 2, 2, 1, 1, 1, 1 }, // 5
            new int[] { 1, 1, 2, 2, 2, 1, 1, 1, 1 }, // 6
            new int[] { 1, 1, 1, 2, 1, 1, 2, 1, 2 }, // 7
            new int[] { 2, 1, 1, 2, 1, 1, 2, 1, 1 }, // 8
            new int[] { 1, 1, 2, 2, 1, 1, 2, 1, 1 }, // 9
            new int[] { 2, 1, 1, 1, 1, 2, 1, 1, 2 }, // A
            new int[] { 1, 1, 2, 1, 1, 2, 1, 1, 2 }, // B
            new int[] { 2, 1, 2, 1, 1, 2, 1, 1, 1 }, // C
            new int[] { 1, 1, 1, 1, 2, 2, 1, 1, 2 }, // D
            new int[] { 2, 1, 1, 1, 2, 2, 1, 1, 1 }, // E
            new int[] { 1, 1, 2, 1, 2, 2, 1, 1, 1 }, // F
            new int[] { 1, 1, 1, 1, 1, 2, 2, 1, 2 }, // G
            new int[] { 2, 1, 1, 1, 1, 2, 2, 1, 1 }, // H
            new int[] { 1, 1, 2, 1, 1, 2, 2, 1, 1 }, // I
            new int[] { 1, 1, 1, 1, 2, 2, 2, 1, 1 }, // J
            new int[] { 2, 1, 1, 1, 1, 1, 1, 2, 2 }, // K
            new int[] { 1, 1, 2, 1, 1, 1, 1, 2, 2 }, // L
            new int[] { 2, 1, 2, 1, 1, 1, 1, 2, 1 }, // M
            new int[] { 1, 1, 1, 1, 2, 1, 1, 2, 2 }, // N
            new int[] { 2, 1, 1, 1, 2, 1, 1, 2, 1 }, // O
            new int[] { 1, 1, 2, 1, 2, 1, 1, 2, 1 }, // P
            new int[] { 1, 1, 1, 1, 1, 1, 2, 2, 2 }, // Q
            new int[] { 2, 1, 1, 1, 1, 1, 2, 2, 1 }, // R
            new int[] { 1, 1, 2, 1, 1, 1, 2, 2, 1 }, // S
            new int[] { 1, 1, 1, 1, 2, 1, 2, 2, 1 }, // T
            new int[] { 2, 2, 1, 1, 1, 1, 1, 1, 2 }, // U
            new int[] { 1, 2, 2, 1, 1, 1, 1, 1, 2 }, // V
            new int[] { 2, 2, 2, 1, 1, 1, 1, 1, 1 }, // W
            new int[] { 1, 2, 1, 1, 2, 1, 1, 1, 2 }, // X
            new int[] { 2, 2, 1, 1, 2, 1, 1, 1, 1 }, // Y
            new int[] { 1, 2, 2, 1, 2, 1, 1, 1, 1 }, // Z
            new int[] { 1, 2, 1, 1, 1, 1, 2, 1, 2 }, // -
            new int[] { 2, 2, 1, 1, 1, 1, 2, 1, 1 }, // .
            new int[] { 1, 2, 2, 1, 1, 1, 2, 1, 1 }, // space
            new int[] { 1, 2, 1, 2, 1, 2, 1, 1, 1 }, // $
            new int[] { 1, 2, 1, 2, 1, 1, 1, 2, 1 }, // /
            new int[] { 1, 2, 1, 1, 1, 2, 1, 2, 1 }, // +
            new int[] { 1, 1, 1, 2, 1, 2, 1, 2, 1 }, // %
            new int[] { 1, 2, 1, 1, 2, 1, 2, 1, 1 } // *
        };

        /// <summary>
        /// Narrow space, narrow bar, wide space, wide bar.
        /// </summary>
        private static readonly Bar[] codeBar =
        {
            new Bar(BarType.Space, 1, 1, 0),
            new Bar(BarType.Bar, 1, 1, 0),
            new Bar(BarType.Space, 2, 1, 0),
            new Bar(BarType.Bar, 2, 1, 0)
        };

        internal override bool IsManyWidth()
        {
            return false;
        }

        internal override SymbologyType GetSymbologyType()
        {
            return SymbologyType.Code39;
        }

        /// <summary>
        /// In the extended mode each character becomes the entries of its Full ASCII pair; the value
        /// shown stays as given.
        /// </summary>
        protected override StringCollection TransformInput(ref string value, SymbologyOptions symbologyOptions)
        {
            if (!symbologyOptions.Code39ExtendedMode)
                return base.TransformInput(ref value, symbologyOptions);
            StringCollection result = new StringCollection();
            foreach (char c in value)
                foreach (char entry in GetFullAsciiPair(c))
                    result.Add(entry.ToString());
            return result;
        }

        /// <summary>
        /// Returns the Full ASCII Code 39 characters of c; a character above 127 is returned as it is,
        /// so that it cannot be coded. Code 93 takes the same pairs.
        /// </summary>
        internal static string GetFullAsciiPair(char c)
        {
            if (c == 0) return "%U";
            if (c < 27) return "$" + (char)('A' + c - 1);
            if (c < 32) return "%" + (char)('A' + c - 27);
            if (c == ' ' || c == '-' || c == '.' || (c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || c > 127) return c.ToString();
            if (c < '0') return "/" + (char)(c + 32);
            if (c == ':') return "/Z";
            if (c < '@') return "%" + (char)('F' + c - ';');
            if (c == '@') return "%V";
            if (c < '`') return "%" + (char)('K' + c - '[');
            if (c == '`') return "%W";
            if (c < '{') return "+" + (char)(c - 32);
            return "%" + (char)('P' + c - '{');
        }

        /// <summary>
        /// Code 39 has no check character.
        /// </summary>
        protected override StringCollection GetChecksumValue(StringCollection value, out string checksumToDisplay)
        {
            checksumToDisplay = "";
            return new StringCollection();
        }

        /// <summary>
        /// Returns start, data and stop. A * in the value stands for the start/stop character, which
        /// is drawn at both ends anyway, so it is not drawn again.
        /// </summary>
        protected override int[] GetCodeSymbols(StringCollection value, SymbologyOptions symbologyOptions)
        {
            if (!InternalCanCode(value, symbologyOptions)) throw new IncorrectBarcodeValueException("The current symbology cannot code this value.", GetAcceptableValuesRule());
            List<int> result = new List<int>();
            result.Add(43);
            foreach (string symbol in value)
                if (symbol != "*")
                    result.Add(alphabet.IndexOf(symbol[0]));
            result.Add(43);
            return result.ToArray();
        }

        /// <summary>
        /// Returns the nine elements of the character followed by the narrow space between characters.
        /// </summary>
        protected override Bar[] GetSymbolBars(int symbol)
        {
            Bar[] result = new Bar[10];
            for (int i = 0; i < 9; i++)
                result[i] = codeBar[2 * (alphabetCodes[symbol][i] - 1) + (i % 2 == 0 ? 1 : 0)];
            result[9] = codeBar[0];
            return result;
        }

        /// <summary>
        /// Every entry has to be a character of the alphabet (the extended mode has already turned
        /// ASCII into such entries).
        /// </summary>
        protected override bool InternalCanCode(StringCollection value, SymbologyOptions symbologyOptions)
        {
            foreach (string symbol in value)
                if (alphabet.IndexOf(symbol[0]) < 0)
                    return false;
            return true;
        }
    }
}

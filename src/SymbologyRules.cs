/*
 * Holds a readable description of acceptable input for each supported symbology, one string per
 * entry in a static array. The texts agree with the shown InternalCanCode overrides. For example,
 * UPC-A needs twelve digits, ISBN thirteen, and UPC Supplement 2 two.
 */
using System.Linq;

namespace ComponentAce.Barcoding
{
    internal static class SymbologyRules
    {
        /// <summary>
        /// The 22 entries follow their own order, with Codabar second and Code93 fourth, which is
        /// not the case order in SymbologyFactory. Any code that picks a rule by position must
        /// follow this array, and inserting or moving an entry shifts every later index. The ISBN
        /// text names thirteen digits, although IsbnSymbology's TransformInput also takes nine or
        /// ten and prefixes 978.
        /// </summary>
        internal static string[] BarcodeAcceptableValuesRules = new string[] 
        {
            "Plessey symbology can encode only digits and letters from A to F.",
            "Codabar symbology can code only strings of the following characters: 0123456789-$:/.+ABCD",
            "Code39 symbology can encode only strings of the following characters: 0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%*. If the extended mode is used (SymbologyOptions.Code39ExtendedMode=true) the symbology can encode full ASCII table.",
            "Code93 symbology can encode only strings of the following characters: 0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%*. If the extended mode is used (SymbologyOptions.Code93ExtendedMode=true) the symbology can encode full ASCII table.",
            "Industrial 2 of 5 symbology can encode digits only.",
            "Code128 symbology can encode different subsets of ASCII table depending on the used alphabet (SymbologyOptions.Code128Alphabet).",
            "Interleaved 2 of 5 symbology can encode digits only.",
            "EAN 13 symbology can encode only strings of digits with the length of 13 characters (12 data digits and the checksum digit).",
            "EAN 8 symbology can encode only strings of digits with the length of 8 characters (7 data digits and the checksum digit).",
            "EAN 99 symbology can encode only strings of digits with the length of 13 characters (12 data digits and the checksum digit). The first two digits have to be '99'",
            "GS1-128 symbology can encode ASCII table.",
            "UPC-A symbology can encode strings of digits only with the length of 12 characters (11 data characters and the checksum digit).",
            "UPC-E symbology can encode strings of digits only with the length of 8 (7 data characters and the checksum digit) or 12 characters (in this case this value is automatically transformed into UPC-E barcode value).",
            "ISBN symbology can encode only strings of digits with the length of 13 characters (12 data digits and the checksum digit).",
            "JAN-13 symbology can encode only strings of digits with the length of 13 characters (12 data digits and the checksum digit). The first two digits have to be '49'",
            "ITF 14 symbology can encode strings of digits only.",
            "MSI symbology can encode strings of digits only.",
            "Code 11 symbology can encode strings of digits only.",
            "UPC Supplement 2 symbology can encode strings of digits only with the length of 2 characters.",
            "UPC Supplement 5 symbology can encode strings of digits only with the length of 5 characters.",
            "Telepen symbology can encode full ASCII table.",
            "Pharmacode can encode numbers from 3 to 131070."
        };


    }
}

/*
 * Maps a SymbologyType value to a new encoder object. CreateSymbology switches on the enum and
 * builds the matching class, returning it through the common Symbology base type. Each call
 * constructs a separate instance, so objects returned by different calls share no state.
 */
using ComponentAce.Barcoding;
using ComponentAce.Barcoding.GS1;

namespace ComponentAce.Barcoding
{
	/// <summary>
	/// Created symbologies.
	/// </summary>
	internal static class SymbologyFactory
	{
		/// <summary>
		/// Creates a symbology.
		/// </summary>
		/// <param name="symbologyType">Symbology type.</param>
		/// <returns>Symbology object.</returns>
		internal static Symbology CreateSymbology(SymbologyType symbologyType)
		{
			// Twenty-two values have cases. ISBN and UPC_A get their own subclasses of
			// Ean13Symbology, so their own length checks, transformation and text layout apply
			// rather than plain EAN-13 behaviour.
			switch(symbologyType)
			{
				case SymbologyType.Plessey:
					return new PlesseySymbology();
				case SymbologyType.Code39:
					return new Code39Symbology();
				case SymbologyType.Industrial2Of5:
					return new Industrial2Of5Symbology();
				case SymbologyType.Codabar:
					return new CodabarSymbology();
				case SymbologyType.Code128:
					return new Code128Symbology();
				case SymbologyType.Interleaved2Of5:
					return new Interleaved2Of5Symbology();
				case SymbologyType.EAN13:
                    return new Ean13Symbology();
				case SymbologyType.EAN8:
					return new EAN8Symbology();
				case SymbologyType.EAN99:
					return new Ean99Symbology();
                case SymbologyType.GS1_128:
                    return new GS1_128Symbology();
                case SymbologyType.UPC_A:
                    return new UPC_ASymbology();
                case SymbologyType.UPC_E:
                    return new UPC_ESymbology();
                case SymbologyType.ISBN:
                    return new IsbnSymbology();
                case SymbologyType.JAN_13:
                    return new Jan13Symbology();
                case SymbologyType.ITF_14:
                    return new Itf14Symbology();
                case SymbologyType.Code93:
                    return new Code93Symbology();
                case SymbologyType.MSI:
                    return new MsiSymbology();
                case SymbologyType.Code11:
                    return new Code11Symbology();
                case SymbologyType.UpcSupplement2:
                    return new UpcSupplement2Symbology();
                case SymbologyType.UpcSupplement5:
                    return new UpcSupplement5Symbology();
                case SymbologyType.Telepen:
                    return new TelepenSymbology();
                case SymbologyType.Pharmacode:
                    return new PharmacodeSymbology();
				default:
					// Any value not listed yields null instead of an exception, so a caller must
					// check the result before using it.
					return null;
			}
		}
	}
}

namespace ComponentAce.Barcoding
{
    /// <summary>
    /// Use to Set checksum Algorithm of the symbology
    /// </summary>
    public enum CodabarChecksumAlgorithm 
    { 
        /// <summary>
        /// Checksum alogorithm will be based on Modulo 9.
        /// </summary>
        Modulo9,

        /// <summary>
        /// Checksum alogorithm will be based on AIIM Check Digit.
        /// </summary>
        AiimCheckDigit
    }
}

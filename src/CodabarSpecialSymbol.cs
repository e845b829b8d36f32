namespace ComponentAce.Barcoding
{
    /// <summary>
    /// Special symbols of codabar based barcodes.
    /// </summary>
    public enum CodabarSpecialSymbol 
    { 
        /// <summary>
        /// Special symbol A.
        /// </summary>
        A = 16, 
        
        /// <summary>
        /// Special symbol B.
        /// </summary>
        B, 
        
        /// <summary>
        /// Special symbol C.
        /// </summary>
        C, 
        
        /// <summary>
        /// Special symbol D.
        /// </summary>
        D 
    }
}

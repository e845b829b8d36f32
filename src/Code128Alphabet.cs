namespace ComponentAce.Barcoding
{
    /// <summary>
    /// Alphabet for Code128 barcode.
    /// </summary>
    public enum Code128Alphabet
    {
        /// <summary>
        /// Alphabet will be set automatically.
        /// </summary>
        Auto,
        
        /// <summary>
        /// Alphabet A.
        /// </summary>
        A, 
        
        /// <summary>
        /// Alphabet B.
        /// </summary>
        B, 
        
        /// <summary>
        /// Alphabet C.
        /// </summary>
        C
    }
}

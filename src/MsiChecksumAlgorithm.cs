namespace ComponentAce.Barcoding
{
    /// <summary>
    /// Use to Set checksum Algorithm of the symbology
    /// </summary>
    public enum MsiChecksumAlgorithm 
    { 
        /// <summary>
        /// Checksum alogorithm will be based on Modulo 10.
        /// </summary>
        Modulo10, 
        
        /// <summary>
        /// Checksum alogorithm will be based on Modulo 11 IBM.
        /// </summary>
        Modulo11IBM, 
        
        /// <summary>
        /// Checksum alogorithm will be based on Modulo 11 NCR.
        /// </summary>
        Modulo11NCR, 
        
        /// <summary>
        /// Checksum algorithm will be based on Modulo 10(Modulo 10).
        /// </summary>
        Modulo1010, 
        
        /// <summary>
        /// Checksum algorithm will be based on Modulo 11(Modulo 10) IBM.
        /// </summary>
        Modulo1110IBM, 
        
        /// <summary>
        /// Checksum algorithm will be based on Modulo 11(Modulo 10) NCR.
        /// </summary>
        Modulo1110NCR
    }
}

namespace ComponentAce.Barcoding
{
    /// <summary>
    /// Use to address symbology.
    /// </summary>
    public enum SymbologyType
    {
        Plessey,
        Codabar,
        Code39,
        Code93,
        Industrial2Of5,
        Code128,
        Interleaved2Of5,
        EAN13,
        EAN8,
        EAN99,
        GS1_128,
        UPC_A,
        UPC_E,
        ISBN,
        JAN_13,
        ITF_14,
        MSI,
        Code11,
        UpcSupplement2,
        UpcSupplement5,
        Telepen,
        Pharmacode,
    }

    /// <summary>
    /// Use to set rotation angle.
    /// </summary>
    public enum RotationAngle
    {
        /// <summary>
        /// Zero degree.
        /// </summary>
        Angle0 = 0,

        /// <summary>
        /// 90 degree
        /// </summary>
        Angle90 = 90,

        /// <summary>
        /// 180 degree
        /// </summary>
        Angle180 = 180,

        /// <summary>
        /// 270 degree
        /// </summary>
        Angle270 = 270,
    }

    /// <summary>
    /// Use to set sizing type of symbology.
    /// </summary>
    public enum SizingType 
    { 
        /// <summary>
        /// Size based sizing type.
        /// </summary>
        SizeBased, 
        
        /// <summary>
        /// X dimension based sizing type.
        /// </summary>
        XDimensionBased 
    }
}

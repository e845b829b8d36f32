namespace ComponentAce.Barcoding
{
    /// <summary>
    /// Represents a bar or a space of a pattern.
    /// </summary>
    internal class Bar
    {
        /// <summary>
        /// Creates a Bar instance.
        /// </summary>
        /// <param name="type">Bar type.</param>
        /// <param name="width">Bar width.</param>
        internal Bar(BarType type, int width, float height, float topIndent)
        {
            // Width is in modules relative to the base bar width. The symbology tables use widths
            // 1 to 4, height 1 and indent 0.
            this.type = type;
            this.width = width;
            this.height = height;
            this.topIndent = topIndent;
        }

        /// <summary>
        /// The properties are settable, and symbologies hand out the same Bar objects from static
        /// tables, so a change made here alters every later barcode that uses that element.
        /// </summary>
        private BarType type;

        /// <summary>
        /// Gets/sets the bar type.
        /// </summary>
        internal BarType BarType
        {
            get { return type; }
            set { type = value; }
        }

        private int width;
        private float height;
        private float topIndent;

        public float RelativeHeight
        {
            get { return height; }
            set { height = value; }
        }

        public float TopIndent
        {
            get { return topIndent; }
            set { topIndent = value; }
        }

        /// <summary>
        /// Gets/sets the bar relative width.
        /// </summary>
        public int RelativeWidth
        {
            get { return width; }
            set { width = value; }
        }
    }
}

namespace VelleLio.Common
{
    /// <summary>
    /// Segment state. Define who are translated, proofed, etc
    /// </summary>
    public enum SegmentState
    {
        /// <summary>
        /// Not translated yet
        /// </summary>
        NotTranslated = 0,
        /// <summary>
        /// Prewritted (with help of TM or CAT tools)
        /// </summary>
        Pretranslated,
        /// <summary>
        /// Translated
        /// </summary>
        Translated,
        /// <summary>
        /// Checked
        /// </summary>
        Proofread,
        /// <summary>
        /// Work done
        /// </summary>
        SignedOff
    }
}

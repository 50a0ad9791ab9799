namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Describes the type of binding made.
    /// </summary>
    public enum BindingMode
    {
        /// <summary>
        /// Implicit values are 0, 1 and 2 in declaration order, so reordering changes them.
        /// </summary>
        OneWay,
        TwoWay,
        OneTime
    }
}

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Selects the root of a binding path: the ViewModel keyword or the Self keyword.
    /// </summary>
    public enum ObjectExpressionKind
    {
        /// <summary>
        /// Corresponds to items bounded off the ViewModel via the ViewModel keyword. i.e. ViewModel.Property.Value
        /// </summary>
        ViewModel,

        /// <summary>
        /// Corresponds to self bound items via the Self keyword. i.e. Self.Property.Value
        /// </summary>
        Self,
    }
}

namespace TELLAVEL.Turbo.Design
{
    /// <summary>
    /// Determines the scope of controls listed in collection of controls dialog.
    /// </summary>
    public enum ControlIdListingScope
    {
        /// <summary>
        /// No scope defined.
        /// </summary>
        None = 0,

        /// <summary>
        /// Local controls.
        /// </summary>
        Local = 1,

        /// <summary>
        /// Global controls.
        /// </summary>
        Global = 2,

        /// <summary>
        /// Both local and global controls are listed.
        /// </summary>
        Both = 3
    }
}

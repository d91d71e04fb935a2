namespace TELLAVEL.DotNetUtils
{
    /// <summary>
    ///   Sort order
    /// </summary>
    public enum SortDirection
    {
        /// <summary>
        ///   Ascending sorting 
        /// </summary>
        Ascending,

        /// <summary>
        ///   Descending sorting
        /// </summary>
        Descending
    }
}

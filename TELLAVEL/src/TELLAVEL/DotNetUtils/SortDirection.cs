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

    public static class _SortDirectionExtensions
    {
        /// <summary>
        ///   The other direction
        /// </summary>
        public static SortDirection Reverse(this SortDirection direction)
        {
            return direction == SortDirection.Ascending ? SortDirection.Descending : SortDirection.Ascending;
        }
    }
}

namespace TELLAVEL.Turbo.Controls
{
    /// <summary>
    /// Specifies the sorting mode of a repeater column
    /// </summary>
    public enum RepeaterSortingMode
    {
        /// <summary>
        /// The server and client will attempt to sort the column automatically
        /// </summary>
        Automatic = 0,

        /// <summary>
        /// The sorting will always be done sorted only through the server
        /// </summary>
        ServerOnly = 1
    }
}

namespace TELLAVEL.Turbo.Controls
{
    /// <summary>
    ///The specified sorting mode. to indicate the sorting behavior
    ///of the <see cref="TELLAVEL.Turbo.Controls.GridView"/> and <see cref="TELLAVEL.Turbo.Controls.GridViewColumn"/>.
    ///</summary>
    public enum SortingMode
    {
        /// <summary>
        ///Indicates that the GridView component automatically handles sorting when the user clicks a column.
        ///</summary>
        Automatic = 0,
        /// <summary>
        /// Indicates that sorting is left to the server instead of the grid sorting on column
        /// clicks.
        /// </summary>
        ServerOnly = 1
    }
}

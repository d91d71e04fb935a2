using System.Web.UI;

namespace TELLAVEL
{
    /// <summary>
    /// Adds attributes to a writer.
    /// </summary>
    public interface IAttributeAdder
    {
        /// <summary>
        /// Adds attributes to the specified writer.
        /// </summary>
        /// <param name="writer">HTML writer.</param>
        void AddAttributes(HtmlTextWriter writer);
    }
}

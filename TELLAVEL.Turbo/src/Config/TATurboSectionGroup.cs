/*
 * Declares an empty configuration section group that adds nothing to ConfigurationSectionGroup.
 */
using System.Configuration;

namespace TELLAVEL.Turbo.Config
{
    public class TATurboSectionGroup : ConfigurationSectionGroup
    {
    }
}

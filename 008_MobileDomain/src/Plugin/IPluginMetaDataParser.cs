/*
 * Parses a metadata string, and the out value is non-null whenever TryParse returns true.
 */
using System.Diagnostics.CodeAnalysis;

namespace Mobile.Domain.Plugin
{
    public interface IPluginMetaDataParser
    {
        bool TryParse(string pluginMetaData, [NotNullWhen(true)] out IPluginMetaDataInfo? pluginMetaDataInfo);
    }
}

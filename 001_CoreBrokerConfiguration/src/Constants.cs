/*
 * Shared default numbers plus the ImmutableSimplifiedName pattern. The pattern accepts one or more
 * letters, digits, hyphens or whitespace and nothing else, and the translator uses it.
 */
namespace Core.BrokerConfiguration;

public static class Constants
{
    public const int DefaultCrossBrokerTypeValue = 0;
    public const int DefaultBlotterItemsPerRequest = 5;
    public const int DefaultItemsLeftCountToLoadMore = 2;
    public const string ImmutableSimplifiedNamePattern = @"^[-a-zA-Z0-9\s]+$";
    public const int DefaultMinSdkVersion = 24; // minSDKLevel from ~/Source/xmlConfigs/xamarinandroid/AndroidManifest.xls
}

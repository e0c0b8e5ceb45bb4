/*
 * Resolves a fresh broker-configuration service from an ExportContainer built over the assembly
 * that defines IBrokerConfiguration, then feeds it JSON text with a platform flag. Each
 * TranslateAsync call returns a tuple of broker entries and warning strings, and both parts are
 * asserted: a complete file read with isAndroid true and false, then a file whose names are
 * missing, an empty object, and truncated JSON.
 */
using System.Text.Json;
using Core.BrokerConfiguration;
using Core.Container;

namespace Core.BrokerConfiguration.Tests;

public class BrokerConfigurationJsonTests
{
    private static IDeserializeAndTranslateBrokerConfigurationJsonService CreateService() =>
        new ExportContainer([typeof(IBrokerConfiguration).Assembly]).Resolve<IDeserializeAndTranslateBrokerConfigurationJsonService>();

    [Fact]
    public async Task A_good_file_is_read_and_translated_for_the_platform()
    {
        const string json = """
            {
              "comparableVersionNumber": 3,
              "brokers": {
                "demo": {
                  "BrokerInfo": { "name": "Demo Broker", "immutablesimplifiedname": "Demo Broker 1", "website": "https://broker.test" },
                  "NetworkInfo": { "plantid": "plant-1", "proxylisturl": "https://proxies.test/list" },
                  "Mobile": { "iscopyenabled": true },
                  "MobileAndroid": { "isbottommenuenabled": true, "isblotterenabled": true },
                  "MobileTouch": { "isbottommenuenabled": false, "isblotterenabled": true }
                }
              }
            }
            """;

        var (android, androidWarnings) = await CreateService().TranslateAsync(json, isAndroid: true);
        var (ios, iosWarnings) = await CreateService().TranslateAsync(json, isAndroid: false);

        var broker = Assert.Single(android);
        Assert.Equal("plant-1", broker.PlantId);
        Assert.Equal("Demo Broker 1", broker.ImmutableSimplifiedName);
        Assert.True(broker.IsCopyEnabled);
        // The JSON has no value for this, so 72 comes from the translation's own default.
        Assert.Equal(72, broker.CopyStrategyProviderLastDealHours);
        Assert.Empty(androidWarnings);
        // With isAndroid false, the bottom menu is off, as in the MobileTouch section. The Android
        // read above took true from MobileAndroid.
        Assert.False(Assert.Single(ios).IsBottomMenuEnabled);
        // The same input gives no warnings for Android but exactly one for the other platform.
        Assert.Single(iosWarnings);
    }

    [Fact]
    public async Task Missing_names_give_warnings_and_a_malformed_file_throws()
    {
        var (brokers, warnings) = await CreateService().TranslateAsync("""{ "brokers": { "x": { } } }""", isAndroid: true);

        Assert.Equal(string.Empty, Assert.Single(brokers).Name);
        // Assert.Equal compares the sequences in order, so the order of these warnings is checked
        // too. An absent name yields both the null and the invalid-chars warning.
        Assert.Equal(
            ["NetworkInfo.PlantId is null", "BrokerInfo.Name is null", "ImmutableSimplifiedName is null", "ImmutableSimplifiedName has invalid chars"],
            warnings);
        Assert.Equal(["Brokers are empty"], (await CreateService().TranslateAsync("{}", isAndroid: true)).Item2);
        // Truncated JSON throws a JsonException or a subtype of it, as ThrowsAnyAsync allows,
        // rather than giving a warning.
        await Assert.ThrowsAnyAsync<JsonException>(() => CreateService().TranslateAsync("{ \"brokers\": ", isAndroid: true));
    }
}

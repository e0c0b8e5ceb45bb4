/*
 * Looks up the contact information section in broker GUI settings, for the broker name fixed in
 * the build configuration. Settings downloaded for that broker are preferred once their
 * initialization task has completed. Embedded cross-broker settings are used only when no
 * downloaded settings exist or they are empty. A missing section is logged as a developer error
 * and returned as null.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.GuiSettings;

namespace Mobile.Domain.Broker;

[Export(typeof(IBrokerContactInfoProvider))]
public class BrokerContactInfoProvider : IBrokerContactInfoProvider
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BrokerContactInfoProvider));

    private readonly ILocalGuiSettingsSectionsProvider? _downloadedGuiSettings;

    private readonly IEmbeddedCrossBrokerGuiSettingsStorage _embeddedCrossBrokerGuiSettingsStorage;

    private readonly string _immutableSimplifiedBrokerName;

    public BrokerContactInfoProvider(
        IEmbeddedCrossBrokerGuiSettingsStorage embeddedCrossBrokerGuiSettingsStorage,
        ILocalCrossBrokerGuiSettingsStorage downloadedGuiSettingsStorage,
        IBuildConfiguration buildConfiguration)
    {
        _embeddedCrossBrokerGuiSettingsStorage = embeddedCrossBrokerGuiSettingsStorage;
        _immutableSimplifiedBrokerName = buildConfiguration.OriginalImmutableSimplifiedName;

        // Resolved once at construction; the value can be null, and GetContactInformation handles
        // that case throughout.
        _downloadedGuiSettings =
            downloadedGuiSettingsStorage.GetSettingsSectionsProviderForBroker(_immutableSimplifiedBrokerName);
    }

    public async Task<ContactInformation?> GetContactInformation()
    {
        if (_downloadedGuiSettings != null)
        {
            // Awaited before IsEmpty or GetSection is read, so both see the provider after its
            // initialization task has finished.
            await _downloadedGuiSettings.InitializationTask();
        }

        ContactInformation? result = null;

        // Non-empty downloaded settings win even when they lack the section; the result is then
        // null, and the embedded storage is not consulted.
        if (_downloadedGuiSettings?.IsEmpty == false)
        {
            result = _downloadedGuiSettings?.GetSection(typeof(ContactInformation)) as ContactInformation;
        }
        else if (_embeddedCrossBrokerGuiSettingsStorage.TryGetGuiSectionsProvider(
                     _immutableSimplifiedBrokerName, out var guiSettingsSectionsProvider))
        {
            result = guiSettingsSectionsProvider
                ?.GetSection(typeof(ContactInformation)) as ContactInformation;
        }

        if (result == null)
        {
            _logger.DevError($"Could not find {nameof(ContactInformation)} section for broker " +
                             _immutableSimplifiedBrokerName);
        }

        return result;
    }
}

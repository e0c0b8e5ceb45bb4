/*
 * Backs a platform-deactivated screen with the broker name from the build configuration, a
 * localized title, an analytics screen id and contact information loaded in the background. The
 * constructor wraps InitializeAsync in a singular async operation and starts it at once, so
 * ContactInformation has no value until the provider's task completes. The result is then written
 * through a thread-safe field, and the property name given to its setter identifies the changed
 * property for bound views.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Core.Tools.Cancellation;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Async;
using Mobile.Domain.Broker;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using System.Threading.Tasks;

namespace Mobile.ViewModels.PlatformDeactivatedPage;

[Export(InstanceKind.Factory, typeof(IPlatformDeactivatedViewModel), typeof(PlatformDeactivatedViewModel))]
public class PlatformDeactivatedViewModel : ViewModel, IPlatformDeactivatedViewModel
{
    private readonly IBrokerContactInfoProvider _brokerContactInfoProvider;
    /// <summary>
    /// Holds the contact information once loading has finished and is written only by
    /// InitializeAsync.
    /// </summary>
    private readonly IThreadSafeField<ContactInformation?> _contactInformationField;
    private readonly ISingularAsyncOperation _initializeOperation;

    public PlatformDeactivatedViewModel(
        ISingularAsyncOperationFactory singularAsyncOperationFactory,
        IBrokerContactInfoProvider brokerContactInfoProvider,
        IBuildConfiguration buildConfiguration)
    {
        _brokerContactInfoProvider = brokerContactInfoProvider;

        BrokerName = buildConfiguration.OriginalBrokerName;
        
        _initializeOperation = 
            singularAsyncOperationFactory.Create(nameof(PlatformDeactivatedViewModel), InitializeAsync);

        // Created before Start below, because InitializeAsync writes through this field and may
        // run as soon as the operation starts.
        _contactInformationField = ThreadSafeFields.CreateMutable<ContactInformation?>(this);
        
        _initializeOperation.Start();
    }
    
    public string BrokerName { get; }

    public ContactInformation? ContactInformation
    {
        get => _contactInformationField.Get();
        private set => _contactInformationField.Set(value, nameof(ContactInformation));
    }

    public string Title => MobileStrings.PlatformDeactivated;
    public string AnalyticScreenId => "PlatformDeactivated";

    private async Task InitializeAsync(IPublicCancellationToken cancellationToken)
    {
        // The provider's result is stored as returned, including null.
        ContactInformation = await _brokerContactInfoProvider.GetContactInformation();
    }

    /// <summary>
    /// Releases the field and the background operation before the base class disposes the rest.
    /// </summary>
    public override void Dispose()
    {
        _contactInformationField.Dispose();
        _initializeOperation.Dispose();
        base.Dispose();
    }
}

/*
 * Tracks the plant status of the account currently selected for copying. It recomputes in the
 * constructor and whenever the selected account changes. Each recomputation sets the stored value
 * and calls Invalidate, so listeners are notified even when the result is null. No selected
 * account, a cancelled instance token or a missing status all produce null; otherwise the status
 * fetched for the account's plant id is stored. Dispose unsubscribes and cancels the token shared
 * by every fetch.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Mobile.Domain.Copy;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.ValueSources;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Copy.PlantStatuses
{
    [Export(InstanceKind.PerDependency, typeof(ISelectedAccountPlantStatusValueSource))]
    public class SelectedAccountPlantStatusValueSource : AbstractValueSource<PlantStatus?>, ISelectedAccountPlantStatusValueSource
    {
        private readonly IPrivateCancellationToken _instanceCancellationToken;
        private readonly IPlantStatusProvider _plantStatusProvider;
        private readonly ISelectedAccountProvider _selectedAccountProvider;
        private PlantStatus? _value;

        public SelectedAccountPlantStatusValueSource(ISelectedAccountProvider selectedAccountProvider, IPlantStatusProvider plantStatusProvider, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        {
            _selectedAccountProvider = selectedAccountProvider;
            _plantStatusProvider = plantStatusProvider;
            _instanceCancellationToken = privateCancellationTokenFactory.Create();

            _selectedAccountProvider.SelectedAccountChanged += CalculateValueAsync;
            CalculateValueAsync();
        }

        public override PlantStatus? Value => _value;

        private async void CalculateValueAsync()
        {
            // With nothing selected the value is cleared at once, without a request.
            if (_selectedAccountProvider.SelectedAccount == null)
            {
                _value = null;
                Invalidate();

                return;
            }

            var plantStatus = await _plantStatusProvider.GetPlantStatusAsync(_selectedAccountProvider.SelectedAccount.PlantId, _instanceCancellationToken.PublicToken).HandleCancellationForValueTypeResult();

            // Checking the token after the await stops a disposed instance from storing a fetched
            // status; it stores null instead.
            if (_instanceCancellationToken.IsCanceled || !plantStatus.HasValue)
            {
                _value = null;
                Invalidate();
                return;
            }

            _value = plantStatus;
            Invalidate();
        }

        public void Dispose()
        {
            _selectedAccountProvider.SelectedAccountChanged -= CalculateValueAsync;
            _instanceCancellationToken.Cancel();
        }
    }
}

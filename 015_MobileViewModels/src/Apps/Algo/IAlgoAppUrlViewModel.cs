using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.ViewModels.Apps.Algo
{
    /// <summary>
    /// The address shown by the algo web app. CurrentUrl is written by the app (base address or an
    /// algorithm's page) and by the web view as the user browses; every change raises
    /// CurrentUrlChanged with the new address.
    /// </summary>
    public interface IAlgoAppUrlViewModel : INotifyPropertyChanged, IDisposable
    {
        string CurrentUrl { get; set; }

        /// <summary>
        /// True while the address was set to an algorithm's page by InitializeAsync.
        /// </summary>
        bool IsUrlWithAlgorithmSet { get; }

        event Action<string> CurrentUrlChanged;

        /// <summary>
        /// Raised when the app loads an address of its own, so the web view history before it is
        /// dropped.
        /// </summary>
        event Action HistoryResetRequested;

        /// <summary>
        /// Loads the base address of the algo app.
        /// </summary>
        void SetBaseUrl();

        /// <summary>
        /// Loads the page of one algorithm once the address service is ready.
        /// </summary>
        Task InitializeAsync(long algorithmId, IPublicCancellationToken cancellationToken);
    }
}

/*
 * A single shared service that gives the CId screens access to the persisted authentication
 * memento. The memento is loaded lazily on first access. WasLoggedIn writes raise
 * WasLoggedInUpdated and log when set to true. InitialWasLoggedIn keeps the stored WasLoggedIn
 * value from the first time any of the WasLoggedIn members is used, so it reports the state from
 * before any write in this session.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Authentication;

namespace Mobile.ViewModels.CId;

[Export(typeof(ICIdAuthenticationViewModelMementoService), InstanceKind.SingleInstance)]
public sealed class CIdAuthenticationViewModelMementoService(Lazy<CIdAuthenticationViewModelMemento> cIdAuthenticationViewModelMemento)
    : ICIdAuthenticationViewModelMementoService
{
    private readonly Lazy<CIdAuthenticationViewModelMemento> _cIdAuthenticationViewModelMemento = cIdAuthenticationViewModelMemento;
    private readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CIdAuthenticationViewModelMementoService));
    /// <summary>
    /// This is null until the first WasLoggedIn or InitialWasLoggedIn access fills it, and it never
    /// changes after that.
    /// </summary>
    private bool? _initialWasLoggedIn;

    public string EmailOrCtid
    {
        get => _cIdAuthenticationViewModelMemento.Value.EmailOrCtid;
        set => _cIdAuthenticationViewModelMemento.Value.EmailOrCtid = value;
    }

    public event Action WasLoggedInUpdated;

    public bool WasLoggedIn
    {
        get
        {
            InitializeInitialWasLoggedInIfNeeded();
            return _cIdAuthenticationViewModelMemento.Value.WasLoggedIn;
        }

        set
        {
            // The snapshot is taken before the write. For example, a stored false followed by
            // setting true still leaves InitialWasLoggedIn false.
            InitializeInitialWasLoggedInIfNeeded();

            _cIdAuthenticationViewModelMemento.Value.WasLoggedIn = value;
            // The event is raised on every set, even when the value does not change.
            WasLoggedInUpdated.Raise();

            if (value)
            {
                _logger.Info("QA: User was logged in");
            }
        }
    }

    public bool InitialWasLoggedIn
    {
        get
        {
            InitializeInitialWasLoggedInIfNeeded();
            // Comparing with true turns the nullable snapshot into a plain bool.
            return _initialWasLoggedIn == true;
        }
    }

    public long? PhoneOwnerId
    {
        get => _cIdAuthenticationViewModelMemento.Value.PhoneOwnerId;
        set => _cIdAuthenticationViewModelMemento.Value.PhoneOwnerId = value;
    }

    public string PhoneNumber
    {
        get => _cIdAuthenticationViewModelMemento.Value.PhoneNumber;
        set => _cIdAuthenticationViewModelMemento.Value.PhoneNumber = value;
    }

    private void InitializeInitialWasLoggedInIfNeeded()
    {
        if (_initialWasLoggedIn == null)
        {
            _initialWasLoggedIn = _cIdAuthenticationViewModelMemento.Value.WasLoggedIn;
        }
    }
}

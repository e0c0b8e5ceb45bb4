/*
 * Exposes login state backed by a persisted memento. Each setter changes the memento only when the
 * value actually differs, then saves it through the lazily resolved persistence service, then
 * raises its change events. The save is started and not awaited, so the events can fire before it
 * finishes.
 */
using System.Diagnostics.CodeAnalysis;
using Core.Tools.Extensions;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication;

/// <summary>
/// Keeps the account-server login state. The auto-login flag and the tokens live in
/// CIdLoginMemento and are saved on every change; the user profile is kept in memory only.
/// </summary>
[Export(InstanceKind.Single, typeof(ICIdLoginService), typeof(ICIdLoginPersistenceService))]
public class CIdLoginService : ICIdLoginService, ICIdLoginPersistenceService
{
    private readonly CIdLoginMemento _memento;
    /// <summary>
    /// The persistence service is resolved lazily on the first save, not at construction.
    /// </summary>
    private readonly Lazy<IPersistenceService> _persistenceServiceLazy;

    public CIdLoginService(CIdLoginMemento memento, Lazy<IPersistenceService> persistenceServiceLazy)
    {
        _memento = memento;
        _persistenceServiceLazy = persistenceServiceLazy;
    }

    public bool IsAutoLoginNeeded
    {
        get => _memento.IsAutoLoginNeeded;
        set
        {
            if (_memento.IsAutoLoginNeeded == value)
            {
                return;
            }

            _memento.IsAutoLoginNeeded = value;
            Save();
            IsAutoLoginNeededChanged?.Invoke();
            // Both events are raised for one change because IsAutoLoginNeededOnStart reads the
            // same memento value.
            IsAutoLoginNeededOnStartChanged?.Invoke();
        }
    }

    public string? AuthToken
    {
        get => _memento.AuthToken;
        set
        {
            if (_memento.AuthToken == value)
            {
                return;
            }

            _memento.AuthToken = value;
            Save();
            AuthTokenChanged?.Invoke();
            // AuthTokensChanged fires when either token changes; AuthTokenChanged fires only for
            // this one.
            AuthTokensChanged?.Invoke();
        }
    }

    public string? InAppToken
    {
        get => _memento.InAppToken;
        set
        {
            if (_memento.InAppToken == value)
            {
                return;
            }

            _memento.InAppToken = value;
            Save();
            AuthTokensChanged?.Invoke();
        }
    }

    public ICIdUserProfile? UserProfile { get; set; }

    /// <summary>
    /// This reads the same memento flag as IsAutoLoginNeeded, so the two properties always return
    /// the same value.
    /// </summary>
    public bool IsAutoLoginNeededOnStart => _memento.IsAutoLoginNeeded;

    public event Action IsAutoLoginNeededChanged;

    public event Action AuthTokenChanged;

    public event Action IsAutoLoginNeededOnStartChanged;

    public event Action? AuthTokensChanged;

    public bool TryGetAuthToken([NotNullWhen(true)] out string? authToken)
    {
        authToken = _memento.AuthToken;
        // An empty token counts as absent, the same as null.
        return !string.IsNullOrEmpty(authToken);
    }

    public bool TryGetInAppToken(out string? inAppToken)
    {
        inAppToken = _memento.InAppToken;
        return !string.IsNullOrEmpty(inAppToken);
    }

    private void Save()
    {
        // The save task is not awaited, so the setter returns and raises its events without
        // waiting for the save to finish.
        _persistenceServiceLazy.Value.SaveMementoAsync<CIdLoginMemento>().IgnoreResult();
    }
}

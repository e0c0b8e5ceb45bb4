/*
 * Picks the memento of type T that belongs to the currently logged-in user out of a per-user store
 * and republishes it when a different user logs in. At construction and on each LoggedIn event it
 * resolves the user's entry, creating one if needed, and records it as the store's default item.
 * Derived services read MementoForCurrentUser and react in OnMementoForCurrentUserChanged. Dispose
 * must be called to unsubscribe from the connection provider.
 */
using Mobile.Domain.Connection;
using Mobile.Domain.Persistence.Initialization;
using System;

namespace Mobile.Domain.Persistence
{
    public abstract class PerCtidPersistenceServiceBase<T> : IDisposable
        where T : class, new()
    {
        private readonly ICIdMainConnectionStatusProvider _cIdMainConnectionStatusProvider;
        private readonly IMementoFactory _mementoFactory;
        private readonly PerCtidMementoBase<T> _perCtidMemento;
        /// <summary>
        /// Id of the user whose memento was last selected; stays null until a logged-in user has
        /// been seen.
        /// </summary>
        private long? _userId;

        /// <summary>
        /// Starts as a fresh T, so it is non-null even when nobody is logged in and no default item
        /// exists.
        /// </summary>
        protected T MementoForCurrentUser { get; private set; } = new();

        protected PerCtidPersistenceServiceBase(PerCtidMementoBase<T> perCtidMemento,
                                                ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider,
                                                IMementoFactory mementoFactory)
        {
            _perCtidMemento = perCtidMemento;
            _cIdMainConnectionStatusProvider = cIdMainConnectionStatusProvider;
            _mementoFactory = mementoFactory;

            _cIdMainConnectionStatusProvider.LoggedIn += OnLoggedIn;

            SetMementoForCurrentUser();
        }

        private void OnLoggedIn(CIdLoggedInEventArgs obj)
        {
            if (_cIdMainConnectionStatusProvider.LoggedInUser == null)
            {
                return;
            }

            // A repeat login by the same user keeps the current memento and skips the change
            // callback.
            if (_userId == _cIdMainConnectionStatusProvider.LoggedInUser.UserId)
            {
                return;
            }

            SetMementoForCurrentUser();
            // Runs only on login changes, never from the constructor, so derived classes cannot
            // rely on it for the initial value.
            OnMementoForCurrentUserChanged();
        }

        protected abstract void OnMementoForCurrentUserChanged();

        private void SetMementoForCurrentUser()
        {
            if (_cIdMainConnectionStatusProvider.LoggedInUser == null)
            {
                // With nobody logged in, the default item, if any, becomes current; otherwise the
                // previous value is kept.
                if (_perCtidMemento.DefaultItem != null)
                {
                    MementoForCurrentUser = _perCtidMemento.DefaultItem;
                }

                return;
            }

            _userId = _cIdMainConnectionStatusProvider.LoggedInUser.UserId;

            if (!_perCtidMemento.Items.ContainsKey(_userId.Value))
            {
                // The first user seen while Items is empty takes over the default item, so
                // settings made before any login carry over. Example: default D and no items, user
                // 5 logs in and Items[5] becomes D; user 7 later gets a new instance from the
                // factory.
                if (_perCtidMemento.Items.Count == 0 && _perCtidMemento.DefaultItem != null)
                {
                    _perCtidMemento.Items[_userId.Value] = _perCtidMemento.DefaultItem;
                }
                else
                {
                    _perCtidMemento.Items[_userId.Value] = CreateNewMementoInstance();
                }
            }

            var memento = _perCtidMemento.Items[_userId.Value];
            MementoForCurrentUser = memento;

            // The current user's memento becomes the default, so a later logged-out start uses the
            // last user's settings.
            _perCtidMemento.DefaultItem = memento;
        }

        private T CreateNewMementoInstance()
        {
            return (T)_mementoFactory.Create(typeof(T));
        }

        public virtual void Dispose()
        {
            _cIdMainConnectionStatusProvider.LoggedIn -= OnLoggedIn;
        }
    }
}

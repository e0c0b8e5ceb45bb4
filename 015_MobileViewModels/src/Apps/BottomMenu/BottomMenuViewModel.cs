/*
 * Keeps the bottom menu in step with the enabled apps. The first five enabled app kinds are copied
 * into a repository collection, and a view model collection maps each kind to a menu item view
 * model, with dedicated factories for chat and invites. Every item gets the same context, so all
 * items share its cancellation token provider. Visibility is a calculated field over the
 * current-screen value source. The item list is filled once in the constructor, then again on each
 * enabled-apps invalidation, but only when the first five kinds differ from those already held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Services.App;
using Mobile.ViewModels.Apps.ValueSources;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.ValueSources;

namespace Mobile.ViewModels.Apps.BottomMenu
{
    [Export(InstanceKind.Singleton, typeof(IBottomMenuViewModel))]
    public sealed class BottomMenuViewModel : ViewModel, IBottomMenuViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BottomMenuViewModel));

        /// <summary>
        /// Upper bound on menu entries; enabled apps past the fifth are dropped by
        /// UpdateVisibleItems.
        /// </summary>
        public const int MaxBottomItems = 5;

        private readonly IAppCollectionVisibleOnCurrentScreenValueSource _appCollectionVisibleOnCurrentScreenValueSource;
        private readonly Func<AppKind, IBottomMenuContext, IBottomMenuAppItemViewModel> _bottomMenuAppItemViewModelFactory;
        private readonly Func<IBottomMenuContext, IBottomMenuChatAppItemViewModel> _bottomMenuChatAppItemViewModelFactory;
        private readonly IBottomMenuContext _context;
        private readonly RepositoryItemsCollection<AppKind> _enabledApps;
        private readonly IEnabledAppsValueSource _enabledAppsValueSource;
        private readonly Func<IBottomMenuContext, IBottomMenuInviteAppItemViewModel> _bottomMenuInviteAppItemViewModelFactory;
        private readonly ICalculatedField<bool> _isVisible;

        public BottomMenuViewModel(
            IAppCollectionVisibleOnCurrentScreenValueSource appCollectionVisibleOnCurrentScreenValueSource,
            IEnabledAppsValueSource enabledAppsValueSource,
            IViewModelCollectionFactory viewModelCollectionFactory,
            Func<IBottomMenuContext> bottomMenuContextFactory,
            Func<AppKind, IBottomMenuContext, IBottomMenuAppItemViewModel> bottomMenuAppItemViewModelFactory,
            Func<IBottomMenuContext, IBottomMenuChatAppItemViewModel> bottomMenuChatAppItemViewModelFactory,
            Func<IBottomMenuContext, IBottomMenuInviteAppItemViewModel> bottomMenuInviteAppItemViewModelFactory
        )
        {
            _appCollectionVisibleOnCurrentScreenValueSource = appCollectionVisibleOnCurrentScreenValueSource;
            _enabledAppsValueSource = enabledAppsValueSource;
            _bottomMenuAppItemViewModelFactory = bottomMenuAppItemViewModelFactory;
            _bottomMenuChatAppItemViewModelFactory = bottomMenuChatAppItemViewModelFactory;
            _bottomMenuInviteAppItemViewModelFactory = bottomMenuInviteAppItemViewModelFactory;

            // One context is created per menu, passed to every item factory and disposed together
            // with the menu.
            _context = bottomMenuContextFactory();

            // Source list for VisibleBottomItems; in this class only UpdateVisibleItems writes to
            // it.
            _enabledApps = new RepositoryItemsCollection<AppKind>(ThreadKind.Any);
            VisibleBottomItems = viewModelCollectionFactory.Create<AppKind, IBottomMenuItemViewModel>(_enabledApps, CreateAppViewModel).AsUIThreadCollection();

            _isVisible = this.CreateCalculatedField(nameof(IsVisible), () => _appCollectionVisibleOnCurrentScreenValueSource.Value);

            // Initial population runs before the subscriptions, so items exist even if the
            // enabled-apps source never invalidates.
            UpdateVisibleItems();

            _appCollectionVisibleOnCurrentScreenValueSource.Invalidated += OnAppCollectionVisibilityChanged;
            _enabledAppsValueSource.Invalidated += UpdateVisibleItems;
        }

        public bool IsVisible => _isVisible.Value;

        public IUIThreadCollection<IBottomMenuItemViewModel> VisibleBottomItems { get; }

        /// <summary>
        /// Chat and Invites get their specialised item view models; every other kind uses the
        /// generic factory with its app kind. All of them receive the shared context.
        /// </summary>
        private IBottomMenuItemViewModel CreateAppViewModel(AppKind appKind) =>
            appKind switch
            {
                AppKind.Chat => _bottomMenuChatAppItemViewModelFactory(_context),
                AppKind.Invites => _bottomMenuInviteAppItemViewModelFactory(_context),
                _ => _bottomMenuAppItemViewModelFactory(appKind, _context)
            };

        private void OnAppCollectionVisibilityChanged() => _isVisible.Refresh();

        private void UpdateVisibleItems()
        {
            // For example, enabled apps A, B, C, D, E, F become A to E here; F is never shown.
            AppKind[] current = _enabledAppsValueSource.Value.Take(MaxBottomItems).ToArray();

            // The length check comes first, so GetByIndex(i) only runs when both sequences have
            // the same size and every index is valid. For example, held A, B, C, D, E against
            // current A, C, D, E, F differs at index 1, so isChanged is true.
            bool isChanged = current.Length != _enabledApps.Count || current.Where((t, i) => t != _enabledApps.GetByIndex(i)).Any();
            if (!isChanged) return;
            // The logged count and elements are the old contents, because the log runs before the
            // collection is replaced.
            _logger.Info($"{nameof(UpdateVisibleItems)}:Count:{_enabledApps.Count}, Elements:{string.Join(", ", _enabledApps)}");

            // The collection is cleared and refilled in full rather than patched, so a single
            // difference replaces every entry.
            _enabledApps.Clear();
            _enabledApps.AddRange(current);
        }
        
        public override void Dispose()
        {
            // Handlers are detached first. The items are then disposed before the shared context
            // they were given.
            _appCollectionVisibleOnCurrentScreenValueSource.Invalidated -= OnAppCollectionVisibilityChanged;
            _enabledAppsValueSource.Invalidated -= UpdateVisibleItems;

            VisibleBottomItems.Dispose();
            _context.Dispose();
            base.Dispose();
        }
    }
}

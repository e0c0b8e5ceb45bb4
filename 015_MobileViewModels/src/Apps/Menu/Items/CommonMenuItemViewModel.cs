/*
 * Wraps a caller-supplied title function, an optional icon, a fixed visibility flag and a command
 * into one menu item. The title is recomputed whenever the UI culture changes.
 */
using System;
using Core.Binding.Core;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Menu.Items
{
    public class CommonMenuItemViewModel : MenuItemViewModelBase
    {
        private readonly ICalculatedField<string> _title;

        public CommonMenuItemViewModel(
            Func<string> getTitle,
            MenuIconType? menuIconType,
            bool isVisible,
            IMobileCommand command,
            ICurrentCultureService currentCultureService)
            : base(currentCultureService)
        {
            ThreadAssert.IsMain();

            MenuIconType = menuIconType;
            IsVisible = isVisible;
            Command = command;

            // The title is a calculated field, so getTitle is called again on each culture change
            // instead of the text being captured once.
            _title = this.CreateCalculatedField(nameof(Title), getTitle);
        }

        public override string Title => _title.Value;

        public override MenuIconType? MenuIconType { get; }

        public override bool IsVisible { get; }

        protected override void HandleCurrentCultureChanged() => _title.Refresh();

        public override void Dispose()
        {
            // The item takes ownership of the command passed in and disposes it along with itself.
            Command?.Dispose();

            base.Dispose();
        }
    }
}

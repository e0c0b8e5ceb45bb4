/*
 * Binds an AccountSharingStatusGroupViewModel header into an inflated text_row through
 * PickerItemViewHolder. It checks the shown title and that a click leaves the PickerViewModel
 * without a selection. Resources and bindings are set up in one pass on the main looper, and the
 * view is checked in a second pass on that looper.
 */
using System;
using System.IO;
using Android.App;
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using Core.Tools.Cancellation;
using Mobile.Domain.Account;
using Mobile.Droid.miriNex;
using Mobile.Droid.miriNex.Configuration;
using Mobile.Droid.miriNex.CoreBinding;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Views.PickerPage;
using Mobile.ViewModels.Accounts;
using Mobile.ViewModels.PickerPage;

namespace Mobile.Droid.Tests;

/// <summary>
/// The account picker's header over the accounts shared with the user (a text row, PickerItemViewHolder) shows its
/// title, and a tap on it picks nothing.
/// </summary>
public class PickerGroupHeaderTests
{
	[Fact]
	public async Task HeaderRowShowsItsTitleAndIsNotPicked()
	{
		View itemView = null;
		PickerViewModel<ITradingAccountGroupedViewModel> picker = null;
		await TestToolsItemBindingTests.OnMainLooper(() =>
		{
			// Loads the resource folder beside the test binaries and initializes the Droid
			// bindings before any layout is inflated through them.
			ResourceTable.LoadFolder(Path.Combine(AppContext.BaseDirectory, "res"));
			new DroidBindingInitializer().Initialize();

			var header = new AccountSharingStatusGroupViewModel(AccountSharingStatus.SharedWithMe);
			// The header is the picker's only item.
			picker = new PickerViewModel<ITradingAccountGroupedViewModel>(() => "Account", [header], null,
				new PrivateCancellationTokenFactory().Create().PublicToken, null, true, "AccountPicker", null);
			var bindingContext = new AndroidBindingContext(new SimpleLayoutInflaterHolder(LayoutInflater.From(Application.Context)));
			itemView = bindingContext.BindingInflate(Resource.Layout.text_row, null, false);
			// The holder reads the picker through the lambda, so it sees the picker assigned just
			// above.
			new PickerItemViewHolder(itemView, bindingContext, () => picker).DataContext = header;
		});
		await TestToolsItemBindingTests.OnMainLooper(() =>
		{
			Assert.Equal("Accounts shared with me", itemView.FindViewById<TextView>(Resource.Id.text_row_name).Text);
			itemView.PerformClick();
			// The click reached the header's row, but no item became selected.
			Assert.Null(picker.SelectedItem);
		});
	}
}

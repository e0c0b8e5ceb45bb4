/*
 * Lists the bottom sheet page types that, as the first page of a sheet, open it without dimming
 * the screen behind. The check compares each page's exact runtime type, so subclasses of listed
 * types do not match.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;

namespace Mobile.Droid.miriNex.Views;

public static class RootBottomSheetPagesWithoutDimming
{
	public static bool IsInList(IBottomSheetPageFragment bottomSheetPage)
	{
		return _bottomSheetsWithoutDimming.Contains(bottomSheetPage.GetType());
	}

	private static readonly FrozenSet<Type> _bottomSheetsWithoutDimming = new HashSet<Type>
	{
		typeof(Chart.FullScreenChart.Sheet.Options.ColorSettings.ChartColorsBottomSheetFragment),
		typeof(Controls.Dialog.ColorPicker.Custom.CustomColorPickerDialogView),
		typeof(Chart.FullScreenChart.Sheet.Options.Settings.ChartSettingsBottomSheetFragment)
	}.ToFrozenSet();
}

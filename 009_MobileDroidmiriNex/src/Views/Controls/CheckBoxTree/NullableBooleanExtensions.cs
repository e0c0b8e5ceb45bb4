/*
 * Maps a nullable bool to a MaterialCheckBox state: true gives checked, false gives unchecked and
 * null gives indeterminate.
 */
using Google.Android.Material.CheckBox;

namespace Mobile.Droid.miriNex.Views.Controls.CheckBoxTree;

public static class NullableBooleanExtensions
{
	public static int ToCheckedState(this bool? value) => value switch
	{
		true => MaterialCheckBox.StateChecked,
		false => MaterialCheckBox.StateUnchecked,
		_ => MaterialCheckBox.StateIndeterminate
	};
}

/*
 * Dialog buttons with aliases: Ok and Accept equal Positive, Cancel equals Negative, and Close
 * equals Undefined, so a switch cannot list an alias and its target as separate cases.
 */
namespace Mobile.ViewModels.Services.Dialogs
{
	public enum DialogButton
	{
		Positive,
		Negative,
		Neutral,
		Undefined,
		DoNotAskAgain,
		Ok = Positive,
		Accept = Positive,
		Cancel = Negative,
		Close = Undefined,
	}
}

/*
 * Three confirmation outcomes; Hide comes first, so it is value zero and the default.
 */
namespace Mobile.ViewModels.Services.Dialogs
{
	public enum Confirmation
	{
		Hide,
		MoreInfo,
		NoAction,
	}
}

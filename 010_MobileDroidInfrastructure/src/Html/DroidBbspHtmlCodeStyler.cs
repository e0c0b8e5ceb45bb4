using Mobile.Infrastructure.Chart.Targets.Bbsp;
using Core.Container;
using Mobile.ViewModels.Chart.Targets.Bbsp;

namespace Mobile.Droid.Infrastructure.Html
{
	/// <summary>
	/// Styles the signal descriptions shown in the Android web view: the theme's font, no margins,
	/// images no wider than the view.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(IBbspHtmlCodeStyler))]
	public class DroidBbspHtmlCodeStyler : BbspHtmlCodeStylerBase
	{
		protected override string StyleHeader =>
			"<style>body{margin:0;padding:0;font-family:sans-serif;font-size:14px;}img{max-width:100%;height:auto;}</style>";
	}
}

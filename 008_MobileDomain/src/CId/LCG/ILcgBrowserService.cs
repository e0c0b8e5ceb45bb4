namespace Mobile.Domain.CId.LCG;

/// <summary>
/// Opens the broker's own web pages for LCG builds: the client area and the quick deposit page.
/// </summary>
public interface ILcgBrowserService
{
	Task ShowMyLcgPage();

	Task ShowQuickDepositPage();
}

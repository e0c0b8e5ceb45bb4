namespace Mobile.ViewModels.Chart.Targets.Bbsp;

/// <summary>
/// Puts the platform's style header in front of a signal's HTML description.
/// </summary>
public interface IBbspHtmlCodeStyler
{
    string AddStyle(string html);
}

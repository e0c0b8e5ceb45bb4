/*
 * Init-only record pairing a title string with an HTML string.
 */
namespace Mobile.ViewModels.Browser.HtmlViewer
{
    public record HtmlViewerViewModelParameters
    {
        /// <summary>
        /// default! hides nullable warnings; unset properties stay null.
        /// </summary>
        public string Title { get; init; } = default!;
        public string Html { get; init; } = default!;
    }
}

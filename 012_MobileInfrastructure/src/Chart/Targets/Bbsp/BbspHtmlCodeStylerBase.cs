/*
 * Prepends a style header supplied by a subclass to HTML text, and passes null through unchanged.
 */
using Mobile.ViewModels.Chart.Targets.Bbsp;

namespace Mobile.Infrastructure.Chart.Targets.Bbsp
{
    public abstract class BbspHtmlCodeStylerBase : IBbspHtmlCodeStyler
    {
        protected abstract string StyleHeader { get; }

        public string AddStyle(string html)
        {
            if (html == null)
            {
                return null;
            }

            // No separator is inserted between the header and the HTML.
            return StyleHeader + html;
        }
    }
}

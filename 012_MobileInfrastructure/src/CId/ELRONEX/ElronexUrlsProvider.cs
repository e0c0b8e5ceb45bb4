/*
 * Builds the final broker page URLs by taking a template from IElronexUrlTemplatesProvider and
 * filling it through IElronexUrlsFormatter.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Account;

namespace Mobile.Infrastructure.CId.ELRONEX
{
    [Export(typeof(IElronexUrlsProvider))]
    public sealed class ElronexUrlsProvider : IElronexUrlsProvider
    {
        private readonly IElronexUrlsFormatter _urlsFormatter;
        private readonly IElronexUrlTemplatesProvider _urlTemplatesProvider;

        public ElronexUrlsProvider(IElronexUrlTemplatesProvider urlTemplatesProvider, IElronexUrlsFormatter urlsFormatter)
        {
            _urlTemplatesProvider = urlTemplatesProvider;
            _urlsFormatter = urlsFormatter;
        }

        /// <summary>
        /// Only account creation has a tokenless variant: when the token has no characters
        /// (HasChars is false), the template without a token slot is chosen, and the formatter then
        /// has nothing to insert.
        /// </summary>
        public string GetCreateAccountUrl(EnvironmentType environmentType, string oneTimeToken)
        {
            string urlTemplate = _urlTemplatesProvider.GetCreateAccountUrlTemplate(environmentType, oneTimeToken.HasChars());

            return _urlsFormatter.Format(urlTemplate, oneTimeToken);
        }

        /// <summary>
        /// This page and the deposit page always use token templates, so callers pass a token
        /// obtained beforehand, as ElronexBrowserService does.
        /// </summary>
        public string GetMyELRONEXUrl(string oneTimeToken)
        {
            string urlTemplate = _urlTemplatesProvider.GetMyELRONEXUrlTemplate();

            return _urlsFormatter.Format(urlTemplate, oneTimeToken);
        }

        public string GetQuickDepositUrl(string oneTimeToken)
        {
            string urlTemplate = _urlTemplatesProvider.GetQuickDepositUrlTemplate();

            return _urlsFormatter.Format(urlTemplate, oneTimeToken);
        }
    }
}

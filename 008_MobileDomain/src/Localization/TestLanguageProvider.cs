/*
 * Supplies one fixed test language with code "zz", which LanguageRepository appends only when
 * development test tools are shown.
 */
using Core.Container;

namespace Mobile.Domain.Localization
{
    [Export(InstanceKind.SingleInstancePerContainer, typeof(ITestLanguageProvider))]
    public class TestLanguageProvider : ITestLanguageProvider
    {
        public ILanguage TestLanguage { get; } = new Language("zz", "sah-RU", "QA Language");
    }
}

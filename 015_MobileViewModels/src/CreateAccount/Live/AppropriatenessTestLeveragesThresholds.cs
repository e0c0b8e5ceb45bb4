/*
 * Leverage caps chosen by the appropriateness test result: 30 when it failed, 500 when it passed.
 */
namespace Mobile.ViewModels.CreateAccount.Live
{    
    public static class AppropriatenessTestLeveragesThresholds
    {
        public const int MaxLeverageIfAppropriatenessTestFailed = 30;
        public const int MaxLeverageIfAppropriatenessTestPassed = 500;
    }
}

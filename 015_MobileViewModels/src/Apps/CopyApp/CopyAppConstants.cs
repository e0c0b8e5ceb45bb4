/*
 * Copy app constants: an upper limit on copy operations and help contact values.
 */
namespace Mobile.ViewModels.Apps.CopyApp;

public static class CopyAppConstants
{
    public const int MaximumAllowedAmountOfCopyOperations = 21474836;

    public const string HelpUrl = "https://help.copyservice.example/menu/copy";

    public const string HelpEmail = "copy@copyservice.example";
}

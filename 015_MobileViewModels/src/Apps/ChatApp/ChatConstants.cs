/*
 * Chat paging constants: page size, the remaining-item count for loading more, and a one-space
 * default text.
 */
namespace Mobile.ViewModels.Apps.ChatApp;

public static class ChatConstants
{
    public const string DefaultTextBecauseOfCIdValidationError = " ";
        
    public const int ItemsPerRequest = 15;
        
    public const int ItemsLeftCountToLoadMore = 2;
}

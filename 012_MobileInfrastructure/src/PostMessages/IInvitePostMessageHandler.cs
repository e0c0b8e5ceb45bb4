
/*
 * Declares a handler that parses a message string and runs the action it describes.
 */
namespace Mobile.Infrastructure.PostMessages;

public interface IInvitePostMessageHandler
{
    void ParseAndExecuteAction(string message);
}

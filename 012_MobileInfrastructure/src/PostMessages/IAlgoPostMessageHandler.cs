
/*
 * Declares a handler that parses a message string and runs the action it describes.
 */
namespace Mobile.Infrastructure.PostMessages;

public interface IAlgoPostMessageHandler
{
    void ParseAndExecuteAction(string message);
}

/*
 * One entry point that both parses a raw string message and runs its action.
 */
namespace Mobile.Infrastructure.PostMessages
{
    public interface IPostMessageHandler
    {
        void ParseAndExecuteAction(string message);
    }
}

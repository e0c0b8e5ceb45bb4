using Mobile.AlgoModel.Messages;

namespace Mobile.AlgoModel.Extensions;

public static class MessageExtensions
{
    /// <summary>
    /// Data messages may be handled while a thread waits for a response; others wait their turn.
    /// </summary>
    public static bool IsProcessableInDataMode(this Message message)
    {
        return message.StrategyKind == MessageStrategyKind.ProcessableInDataMode;
    }
}

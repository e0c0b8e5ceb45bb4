/*
 * Names five message strategy kinds; Default comes first and so is the zero value.
 */
namespace Mobile.AlgoModel.Messages;

public enum MessageStrategyKind
{
    Default,
    ProcessableInDataMode,
    StopHandling,
    LocalLoop,
    UIEvent
}

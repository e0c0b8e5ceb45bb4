namespace Mobile.ViewModels.Commands.Positions.ReversePosition
{
    public interface IReversePositionCommand
    {
    }
}

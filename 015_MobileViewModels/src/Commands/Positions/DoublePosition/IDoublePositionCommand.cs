namespace Mobile.ViewModels.Commands.Positions.DoublePosition
{
    public interface IDoublePositionCommand
    {
    }
}

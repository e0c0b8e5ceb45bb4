namespace Mobile.ViewModels.Chart.ChartDispatcher;

public interface IChartMessageDispatcher
{
    void Subscribe<TMessage>(Action<TMessage> callback);
}

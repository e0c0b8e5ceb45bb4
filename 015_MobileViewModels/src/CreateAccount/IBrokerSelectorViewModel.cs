namespace Mobile.ViewModels.CreateAccount
{
    /// <summary>
    /// An entry of the broker list: a group header, a separator or a broker.
    /// </summary>
    public interface IBrokerSelectorViewModel
    {
    }
}

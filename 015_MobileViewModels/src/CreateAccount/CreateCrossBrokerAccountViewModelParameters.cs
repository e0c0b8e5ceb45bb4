/*
 * Empty parameter object: it holds no state, and its constructor takes and sets nothing.
 */
namespace Mobile.ViewModels.CreateAccount
{
  public class CreateCrossBrokerAccountViewModelParameters
  {
    public CreateCrossBrokerAccountViewModelParameters()
    {
    }
  }
}

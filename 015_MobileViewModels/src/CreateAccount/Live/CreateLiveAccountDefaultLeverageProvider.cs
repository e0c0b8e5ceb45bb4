/*
 * Gives the default leverage for a new live account from the stored live-account properties. A
 * stored value of zero or below counts as no default.
 */
using Core.Container;
using Mobile.Domain.Application.Configuration;

namespace Mobile.ViewModels.CreateAccount.Live
{
  [Export(InstanceKind.SingleInstance, typeof(ICreateLiveAccountDefaultLeverageProvider))]
  public class CreateLiveAccountDefaultLeverageProvider : ICreateLiveAccountDefaultLeverageProvider
  {
    private readonly ICreateLiveAccountPropertiesStorage _createLiveAccountPropertiesStorage;

    public CreateLiveAccountDefaultLeverageProvider(ICreateLiveAccountPropertiesStorage createLiveAccountPropertiesStorage,
                                                    IBuildConfiguration buildConfiguration)
    {
      _createLiveAccountPropertiesStorage = createLiveAccountPropertiesStorage;
    }

    public int? Leverage
    {
      get
      {
        int? result = null;

        // Storage is read on each access, so later writes show through; e.g. a stored 100 gives
        // 100, while a stored 0 gives null.
        if (_createLiveAccountPropertiesStorage.Leverage > 0)
          result = _createLiveAccountPropertiesStorage.Leverage;

        return result;
      }
    }
  }
}

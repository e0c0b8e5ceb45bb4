namespace Mobile.ViewModels.TestTools.UIThreadPolicyViolation;

public interface IUIThreadPolicyViolationToggleCommand : IDisposable
{
}

/*
 * Declares creation of a main-thread indicator instance from one parameters object.
 */
namespace Mobile.AlgoModel.Metadata;

public interface IMainThreadIndicatorInstanceFactory
{
    IMainThreadIndicatorInstance Create(MainThreadIndicatorInstanceParameters parameters);
}

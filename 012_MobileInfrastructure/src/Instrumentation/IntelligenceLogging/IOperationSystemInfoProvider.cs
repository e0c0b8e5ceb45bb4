
/*
 * Supplies one text describing the operating system; ObdaViaCommonParametersCreator sends it as
 * the os field.
 */
namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    public interface IOperationSystemInfoProvider
    {
        string OperationSystemInfo { get; }
    }
}

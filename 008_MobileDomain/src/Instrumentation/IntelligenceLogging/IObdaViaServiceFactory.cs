/*
 * Creates an IObdaViaService instance and takes no arguments.
 */
namespace Mobile.Domain.Instrumentation.IntelligenceLogging;

public interface IObdaViaServiceFactory
{
    IObdaViaService Create();
}

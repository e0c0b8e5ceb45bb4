/*
 * Sends error reports, with or without an exception and flagged as crash or not, plus contact form
 * messages; only the contact form call returns a Task with a Result to await.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Tasks;

namespace Mobile.Domain.Instrumentation.IntelligenceLogging;

public interface IObdaViaService
{
    void SendErrorAsync(Exception exception, Guid reportId, string description, bool isCrash,
        string log, string applicationState);

    void SendErrorAsync(Guid reportId, string description, bool isCrash, string log, string applicationState);
    
    Task<Result> SendContactFormAsync(string email, string message, string logs);
}

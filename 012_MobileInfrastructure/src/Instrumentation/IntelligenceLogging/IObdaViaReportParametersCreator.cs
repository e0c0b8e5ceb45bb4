using System;
using Mobile.Infrastructure.Api.UploadingParameters;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    public interface IObdaViaReportParametersCreator
    {
        /// <summary>
        /// Overloads mirror IObdaViaCommonParametersCreator: one starts from a live exception, the
        /// other from text with an email and a subject.
        /// </summary>
        IUploadParameters Create(Exception exception, Guid reportId, string description, bool isCrash, string log,
            string applicationState);

        IUploadParameters Create(Guid reportId, string description, bool isCrash, string log, string applicationState,
            string email, string subject);
    }
}

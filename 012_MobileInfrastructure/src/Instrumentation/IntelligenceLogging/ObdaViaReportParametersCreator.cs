using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.Infrastructure.Api.UploadingParameters;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    /// <summary>
    /// Builds a whole report: the address chosen for its description and the form fields, with the
    /// subject as the index the reports are grouped by.
    /// </summary>
    public class ObdaViaReportParametersCreator : IObdaViaReportParametersCreator
    {
        private const string SubjectIndex = "subject";

        private readonly IObdaViaParametersProvider _parametersProvider;
        private readonly IObdaViaCommonParametersCreator _commonParametersCreator;
        private readonly IObdaViaErrorComposer _errorComposer;

        public ObdaViaReportParametersCreator(IObdaViaParametersProvider parametersProvider,
            IObdaViaCommonParametersCreator commonParametersCreator, IObdaViaErrorComposer errorComposer)
        {
            _parametersProvider = parametersProvider;
            _commonParametersCreator = commonParametersCreator;
            _errorComposer = errorComposer;
        }

        public IUploadParameters Create(Exception exception, Guid reportId, string description, bool isCrash, string log,
            string applicationState)
        {
            var subject = _errorComposer.ComposeSubjectForException(exception);
            var indices = new Dictionary<string, string> { [SubjectIndex] = subject };
            var parameters = _commonParametersCreator.CreateForException(indices, reportId, description, isCrash, log, subject,
                applicationState, exception).ToList();

            return new ObdaViaUploadParameters(new Uri(_parametersProvider.GetUrl(description)), parameters);
        }

        /// <summary>
        /// A report without an exception; a given subject (from the user's e-mail) replaces the one
        /// made from the description.
        /// </summary>
        public IUploadParameters Create(Guid reportId, string description, bool isCrash, string log, string applicationState,
            string email, string subject)
        {
            var errorSubject = string.IsNullOrEmpty(subject) ? _errorComposer.ComposeErrorSubject(description) : subject;
            var indices = new Dictionary<string, string> { [SubjectIndex] = errorSubject };
            var parameters = _commonParametersCreator.CreateForError(indices, reportId, description, isCrash, log, errorSubject,
                applicationState, email).ToList();

            return new ObdaViaUploadParameters(new Uri(_parametersProvider.GetUrl(description)), parameters);
        }
    }
}

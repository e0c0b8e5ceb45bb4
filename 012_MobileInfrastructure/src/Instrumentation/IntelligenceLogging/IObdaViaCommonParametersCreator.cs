/*
 * Declares two builders of IUploadParameter sequences that share indices, a report Guid, a
 * description, a crash flag, a log, an error subject and an application state. CreateForException
 * adds the live Exception, and CreateForError adds an email string in its place.
 */
using System;
using System.Collections.Generic;
using Mobile.Infrastructure.Api.UploadingParameters;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    public interface IObdaViaCommonParametersCreator
    {
        /// <summary>
        /// Ends with the Exception object itself, so the builder works from the exception instance
        /// rather than only from text.
        /// </summary>
        IEnumerable<IUploadParameter> CreateForException(IDictionary<string, string> indices, Guid reportId,
            string description, bool isCrash, string log, string errorSubject, string applicationState,
            Exception realException);

        /// <summary>
        /// Has no Exception parameter; an email string takes its final position.
        /// </summary>
        IEnumerable<IUploadParameter> CreateForError(IDictionary<string, string> indices, Guid reportId,
            string description, bool isCrash, string log, string errorSubject, string applicationState, string email);
    }
}

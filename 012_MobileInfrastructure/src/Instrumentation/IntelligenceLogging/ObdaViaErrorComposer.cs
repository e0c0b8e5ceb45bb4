using System;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    /// <summary>
    /// The texts of a report: the subject line that groups equal reports, and the full exception.
    /// </summary>
    public class ObdaViaErrorComposer : IObdaViaErrorComposer
    {
        private const int MaxSubjectDescriptionLength = 100;

        private readonly IObdaViaRepositoryNameProvider _repositoryNameProvider;
        private readonly IExceptionSerializer _exceptionSerializer;

        public ObdaViaErrorComposer(IObdaViaRepositoryNameProvider repositoryNameProvider, IExceptionSerializer exceptionSerializer)
        {
            _repositoryNameProvider = repositoryNameProvider;
            _exceptionSerializer = exceptionSerializer;
        }

        /// <summary>
        /// The exception with its inner exceptions and stack traces, as ToString gives it.
        /// </summary>
        public string ComposeExceptionParameter(Exception exception) => exception?.ToString() ?? string.Empty;

        /// <summary>
        /// E.g. "Error in App 5.2: Disk is full", the description cut to 100 characters.
        /// </summary>
        public string ComposeErrorSubject(string description)
        {
            var text = description ?? string.Empty;
            if (text.Length > MaxSubjectDescriptionLength)
            {
                text = text.Substring(0, MaxSubjectDescriptionLength);
            }

            return $"Error in {_repositoryNameProvider.GetRepositoryName()} {_repositoryNameProvider.GetShortApplicationVersion()}: {text}";
        }

        /// <summary>
        /// The exception's title (with its hashes) followed by its type and message.
        /// </summary>
        public string ComposeSubjectForException(Exception exception) =>
            $"{_exceptionSerializer.ComposeTitle(exception)} {exception.GetType().Name}: {exception.Message}";
    }
}

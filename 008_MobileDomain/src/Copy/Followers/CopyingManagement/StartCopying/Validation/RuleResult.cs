namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation
{
    public enum RuleResult
    {
        /// <summary>
        /// Unknown is member zero, so an unset result defaults to it.
        /// </summary>
        Unknown,
        Valid,
        Error,
        Warning,
        /// <summary>
        /// The rule could not be checked; it blocks copying like Error.
        /// </summary>
        NotValidated,
        Disallow = Error,
    }
}

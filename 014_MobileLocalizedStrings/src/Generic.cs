namespace Mobile.LocalizedStrings {
    /// <summary>
    ///   Signs that read the same in every language, so they are not looked up in resources.
    /// </summary>
    public static class Generic {
        /// <summary>
        ///   Placed before a value that is only an estimate, e.g. "~ 1.2345".
        /// </summary>
        public const string TildaSign = "~";
    }
}

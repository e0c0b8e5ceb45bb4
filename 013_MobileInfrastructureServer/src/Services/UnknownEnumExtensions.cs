namespace Mobile.Infrastructure.Server.Services
{
    /// <summary>
    /// Extension form of UnknownEnumHelper.HandleUnknownEnumValue for enum values.
    /// </summary>
    public static class UnknownEnumExtensions
    {
        public static T HandleUnknownEnumValue<T>(this Enum value, T defaultValue, string callerName)
        {
            return UnknownEnumHelper.HandleUnknownEnumValue(value, defaultValue, callerName);
        }
    }
}

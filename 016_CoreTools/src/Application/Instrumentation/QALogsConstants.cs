namespace Core.Tools.Application.Instrumentation;

/// <summary>
/// Log lines in a fixed form that automated QA runs look for.
/// </summary>
public static class QALogsConstants
{
    public static string StartedWithDeepLink(string deepLink) => $"QA | Started with deep link: {deepLink ?? "<none>"}";
}

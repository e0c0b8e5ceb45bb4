namespace Mobile.Infrastructure.AttributeBasedRegistration;

/// <summary>
/// Marks a platform class that lives once per application. Platform assemblies carry no ExportAttribute; their
/// registrations list such classes (for the Android app: DroidDIContainerRegistrations).
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class PerAppAttribute : Attribute
{
}

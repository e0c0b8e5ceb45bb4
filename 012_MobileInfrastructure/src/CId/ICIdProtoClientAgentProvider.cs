
namespace Mobile.Infrastructure.CId
{
    public interface ICIdProtoClientAgentProvider
    {
        string AgentString { get; }
    }
}

namespace Mobile.Connection.Connection.PipelineManagement;

/// <summary>
/// Gives the client message ids that tie a response to its request.
/// </summary>
public interface ICommandIdGenerator {
    /// <summary>
    /// Every call returns an id not returned before in this process.
    /// </summary>
    string GetNext();
}

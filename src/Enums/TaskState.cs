namespace BraroTec.ProcessingService.TaskDefinitions.Enums
{
    /// <summary>
    /// The last three members are terminal states.
    /// </summary>
    public enum TaskState
    {
        Created,
        Queued,
        Running,
        FinishedFailed,
        FinishedSuccessful,
        Aborted
    }
}

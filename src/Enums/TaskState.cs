namespace BraroTec.ProcessingService.TaskDefinitions.Enums
{
    /// <summary>
    /// The three last members are terminal states; a task leaves them never in this enum's order.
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

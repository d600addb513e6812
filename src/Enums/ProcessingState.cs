/*
 * Enumerates five processing states: Stopped, Starting, Waiting, Processing and Stopping.
 */
namespace BraroTec.ProcessingService.TaskDefinitions.Enums
{
    public enum ProcessingState
    {
        Stopped,
        Starting,
        Waiting,
        Processing,
        Stopping
    }
}

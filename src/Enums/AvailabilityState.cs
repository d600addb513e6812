/*
 * Defines three availability states: connected and ready, connected but busy, or disconnected.
 */
namespace BraroTec.ProcessingService.TaskDefinitions.Enums
{
    public enum AvailabilityState
    {
        ConnectedReady,
        ConnectedBusy,
        Disconnected
    }
}

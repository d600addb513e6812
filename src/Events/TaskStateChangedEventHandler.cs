/*
 * Declares a handler signature taking a sender and TaskEventArgs for task state change events.
 */
namespace BraroTec.ProcessingService.TaskDefinitions.Events
{
    public delegate void TaskStateChangedEventHandler(object sender, TaskEventArgs e);
}

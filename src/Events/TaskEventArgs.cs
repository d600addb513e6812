/*
 * Wraps a single TaskInfo as event data; its public setter lets any holder replace it.
 */
using System;
using BraroTec.ProcessingService.TaskDefinitions.DataStructures;

namespace BraroTec.ProcessingService.TaskDefinitions.Events
{
    public class TaskEventArgs : EventArgs
    {
        public TaskInfo TaskInfo { get; set; }

        public TaskEventArgs(TaskInfo info)
        {
            TaskInfo = info;
        }
    }
}

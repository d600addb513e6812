/*
 * Carries a processing state and a list of task infos as event data. Both properties stay publicly
 * settable after construction.
 */
using System;
using System.Collections.Generic;
using BraroTec.ProcessingService.TaskDefinitions.DataStructures;
using BraroTec.ProcessingService.TaskDefinitions.Enums;

namespace BraroTec.ProcessingService.TaskDefinitions.Events
{
    public class ProcessingStateEventArgs : EventArgs
    {
        public ProcessingState ProcessingState { get; set; }

        public List<TaskInfo> CurrentTasksInfos { get; set; }

        public ProcessingStateEventArgs(ProcessingState currentState, List<TaskInfo> currentTasksInfos)
        {
            ProcessingState = currentState;
            // Stores the caller's list reference, not a copy, so later changes to that list show
            // through here.
            CurrentTasksInfos = currentTasksInfos;
        }
    }
}

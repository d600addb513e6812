/*
 * Carries an availability state as event data; the state is fixed at construction because its
 * setter is private.
 */
using System;
using BraroTec.ProcessingService.TaskDefinitions.Enums;

namespace BraroTec.ProcessingService.TaskDefinitions.Events
{
    public class AvailabilityEventArgs : EventArgs
    {
        public AvailabilityState State { get; private set; }

        public AvailabilityEventArgs(AvailabilityState avaiabilityState)
        {
            State = avaiabilityState;
        }
    }
}

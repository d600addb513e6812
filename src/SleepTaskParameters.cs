/*
 * Parameters for a task that only sleeps for a given number of milliseconds; it is built through
 * its constructor and copied through ICloneable.
 */
using System;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions;
using BraroTec.ProcessingService.TaskDefinitions.Utils;

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable, DataContract, TaskValue, KnownType(typeof(TaskParameters))]
    public class SleepTaskParameters : TaskParameters, ICloneable
    {
        public SleepTaskParameters(int milliseconds)
        {
            Milliseconds = milliseconds;
        }

        #region Information
        
        public override string ShowInfo()
        {
            return string.Format("Sleep for {0} ms.", Milliseconds);
        }

        #endregion

        #region Parameters

        [DataMember]
        public int Milliseconds { get; set; }

        #endregion

        public object Clone()
        {
            // Milliseconds is the only field, so a new instance built from it is a full copy.
            // There is no parameterless constructor, so callers must always pass a duration.
            return new SleepTaskParameters(Milliseconds);
        }
    }
}

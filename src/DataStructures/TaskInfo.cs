using System;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions.Enums;
using BraroTec.ProcessingService.TaskDefinitions.Events;

namespace BraroTec.ProcessingService.TaskDefinitions.DataStructures
{
    /// <summary>
    /// Container data structure for everything that is needed to execute a new task
    /// </summary>
    [KnownType(typeof(TaskState))]
    [KnownType(typeof(TaskParameters))]
    [DataContract]
    public class TaskInfo : ICloneable
    {
        /// <summary>
        /// Factory of the task
        /// </summary>
        /// <value>
        /// The task factory name
        /// </value>
        [DataMember]
        public string TaskType { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string ApplicationId { get; set; }

        [DataMember]
        public string GroupingTag { get; set; }

        [DataMember]
        public double Progress { get; set; }

        /// <summary>
        /// The task parameters
        /// </summary>
        /// <value>
        /// Everything other than the FactoryName.
        /// </value>
        [DataMember]
        public TaskParameters TaskParameters { get; set; }

        /// <summary>
        /// State of processing of the task
        /// </summary>
        [DataMember]
        public TaskState Status { get; private set; }

        /// <summary>
        /// Notify when the task changes state
        /// </summary>
        public event TaskStateChangedEventHandler StateChanged;

        /// <summary>
        /// Change state of the task; also notify observers of change
        /// </summary>
        /// <param name="newStatus">
        /// The new state
        /// </param>
        public void SetStatus(TaskState newStatus)
        {
            // Raises StateChanged only on an actual change, so setting the same state twice
            // notifies once.
            if (Status != newStatus)
            {
                Status = newStatus;
                // Handlers run synchronously on the caller's thread before SetStatus returns.
                StateChanged?.Invoke(this, new TaskEventArgs(this));
            }
        }

        /// <summary>
        /// Assigned Id for the current task, assigned by the service
        /// </summary>
        /// <value>
        /// Task Id
        /// </value>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Shallow copy: TaskParameters is shared with the original, and StateChanged subscribers
        /// are not carried over.
        /// </summary>
        public object Clone()
        {
            return new TaskInfo
            {
                TaskType = TaskType,
                DisplayName = DisplayName,
                ApplicationId = ApplicationId,
                GroupingTag = GroupingTag,
                Progress = Progress,
                TaskParameters = TaskParameters,
                Status = Status,
                Id = Id
            };
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        public override string ToString()
        {
            return $"Id={Id}, Status={Status}, Tag={GroupingTag}";
        }
    }
}

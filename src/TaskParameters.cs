/*
 * Base of all task parameters. Each subclass must describe itself through ShowInfo, and ToString
 * gives the runtime type name, which subclasses may extend.
 */
using System;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions.Utils;

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable, TaskValue, DataContract]
    public abstract class TaskParameters
    {
        public abstract string ShowInfo();

        public override string ToString()
        {
            return GetType().Name;
        }
    }
}

/*
 * Parameters for a task that deletes a list of paths, with a flag for recursive deletion. ShowInfo
 * prints a heading and then each path on its own line.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using BraroTec.ProcessingService.TaskDefinitions.Utils;

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable, DataContract, TaskValue, KnownType(typeof(TaskParameters))]
    public class DeleteTaskParameters : TaskParameters
    {
        #region Information

        public override string ShowInfo()
        {
            StringBuilder result = new StringBuilder();
            result.AppendLine(@"Paths to delete:");
            // PathsToDelete must not be null here, or the foreach throws. An empty array prints
            // only the heading.
            foreach (string path in PathsToDelete)
            {
                result.AppendLine(path);
            }

            return result.ToString();
        }

        #endregion

        #region Parameters

        [DataMember]
        public string[] PathsToDelete { get; set; }

        [DataMember]
        public bool Recursive { get; set; }

        #endregion
    }
}

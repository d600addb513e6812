/*
 * Parameters for deleting one LiveTracker image file of a slice; project and tileset name are used
 * only in the message.
 */
using System;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions.Utils;

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable, DataContract, TaskValue, KnownType(typeof(TaskParameters))]
    public class LiveTrackerSliceCleanUpTaskParameters : TaskParameters
    {
        #region Information

        public override string ShowInfo()
        {
            // The slice is shown 1-based, and project and tileset are joined as 'project: tileset'
            // inside one pair of quotes.
            return String.Format("Deleting LiveTracker image in slice {0} of tileset '{1}: {2}'.", SliceIndex + 1, ProjectName, TileSetName);
        }

        #endregion

        #region Parameters

        [DataMember]
        public string FilePathToDelete { get; set; }

        [DataMember]
        public int SliceIndex { get; set; }

        [DataMember]
        public string TileSetName { get; set; }

        [DataMember]
        public string ProjectName { get; set; }

        #endregion
    }
}

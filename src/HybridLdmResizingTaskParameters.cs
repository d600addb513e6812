/*
 * Parameters for a task that tries to resize the hybrid LDM file in HybridLdmFileDirectoryPath. It
 * also carries the processed-images folder, the planned slice count, the start slice and the
 * number of energies. ShowInfo names only the LDM folder.
 */
using System;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions.Utils;

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable, DataContract, TaskValue, KnownType(typeof(TaskParameters))]
    public class HybridLdmResizingTaskParameters : TaskParameters
    {
        #region Information

        public override string ShowInfo()
        {
            return string.Format("Trying to resize hybrid LDM file in folder '{0}'", HybridLdmFileDirectoryPath);
        }

        #endregion

        #region Parameters

        [DataMember]
        public string HybridLdmFileDirectoryPath { get; set; }

        [DataMember]
        public string ProcessedImagesDirectoryPath { get; set; }

        [DataMember]
        public int NumberOfPlannedSlices { get; set; }

        [DataMember]
        public int StartSliceIndex { get; set; }

        [DataMember]
        public int NumberOfEnergies { get; set; }

        [DataMember]
        public bool RecordHybridWriterActionsForDebug { get; set; }

        #endregion
    }
}

/*
 * Parameters for cleaning up a whole tileset: deleting its hybrid LDM file and trying to remove
 * the processed folder and the files in the live-tracking folder.
 */
using System;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions.Features;
using BraroTec.ProcessingService.TaskDefinitions.Utils;

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable, DataContract, TaskValue, KnownType(typeof(TaskParameters))]
    public class TileSetCleanUpTaskParameters : TaskParameters, IHybridLdmManipulating
    {
        #region Information

        public override string ShowInfo()
        {
            // The message says 'trying' for the folders. It names the processed folder itself but
            // only the contents of the live-tracking folder.
            return string.Format("Deleting hybrid LDM file in folder '{0}'", HybridLdmFileDirectoryPath) +
                                                                        string.Format(" and trying to delete '{0}' and files inside '{1}'.", ProcessedDirectoryPath, LiveTrackingDirectoryPath);
        }

        #endregion

        #region Parameters

        [DataMember]
        public string LiveTrackingDirectoryPath { get; set; }

        [DataMember]
        public string ProcessedDirectoryPath { get; set; }

        [DataMember]
        public string HybridLdmFileDirectoryPath { get; set; }

        [DataMember]
        public bool RecordHybridWriterActionsForDebug { get; set; }

        #endregion
    }
}

/*
 * Parameters for deleting a tileset's hybrid LDM file and the files of an inclusive range of
 * slices. StartSliceIndex and EndSliceIndex are stored, and the slice count is derived from them
 * rather than serialized. ShowInfo uses that count to choose singular or plural wording.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions.Features;
using BraroTec.ProcessingService.TaskDefinitions.Utils;

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable, DataContract, TaskValue, KnownType(typeof(TaskParameters))]
    public class SliceCleanUpTaskParameters : TaskParameters, IHybridLdmManipulating
    {
        #region Information

        public override string ShowInfo()
        {
            // Slices are printed 1-based; for example, StartSliceIndex 2 and EndSliceIndex 4 read
            // 'slices 3-5'.
            return string.Format("Deleting hybrid LDM file in folder '{0}'", HybridLdmFileDirectoryPath) +
                                                                                        " and deleting files of " +
                (NumberOfSlicesToClean == 1
                    ? string.Format("slice {0} ", StartSliceIndex + 1)
                    : string.Format("slices {0}-{1} ", StartSliceIndex + 1, EndSliceIndex + 1)) +
                                                                                        string.Format("of tileset '{0}: {1}'.", ProjectName, TileSetName);
        }

        #endregion

        #region Parameters

        [DataMember]
        public int StartSliceIndex { get; set; }

        [DataMember]
        public int EndSliceIndex { get; set; }

        [IgnoreDataMember]
        public int NumberOfSlicesToClean { get { return EndSliceIndex - StartSliceIndex + 1; } }

        [DataMember]
        public string TileSetName { get; set; }

        [DataMember]
        public string ProjectName { get; set; }

        [DataMember]
        public List<string> FilePathsToDelete { get; set; }

        [DataMember]
        public string HybridLdmFileDirectoryPath { get; set; }

        [DataMember]
        public bool RecordHybridWriterActionsForDebug { get; set; }

        #endregion
    }
}

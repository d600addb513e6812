/*
 * Parameters for a test task that claims no affected slices and maps both input and output to
 * layer-data file names, including slice index and time.
 */
using System;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions.Utils;

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable, DataContract, TaskValue, KnownType(typeof(VsTaskParameters))]
    public class TestTaskParameters : VsTaskParameters
    {
        #region Information

        // So that no files were checked or deleted.
        [IgnoreDataMember]
        public override System.Collections.Generic.IEnumerable<int> AffectedSliceIndices
        {
            get
            {
                // Returns an empty array, not null, so callers that enumerate it simply see no
                // slices.
                return new int[] {};
            }
        }

        public override string ShowInfo()
        {
            return @"TestTask";
        }

        protected override string GetInputImageFilename(int tileXIndex, int tileYIndex, int sliceIndex, string extension, int cutIndex, int energyIndex, int channelIndex = 0, int time = 0)
        {
            // Input and output share the same layer-data name, so the test reads and writes one
            // path per image.
            return GetLayerDataImageFilename(tileXIndex, tileYIndex, sliceIndex, cutIndex, energyIndex, extension, channelIndex, time);
        }

        protected override string GetOutputImageFilename(int tileXIndex, int tileYIndex, int sliceIndex, string extension, int cutIndex, int energyIndex, int channelIndex = 0, int time = 0)
        {
            return GetLayerDataImageFilename(tileXIndex, tileYIndex, sliceIndex, cutIndex, energyIndex, extension, channelIndex, time);
        }

        #endregion
    }
}

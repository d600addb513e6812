/*
 * Describes a task that copies one cut's slices for all tiles from InputDir to OutputDir instead
 * of deconvolving them. The affected range is exactly the cut's NumberOfEnergies slices. Input and
 * output file names come from the same plugin-data naming, so each file keeps its name from one
 * folder to the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions.Features;
using BraroTec.ProcessingService.TaskDefinitions.Utils;

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable, DataContract, TaskValue, KnownType(typeof(VsTaskParameters))]
    public class DeconvolutionSubstituteTaskParameters : VsTaskParameters, IAllTilesProcessing, IMissingDataTolerable
    {
        #region Information

        [IgnoreDataMember]
        public override IEnumerable<int> AffectedSliceIndices
        {
            get
            {
                int sliceStart = StackIndex.GetFirstEnergySliceIndex(CutIndex, NumberOfEnergies);
                // The range starts at the cut's first energy slice and spans NumberOfEnergies
                // slices; for example, first slice 6 with 3 energies gives 6, 7, 8.
                return Enumerable.Range(sliceStart, NumberOfEnergies);
            }
        }

        public override string ShowInfo()
        {
            int sliceStop = StackIndex.GetLastEnergySliceIndex(CutIndex, NumberOfEnergies);
            // This is the same range as AffectedSliceIndices, derived backwards from the last
            // energy slice, and the message shows it 1-based.
            int sliceStart = sliceStop - NumberOfEnergies + 1;
            return string.Format("Instead of deconvolution, copying {0}x{1} tiles of slices {2}-{3} from folder '{4}' to folder '{5}'.",
                NumTilesY, NumTilesX, sliceStart + 1, sliceStop + 1, InputDir, OutputDir);
        }

        protected override string GetInputImageFilename(int tileXIndex, int tileYIndex, int sliceIndex, string extension, int cutIndex, int energyIndex, int channelIndex = 0, int time = 0)
        {
            // Slice index and time are ignored, because plugin-data names depend only on tile,
            // cut, energy and channel. The output override returns the identical name.
            return GetPluginDataImageFilename(tileXIndex, tileYIndex, cutIndex, energyIndex, extension, channelIndex);
        }

        protected override string GetOutputImageFilename(int tileXIndex, int tileYIndex, int sliceIndex, string extension, int cutIndex, int energyIndex, int channelIndex = 0, int time = 0)
        {
            return GetPluginDataImageFilename(tileXIndex, tileYIndex, cutIndex, energyIndex, extension, channelIndex);
        }

        #endregion

        #region Parameters

        [DataMember]
        public int NumTilesY { get; set; }

        [DataMember]
        public int NumTilesX { get; set; }

        [DataMember]
        public bool CompleteDataRequired { get; set; }

        #endregion
    }
}

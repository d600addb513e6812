/*
 * Parameters for deconvolving a single tile, XTile by YTile, across the three-cut stack defined by
 * DeconvolutionRelatedTaskParameters. Input and output slice ranges are the same. The private
 * GetInputSliceIndices computes them as InputStackSize slices ending at the current cut's last
 * energy slice, clamped at zero. AffectedSliceIndices, ShowInfo and the file-name overrides build
 * on that range and on plugin-data naming. The remaining members hold registration and iteration
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions.Enums;
using BraroTec.ProcessingService.TaskDefinitions.Features;
using BraroTec.ProcessingService.TaskDefinitions.Utils;

// ReSharper disable ExplicitCallerInfoArgument

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable, DataContract, TaskValue, KnownType(typeof(DeconvolutionRelatedTaskParameters)), KnownType(typeof(TransformationType))]
    public class DeconvolutionTaskParameters : DeconvolutionRelatedTaskParameters, ISingleTileProcessing, IMissingDataTolerable, IInputDeleting
    {
        #region Information

        [IgnoreDataMember]
        public override IEnumerable<int> AffectedSliceIndices
        {
            get
            {
                int sliceInputFirst, sliceInputLast;
                GetInputSliceIndices(out sliceInputFirst, out sliceInputLast);
                int affectedInputSlicesCount = sliceInputLast - sliceInputFirst + 1;
                var inputResult = Enumerable.Range(sliceInputFirst, affectedInputSlicesCount);

                int sliceOutputFirst, sliceOutputLast;
                GetOutputSliceIndices(out sliceOutputFirst, out sliceOutputLast);
                int affectedOutputSlicesCount = sliceOutputLast - sliceOutputFirst + 1;
                var outputResult = Enumerable.Range(sliceOutputFirst, affectedOutputSlicesCount);

                // Union drops duplicates, and since the output range equals the input range, the
                // result is just the input range.
                return inputResult.Union(outputResult);
            }
        }

        public override string ShowInfo()
        {
            int sliceFirst, sliceLast;
            GetOutputSliceIndices(out sliceFirst, out sliceLast);
            // Tile and slice numbers are shown 1-based, Y before X.
            return string.Format("Deconvolving tile [{0},{1}] in slices {2}-{3} of a tileset in folder '{4}'.", YTile + 1, XTile + 1, sliceFirst + 1, sliceLast + 1, InputDir);
        }

        public override string ToString()
        {
            // The tile coordinates are appended to the base type name, so tasks for different
            // tiles print differently.
            return base.ToString() + string.Format(", {0} = {1}, {2} = {3}", @"XTile", XTile, @"YTile", YTile);
        }

        protected override string GetInputImageFilename(int tileXIndex, int tileYIndex, int sliceIndex, string extension, int cutIndex, int energyIndex, int channelIndex = 0, int time = 0)
        {
            return GetPluginDataImageFilename(tileXIndex, tileYIndex, cutIndex, energyIndex, extension, channelIndex);
        }

        protected override string GetOutputImageFilename(int tileXIndex, int tileYIndex, int sliceIndex, string extension, int cutIndex, int energyIndex, int channelIndex = 0, int time = 0)
        {
            // Input and output share one plugin-data name, ignoring slice index and time.
            return GetPluginDataImageFilename(tileXIndex, tileYIndex, cutIndex, energyIndex, extension, channelIndex);
        }


        // Same as input indices.
        private void GetOutputSliceIndices(out int sliceStart, out int sliceStop)
        {
            GetInputSliceIndices(out sliceStart, out sliceStop);
        }

        private void GetInputSliceIndices(out int sliceStart, out int sliceStop)
        {
            int subStackEndSlice = StackIndex.GetLastEnergySliceIndex(CutIndex, NumberOfEnergies);
            sliceStop = subStackEndSlice;
            // Unlike the following tasks' window, no margin is subtracted, so the whole stack is
            // covered. With NumberOfEnergies 2 the size is 6, so last slice 9 gives 4-9, and last
            // slice 3 gives start -2, clamped to 0, so 0-3. A negative stop gives the empty
            // (0,-1).
            sliceStart = sliceStop - InputStackSize + 1;
            if (sliceStop < 0)
            {
                sliceStart = 0;
                sliceStop = -1;
            }
            else if (sliceStart < 0)
            {
                sliceStart = 0;
            }
        }

        #endregion

        #region Parameters
        
        [DataMember]
        public TransformationType RegistrationTypeUsedBetweenCuts { get; set; } = TransformationType.Affine;

        [DataMember]
        public TransformationType RegistrationTypeUsedBetweenEnergies { get; set; } = TransformationType.Affine;

        [DataMember]
        public int ReferenceEnergyIndex { get; set; }

        /// <summary>
        /// The iteration limits default to 100 for IterationMaximum and 20 for IterationInGpu.
        /// </summary>
        [DataMember]
        public int IterationMaximum { get; set; } = 100;

        [DataMember]
        public int IterationInGpu { get; set; } = 20;

        [DataMember]
        public int XTile { get; set; }

        [DataMember]
        public int YTile { get; set; }

        [DataMember]
        public bool CompleteDataRequired { get; set; }

        [DataMember]
        public bool DeleteNotNeededInputsAfterUse { get; set; }

        #endregion
    }
}

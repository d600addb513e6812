/*
 * Computes which slices a task running after deconvolution reads, with a window that depends on
 * whether deconvolution and registration were done. InputStackSize and InputStackMargin switch
 * between the base class's three-cut deconvolution stack and a single cut of NumberOfEnergies
 * slices. The private GetInputSliceIndices turns them into an inclusive, clamped range that ends
 * at a cut's last energy slice. AffectedSliceIndices and subclasses use this range for the current
 * cut, or for the previous cut through GetInputSliceIndicesForPreviousCut.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions.Utils;

// ReSharper disable ExplicitCallerInfoArgument

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable, DataContract, TaskValue, KnownType(typeof(DeconvolutionRelatedTaskParameters))]
    public abstract class DeconvolutionFollowingTaskParameters : DeconvolutionRelatedTaskParameters
    {
        [DataMember]
        public bool RegistrationPerformed { get; set; }
        [DataMember]
        public bool DeconvolutionPerformed { get; set; }

        [IgnoreDataMember]
        public override IEnumerable<int> AffectedSliceIndices
        {
            get
            {
                int sliceFirst, sliceLast;
                GetInputSliceIndices(out sliceFirst, out sliceLast);
                int affectedSlicesCount = sliceLast - sliceFirst + 1;
                // For the empty (0,-1) range the count is zero, so Enumerable.Range yields nothing
                // instead of throwing on a negative count.
                return Enumerable.Range(sliceFirst, affectedSlicesCount);
            }
        }

        [IgnoreDataMember]
        public override int InputStackSize
        {
            get
            {
                // Without deconvolution the input is only this cut's NumberOfEnergies slices, with
                // no margin.
                if (DeconvolutionPerformed)
                    return base.InputStackSize;
                else
                    return NumberOfEnergies;
            }
        }

        [IgnoreDataMember]
        public override int InputStackMargin
        {
            get
            {
                if (DeconvolutionPerformed)
                    return base.InputStackMargin;
                else
                    return 0;
            }
        }

        public void GetInputSliceIndices(out int sliceStart, out int sliceStop)
        {
            int subStackEndSlice = StackIndex.GetLastEnergySliceIndex(CutIndex, NumberOfEnergies);
            GetInputSliceIndices(subStackEndSlice, out sliceStart, out sliceStop);
        }
        protected void GetInputSliceIndicesForPreviousCut(out int sliceStart, out int sliceStop)
        {
            int subStackEndSlice = StackIndex.GetLastEnergySliceIndex(CutIndex - 1, NumberOfEnergies);
            // Passing false skips the sub-stack-end widening, so the previous cut always gets the
            // narrow window.
            GetInputSliceIndices(subStackEndSlice, out sliceStart, out sliceStop, false);
        }

        private void GetInputSliceIndices(int subStackEndSlice, out int sliceStart, out int sliceStop, bool checkForBeginingAndEnd = true)
        {
            // Example with NumberOfEnergies 2 and deconvolution: width is 6 - 4 = 2, and end slice
            // 9 gives stop 5 and start 4. At a sub-stack end it widens to 6 slices, 4-9. Without
            // deconvolution the margin is 0, so end slice 9 gives 8-9.
            int width = InputStackSize - 2 * InputStackMargin; // number of separate energies

            sliceStop = subStackEndSlice - 2 * InputStackMargin;
            if (checkForBeginingAndEnd)
            {
                if (Stack.IsSubStackEnd(subStackEndSlice))
                {
                    width += 2 * InputStackMargin;
                    sliceStop += 2 * InputStackMargin;
                }
            }
            sliceStart = sliceStop - width + 1;
            // A negative stop means no slice exists yet, so the range becomes the empty (0,-1).
            // Otherwise only the start is clamped to 0.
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
    }
}

/*
 * Defines the slice stack a deconvolution-related task reads: three cuts of NumberOfEnergies
 * slices each, ending at the current cut's last energy slice, with one cut of margin on each side.
 * Subclasses can override both the stack size and the margin.
 */
using System;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions.Utils;

// ReSharper disable ExplicitCallerInfoArgument

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable, DataContract, TaskValue, KnownType(typeof(VsTaskParameters))]
    public abstract class DeconvolutionRelatedTaskParameters : VsTaskParameters
    {
        public static readonly int NumberOfCutsUsedByDeconvolution = 3;

        [IgnoreDataMember]
        public virtual int InputStackSize => NumberOfCutsUsedByDeconvolution * NumberOfEnergies;

        [IgnoreDataMember]
        public virtual int InputStackMargin => NumberOfEnergies;

        [IgnoreDataMember]
        public int InputStackFirstSliceIndex
        {
            get
            {
                // The bounds are inclusive. With NumberOfEnergies 2 and last slice 9, the size is
                // 6 and the first slice is 4. No clamping at 0 is done here.
                return InputStackLastSliceIndex - InputStackSize + 1;
            }
        }

        [IgnoreDataMember]
        public int InputStackLastSliceIndex
        {
            get
            {
                return StackIndex.GetLastEnergySliceIndex(CutIndex, NumberOfEnergies);
            }
        }
    }
}

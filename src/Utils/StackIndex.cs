namespace BraroTec.ProcessingService.TaskDefinitions.Utils
{
    /// <summary>
    /// Slices are stored cut-major: all energies of one cut are adjacent, so slice = cut *
    /// numberOfEnergies + energy. With 3 energies, slice 7 is cut 2, energy 1.
    /// </summary>
    public static class StackIndex
    {
        /// <summary>
        /// Get stack cut index
        /// </summary>
        /// <param name="iSlice"></param>
        /// <param name="numberOfEnergies"></param>
        /// <returns></returns>
        public static int GetCutIndex(int iSlice, int numberOfEnergies)
        {
            // Integer division truncates, so every energy slice of a cut maps to the same cut;
            // numberOfEnergies of zero throws DivideByZeroException.
            return iSlice / numberOfEnergies;
        }

        /// <summary>
        /// Get stack energy index
        /// </summary>
        /// <param name="iSlice"></param>
        /// <param name="numberOfEnergies"></param>
        /// <returns></returns>
        public static int GetEnergyIndex(int iSlice, int numberOfEnergies)
        {
            // Negative iSlice gives a negative remainder in C#, so callers must pass non-negative
            // indices.
            return iSlice % numberOfEnergies;
        }

        /// <summary>
        /// Get index of the slice in the original acquisition order (not processing order) - if there are more energies on the Z axis, they do not have to be in that order
        /// </summary>
        /// <param name="iEnergy"></param>
        /// <param name="energiesPositions">Positions of the energies in the .rgb file</param>
        /// <returns></returns>
        public static int GetEnergyAcquisitionOrderIndex(int iEnergy, int[] energiesPositions)
        {
            // energiesPositions maps processing energy index to its position in the file; its
            // length must be at least numberOfEnergies or this throws IndexOutOfRangeException.
            return energiesPositions[iEnergy];
        }

        /// <summary>
        /// Get index of the slice in the original acquisition order (not processing order) - if there are more energies on the Z axis, they do not have to be in that order
        /// </summary>
        /// <param name="iSlice">Index of the slice for processing</param>
        /// <param name="numberOfEnergies"></param>
        /// <param name="energiesPositions">Positions of the energies in the .rgb file</param>
        /// <returns></returns>
        public static int GetEnergyAcquisitionOrderIndex(int iSlice, int numberOfEnergies, int[] energiesPositions)
        {
            // Only the energy part is remapped here, so the result is an energy position, not a
            // full slice index.
            int iE = GetEnergyIndex(iSlice, numberOfEnergies);
            return GetEnergyAcquisitionOrderIndex(iE, energiesPositions);
        }

        /// <summary>
        /// Get index of the slice for processing
        /// </summary>
        /// <param name="iCut"></param>
        /// <param name="iEnergy"></param>
        /// <param name="numberOfEnergies"></param>
        /// <returns></returns>
        public static int GetSliceIndex(int iCut, int iEnergy, int numberOfEnergies)
        {
            return iCut * numberOfEnergies + iEnergy;
        }

        /// <summary>
        /// Get index of the first energy slice for a given processing cut index
        /// </summary>
        /// <param name="iCut"></param>
        /// <param name="numberOfEnergies"></param>
        /// <returns></returns>
        public static int GetFirstEnergySliceIndex(int iCut, int numberOfEnergies)
        {
            return GetSliceIndex(iCut, 0, numberOfEnergies);
        }

        /// <summary>
        /// Get index of the last energy slice for a given processing cut index
        /// </summary>
        /// <param name="iCut"></param>
        /// <param name="numberOfEnergies"></param>
        /// <returns></returns>
        public static int GetLastEnergySliceIndex(int iCut, int numberOfEnergies)
        {
            // Assumes numberOfEnergies is at least 1; with zero this returns the slice before the
            // cut.
            return GetSliceIndex(iCut, numberOfEnergies - 1, numberOfEnergies);
        }

        /// <summary>
        /// Get index of the slice in the original acquisition order (not processing order) - if there are more energies on the Z axis, they do not have to be in that order
        /// </summary>
        /// <param name="iCut"></param>
        /// <param name="iEnergy">Index of the energy in the processing order</param>
        /// <param name="numberOfEnergies"></param>
        /// <param name="energiesPositions">Positions of the energies in the .rgb file</param>
        /// <returns></returns>
        public static int GetSliceAcquisitionOrderIndex(int iCut, int iEnergy, int numberOfEnergies, int[] energiesPositions)
        {
            // The cut stays the same; only the energy offset inside the cut is permuted. With 3
            // energies, positions {2,0,1}, cut 4 energy 0 gives 4*3+2 = 14.
            int sliceEnergy = GetEnergyAcquisitionOrderIndex(iEnergy, energiesPositions);
            return GetSliceIndex(iCut, sliceEnergy, numberOfEnergies);
        }

        /// <summary>
        /// Get index of the slice in the original acquisition order (not processing order) - if there are more energies on the Z axis, they do not have to be in that order
        /// </summary>
        /// <param name="iSlice">Index of the slice for processing</param>
        /// <param name="numberOfEnergies"></param>
        /// <param name="energiesPositions">Positions of the energies in the .rgb file</param>
        /// <returns></returns>
        public static int GetSliceAcquisitionOrderIndex(int iSlice, int numberOfEnergies, int[] energiesPositions)
        {
            // Splitting and recombining keeps the cut, so for slice 13 with 3 energies and
            // positions {2,0,1}: cut 4, energy 1 maps to 0, result 12.
            int iCut = GetCutIndex(iSlice, numberOfEnergies);
            int iEnergy = GetEnergyAcquisitionOrderIndex(iSlice, numberOfEnergies, energiesPositions);
            return GetSliceIndex(iCut, iEnergy, numberOfEnergies);
        }       

    }
}

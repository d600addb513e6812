/*
 * Parameters for stitching all tiles of a tileset over the current cut's slices, with options for
 * denoising, background correction, normalization, blending and cropping. The slice range comes
 * from the inherited window of DeconvolutionFollowingTaskParameters. RegistrationPerformed and
 * DeconvolutionPerformed decide which tile images are read and which slices' inputs may be deleted
 * afterwards. Output images get the stitched name per cut and energy, the same name
 * HybridLdmFeedTaskParameters reads.
 */
using System;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions.Features;
using BraroTec.ProcessingService.TaskDefinitions.Utils;

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable, DataContract, TaskValue, KnownType(typeof(DeconvolutionFollowingTaskParameters))]
    public class StitchingAndStackRegistrationTaskParameters : DeconvolutionFollowingTaskParameters, IAllTilesProcessing, IInputImagesNormalizable, IMissingDataTolerable, IInputDeleting
    {
        #region Information

        public override string ShowInfo()
        {
            int slicesFrom, slicesTo;
            GetInputSliceIndices(out slicesFrom, out slicesTo);
            
            // An empty (0,-1) range from GetInputSliceIndices means no slice is ready to stitch.
            if (slicesTo < slicesFrom)
            {
                return string.Format("No slices to stitch for '{0}' in folder '{1}'.", TileSetName, InputDir);
            }
            else
            {
                // Tile counts are shown Y by X and slices 1-based, with singular wording for a
                // one-slice range.
                return string.Format("Stitching {0}x{1} tiles in ", NumTilesY, NumTilesX) +
                    (slicesFrom == slicesTo ? string.Format("slice {0} ", slicesFrom + 1) : string.Format("slices {0}-{1} ", slicesFrom + 1, slicesTo + 1))
                    + string.Format("of '{0}' in folder '{1}'.", TileSetName, InputDir);
            }
        }

        public void GetSliceIndicesForInputDeletion(out int sliceStart, out int sliceStop)
        {
            // After deconvolution, the inputs to delete cover the same range that is being
            // stitched.
            if (DeconvolutionPerformed)
            {
                GetInputSliceIndices(out sliceStart, out sliceStop);
            }
            else if (RegistrationPerformed)
            {
                // With registration only, the previous cut's narrow window is used, without
                // widening at a sub-stack end.
                GetInputSliceIndicesForPreviousCut(out sliceStart, out sliceStop);
            }
            else
            {
                // With neither step done, the (0,-1) range selects no slices.
                sliceStart = 0;
                sliceStop = -1;
            }
        }

        protected override string GetInputImageFilename(int tileXIndex, int tileYIndex, int sliceIndex, string extension, int cutIndex, int energyIndex, int channelIndex = 0, int time = 0)
        {
            // Registered or deconvolved tiles are read from plugin data named by cut and energy.
            // Raw tiles come from layer data, whose name also uses slice index and time.
            if (RegistrationPerformed || DeconvolutionPerformed)
                return GetPluginDataImageFilename(tileXIndex, tileYIndex, cutIndex, energyIndex, extension, channelIndex);
            return GetLayerDataImageFilename(tileXIndex, tileYIndex, sliceIndex, cutIndex, energyIndex, extension, channelIndex, time);
        }

        protected override string GetOutputImageFilename(int tileXIndex, int tileYIndex, int sliceIndex, string extension, int cutIndex, int energyIndex, int channelIndex = 0, int time = 0)
        {
            // Tile indices are ignored because there is one stitched image per cut and energy.
            return StitchingImageFilenameFormatter.GetStitchedFileName(cutIndex, energyIndex) + extension;
        }

        #endregion

        #region Parameters

        /// <summary>
        /// Tile file names default to base 'Tile_', separator '_' and six fixed digits.
        /// </summary>
        [DataMember]
        public string BaseFileName { get; set; } = @"Tile_";

        [DataMember]
        public string NumberSeparator { get; set; } = @"_";

        [DataMember]
        public bool UseFixedNumberOfDigits { get; set; } = true;

        [DataMember]
        public int NumberOfDigits { get; set; } = 6;

        [DataMember]
        public int NumberingStartsAt { get; set; }

        [DataMember]
        public int TileWidthDefinedByUser { get; set; }

        [DataMember]
        public int TileHeightDefinedByUser { get; set; }

        [DataMember]
        public bool BlendingOn { get; set; }

        [DataMember]
        public bool PreferLessExposedPixels { get; set; } = true;

        [DataMember]
        public bool CroppingOn { get; set; }

        [DataMember]
        public int CanvasMargin_px { get; set; }

        [DataMember]
        public double TileSetOverlapX { get; set; }

        [DataMember]
        public double TileSetOverlapY { get; set; }

        /// <summary>
        /// The denoising defaults are median radius 1, strength 1.0 and Gaussian standard deviation
        /// 1.2, while DenoisingOn itself defaults to false.
        /// </summary>
        [DataMember]
        public int DenoisingMedianRadius { get; set; } = 1;

        [DataMember]
        public double DenoisingMedianStrength { get; set; } = 1.0;

        [DataMember]
        public double DenoisingGaussianBlurStDev { get; set; } = 1.2;

        [DataMember]
        public string OutFile { get; set; }

        [DataMember]
        public string FileExtension { get; set; }

        [DataMember]
        public string TileSetName { get; set; }

        [DataMember]
        public int NumTilesY { get; set; }

        [DataMember]
        public int NumTilesX { get; set; }

        [DataMember]
        public bool DenoisingOn { get; set; }

        /// <summary>
        /// Background correction and normalization default to on, and Clipping defaults to 0.05.
        /// </summary>
        [DataMember]
        public bool BackgroundCorrectionOn { get; set; } = true;

        [DataMember]
        public bool ImageNormalizationOn { get; set; } = true;

        [DataMember]
        public double Clipping { get; set; } = 0.05;

        [DataMember]
        public bool CompleteDataRequired { get; set; }

        [DataMember]
        public bool DeleteNotNeededInputsAfterUse { get; set; }

        #endregion
    }
}

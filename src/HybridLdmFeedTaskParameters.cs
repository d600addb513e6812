/*
 * Parameters for a task that adds stitched slices of a tileset into a hybrid LDM file in
 * OutputDir. The slice range comes from the inherited GetInputSliceIndices, so it follows the
 * deconvolution and sub-stack rules of DeconvolutionFollowingTaskParameters. Both file-name
 * overrides return the stitched name for a cut and energy.
 */
using System;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions.Features;
using BraroTec.ProcessingService.TaskDefinitions.Utils;

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable, DataContract, TaskValue, KnownType(typeof(DeconvolutionFollowingTaskParameters))]
    public class HybridLdmFeedTaskParameters : DeconvolutionFollowingTaskParameters, IMissingDataTolerable
    {
        #region Information

        public override string ShowInfo()
        {
            int slicesFrom, slicesTo;
            GetInputSliceIndices(out slicesFrom, out slicesTo);

            // The inherited range is (0,-1) when no slice is available yet, which puts the stop
            // below the start.
            if (slicesTo < slicesFrom)
            {
                return string.Format("No slices to add for '{0}' into Amira's hybrid LDM file in folder '{1}'.", TileSetName, OutputDir);
            }
            else
            {
                // Slice numbers are 1-based, and a one-slice range is worded as a single slice.
                return "Adding " +
                    (slicesFrom == slicesTo ? string.Format("slice {0} ", slicesFrom + 1) : string.Format("slices {0}-{1} ", slicesFrom + 1, slicesTo + 1))
                    + string.Format("of '{0}' into Amira's hybrid LDM file in folder '{1}'.", TileSetName, OutputDir);
            }
        }

        /// <summary>
        /// Reads the stitched images under the name StitchingAndStackRegistrationTaskParameters
        /// writes them.
        /// </summary>
        protected override string GetInputImageFilename(int tileXIndex, int tileYIndex, int sliceIndex, string extension, int cutIndex, int energyIndex, int channelIndex = 0, int time = 0)
        {
            // Tile and slice indices are ignored; the name depends only on cut and energy. This
            // matches the name that StitchingAndStackRegistrationTaskParameters gives its output.
            return StitchingImageFilenameFormatter.GetStitchedFileName(cutIndex, energyIndex) + extension;
        }

        protected override string GetOutputImageFilename(int tileXIndex, int tileYIndex, int sliceIndex, string extension, int cutIndex, int energyIndex, int channelIndex = 0, int time = 0)
        {
            // The output name is identical to the input name, so both refer to the same stitched
            // file.
            return StitchingImageFilenameFormatter.GetStitchedFileName(cutIndex, energyIndex) + extension;
        }

        #endregion

        #region Parameters

        [DataMember]
        public int TilesetImageWidth_px { get; set; }

        [DataMember]
        public int TilesetImageHeight_px { get; set; }

        [DataMember]
        public int CanvasMargin_px { get; set; }

        [DataMember]
        public string OutFile { get; set; }

        [DataMember]
        public string TileSetName { get; set; }

        [DataMember]
        public bool RecordHybridWriterActionsForDebug { get; set; }

        [DataMember]
        public bool CompleteDataRequired { get; set; }

        #endregion
    }
}

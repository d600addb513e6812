/*
 * Holds the settings of a task that works on one tile, given by XTile and YTile, of one cut, and
 * decides how that task's image files are named. Slice indices and file names come from CutIndex
 * and NumberOfEnergies of the base class. Input files get the layer-data pattern, which carries
 * the slice index and time; output files get the plugin-data pattern, which has neither.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions.Enums;
using BraroTec.ProcessingService.TaskDefinitions.Features;
using BraroTec.ProcessingService.TaskDefinitions.Utils;

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable]
    [KnownType(typeof(VsTaskParameters))]
    [KnownType(typeof(TransformationType))]
    [TaskValue]
    [DataContract]
    public class TileStackRegistrationTaskParameters : VsTaskParameters, ISingleTileProcessing, IInputImagesNormalizable, IMissingDataTolerable
    {
        /// <summary>
        /// These constants are the initial values of the two transform type properties below for an
        /// instance made through a constructor.
        /// </summary>
        [IgnoreDataMember]
        public const TransformationType BetweenCutsTransformTypeDefault = TransformationType.Affine;
        [IgnoreDataMember]
        public const TransformationType BetweenEnergiesTransformTypeDefault = TransformationType.Affine;

        [DataMember]
        public TransformationType BetweenCutsTransformType { get; set; } = BetweenCutsTransformTypeDefault;

        [DataMember]
        public TransformationType BetweenEnergiesTransformType { get; set; } = BetweenEnergiesTransformTypeDefault;

        [DataMember]
        public int ReferenceEnergyIndex { get; set; }

        /// <summary>
        /// Lists the slices this one task touches: NumberOfEnergies consecutive indices, one per
        /// energy of the cut, starting at the index StackIndex gives for CutIndex. With
        /// NumberOfEnergies of 0 the range is empty, and a negative count makes Enumerable.Range
        /// throw.
        /// </summary>
        [IgnoreDataMember]
        public override IEnumerable<int> AffectedSliceIndices
        {
            get
            {
                var firstSliceIndex = StackIndex.GetFirstEnergySliceIndex(CutIndex, NumberOfEnergies);
                // With NumberOfEnergies = 3 and CutIndex = 2 this yields slices 6, 7 and 8.
                return Enumerable.Range(firstSliceIndex, NumberOfEnergies);
            }
        }

        [DataMember]
        public int XTile { get; set; }

        [DataMember]
        public int YTile { get; set; }

        [DataMember]
        public bool DenoisingOn { get; set; }

        [DataMember]
        public int DenoisingMedianRadius { get; set; } = 1;

        [DataMember]
        public double DenoisingMedianStrength { get; set; } = 1;

        [DataMember]
        public double DenoisingGaussianBlurStDev { get; set; } = 1.2;

        [DataMember]
        public bool BackgroundCorrectionOn { get; set; } = true;

        [DataMember]
        public bool ImageNormalizationOn { get; set; } = true;

        [DataMember]
        public double Clipping { get; set; } = 0.05;

        [DataMember]
        public bool CompleteDataRequired { get; set; }

        public override string ShowInfo()
        {
            // Tile and cut numbers are shown one-based and row first: XTile 0, YTile 2 and
            // CutIndex 4 read as tile [3,1] of physical slice 5.
            return $"Registering tile [{YTile + 1},{XTile + 1}] of " +
                   $"physical slice {CutIndex + 1} of a tileset in folder '{InputDir}'.";
        }

        public override string ToString()
        {
            // Unlike ShowInfo, the tile indices are appended zero-based.
            return base.ToString() + $", {nameof(XTile)} = {XTile}, {nameof(YTile)} = {YTile}";
        }

        protected override string GetInputImageFilename(int tileXIndex, int tileYIndex, int sliceIndex, string extension, int cutIndex, int energyIndex,
            int channelIndex = 0, int time = 0)
        {
            // Channel and time are passed on, but the public base overload always leaves them at
            // 0.
            return GetLayerDataImageFilename(tileXIndex, tileYIndex, sliceIndex, cutIndex, energyIndex, extension, channelIndex, time);
        }

        protected override string GetOutputImageFilename(int tileXIndex, int tileYIndex, int sliceIndex, string extension, int cutIndex, int energyIndex,
            int channelIndex = 0, int time = 0)
        {
            // Slice index and time are dropped, so the output name depends only on tile, cut,
            // energy, channel and extension.
            return GetPluginDataImageFilename(tileXIndex, tileYIndex, cutIndex, energyIndex, extension, channelIndex);
        }
    }
}

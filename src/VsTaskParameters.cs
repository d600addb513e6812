/*
 * Base for task parameters that address image files by tile, cut and energy, building their names
 * from three composite format strings. The public GetInputImageFilename and GetOutputImageFilename
 * either use the fixed VS1 pattern when IsVs1Task is set, or compute a slice index and hand off to
 * the protected abstract overloads, where a derived class picks the layer-data or plugin-data
 * pattern through the protected static helpers. All three patterns read their arguments at the
 * positions in NameArguments, so every string.Format call here passes the same eight values in
 * that order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions.DataStructures;

namespace BraroTec.ProcessingService.TaskDefinitions
{
    [Serializable]
    [KnownType(typeof(TaskParameters))]
    [KnownType(typeof(Stack))]
    [KnownType(typeof(SubStack))]
    [DataContract]
    public abstract class VsTaskParameters : TaskParameters
    {
        /// <summary>
        /// Argument positions shared by the format strings and by every string.Format call below;
        /// renumbering one moves its placeholder in all three patterns, so the value lists in those
        /// calls must be reordered to match.
        /// </summary>
        private enum NameArguments
        {
            TileXIndex = 0,
            TileYIndex = 1,
            PlaneIndex = 2,
            CutIndex = 3,
            EnergyIndex = 4,
            ChannelIndex = 5,
            Time = 6,
            Extension = 7
        }

        /// <summary>
        /// Yields {0:000000}_{1:000000}_{3:000000}_{4:000000}{7}: tile X, tile Y, cut and energy
        /// padded to six digits, then the extension as given, so tile X 2, tile Y 5, cut 1, energy
        /// 0 and .tif give 000002_000005_000001_000000.tif.
        /// </summary>
        [IgnoreDataMember]
        private static readonly string VS1ImageNameFormat =
            $"{{{(int)NameArguments.TileXIndex}:000000}}_{{{(int)NameArguments.TileYIndex}:000000}}_{{{(int)NameArguments.CutIndex}:000000}}_{{{(int)NameArguments.EnergyIndex}:000000}}{{{(int)NameArguments.Extension}}}";

        /// <summary>
        /// Tile Y comes before tile X here; with the one-based values from
        /// GetLayerDataImageFilename, tile X 0, tile Y 1, slice 7, cut 2, energy 1, channel 0, time
        /// 0 and .tif give Tile_002-001-000007_0-000.s0003_e02.tif.
        /// </summary>
        [IgnoreDataMember]
        private static readonly string formatLayerData =
            $"Tile_{{{(int)NameArguments.TileYIndex}:000}}-{{{(int)NameArguments.TileXIndex}:000}}-{{{(int)NameArguments.PlaneIndex}:000000}}_{{{(int)NameArguments.ChannelIndex}:0}}-{{{(int)NameArguments.Time}:000}}.{GetCutNumberFormatString((int)NameArguments.CutIndex)}_{GetEnergyNumberFormatString((int)NameArguments.EnergyIndex)}{{{(int)NameArguments.Extension}}}";

        /// <summary>
        /// Has no plane or time placeholder, so those arguments are ignored; tile X 0, tile Y 1,
        /// cut 2, energy 1, channel 0 and .tif give Tile_y002_x001_c0_s0003_e02.tif.
        /// </summary>
        [IgnoreDataMember]
        private static readonly string formatPluginData =
            $"Tile_{GetTileYNumberPluginDataFormatString((int)NameArguments.TileYIndex)}_{GetTileXNumberPluginDataFormatString((int)NameArguments.TileXIndex)}_{GetChannelNumberPluginDataFormatString((int)NameArguments.ChannelIndex)}_{GetCutNumberFormatString((int)NameArguments.CutIndex)}_{GetEnergyNumberFormatString((int)NameArguments.EnergyIndex)}{{{(int)NameArguments.Extension}}}";

        [DataMember]
        public bool IsVs1Task { get; set; }

        /// <summary>
        /// The files of the Input tile set.
        /// </summary>
        [DataMember]
        public string InputDir { get; set; }

        /// <summary>
        /// The files of the OutputDir tile set.
        /// </summary>
        [DataMember]
        public string OutputDir { get; set; }

        [DataMember]
        public Stack Stack { get; set; }

        [DataMember]
        public int CutIndex { get; set; }

        [DataMember]
        public int NumberOfEnergies { get; set; }

        /// <summary>
        /// False for zero or negative NumberOfEnergies as well as for one.
        /// </summary>
        [IgnoreDataMember]
        public bool IsMultiEnergy => NumberOfEnergies > 1;

        [IgnoreDataMember]
        public abstract IEnumerable<int> AffectedSliceIndices { get; }

        public override string ToString()
        {
            return base.ToString() + $"; {nameof(CutIndex)} = {CutIndex}, {nameof(NumberOfEnergies)} = {NumberOfEnergies}";
        }

        /// <summary>
        /// These public helpers reuse the pattern pieces with argument 0, so their text matches the
        /// corresponding field of a full file name; tile and cut are shown one-based, the channel
        /// as given.
        /// </summary>
        public static string GetTileXNumberPluginDataString(int tileXIndex)
        {
            var formatString = GetTileXNumberPluginDataFormatString(tileXIndexArgumentIndex: 0);
            return string.Format(formatString, tileXIndex + 1);
        }

        public static string GetTileYNumberPluginDataString(int tileYIndex)
        {
            var formatString = GetTileYNumberPluginDataFormatString(tileYIndexArgumentIndex: 0);
            return string.Format(formatString, tileYIndex + 1);
        }

        public static string GetChannelNumberPluginDataString(int channelIndex = 0)
        {
            var formatString = GetChannelNumberPluginDataFormatString(channelIndexArgumentIndex: 0);
            return string.Format(formatString, channelIndex);
        }

        public static string GetCutNumberString(int cutIndex)
        {
            var formatString = GetCutNumberFormatString(cutIndexArgumentIndex: 0);
            return string.Format(formatString, cutIndex + 1);
        }

        /// <summary>
        /// Returns a format piece, not text: the argument index goes into the placeholder, so 0
        /// gives x{0:000}. Zero padding only widens, so 1234 is written in full.
        /// </summary>
        private static string GetTileXNumberPluginDataFormatString(int tileXIndexArgumentIndex)
        {
            return "x{" + tileXIndexArgumentIndex + ":000}";
        }

        private static string GetTileYNumberPluginDataFormatString(int tileYIndexArgumentIndex)
        {
            return "y{" + tileYIndexArgumentIndex + ":000}";
        }

        private static string GetChannelNumberPluginDataFormatString(int channelIndexArgumentIndex)
        {
            return "c{" + channelIndexArgumentIndex + ":0}";
        }

        private static string GetCutNumberFormatString(int cutIndexArgumentIndex)
        {
            return "s{" + cutIndexArgumentIndex + ":0000}";
        }

        private static string GetEnergyNumberFormatString(int energyIndexArgumentIndex)
        {
            return "e{" + energyIndexArgumentIndex + ":00}";
        }

        public string GetInputImageFilename(int cutIndex, int energyIndex, int tileXIndex, int tileYIndex, string extension = ".tif")
        {
            // The VS1 branch ignores NumberOfEnergies and keeps all indices zero-based.
            if (IsVs1Task)
            {
                return GetVS1ImageFilename(cutIndex, energyIndex, tileXIndex, tileYIndex, extension);
            }

            // For example cut 2 with 3 energies and energy 1 gives slice 7; the derived override
            // then chooses the pattern.
            var sliceIndex = cutIndex * NumberOfEnergies + energyIndex;
            return GetInputImageFilename(tileXIndex, tileYIndex, sliceIndex, extension, cutIndex, energyIndex);
        }

        public string GetOutputImageFilename(int cutIndex, int energyIndex, int tileXIndex, int tileYIndex, string extension = ".tif")
        {
            // Same VS1 call as for input, so a VS1 task reads and writes the same file name for
            // given indices.
            if (IsVs1Task)
            {
                return GetVS1ImageFilename(cutIndex, energyIndex, tileXIndex, tileYIndex, extension);
            }

            var sliceIndex = cutIndex * NumberOfEnergies + energyIndex;
            return GetOutputImageFilename(tileXIndex, tileYIndex, sliceIndex, extension, cutIndex, energyIndex);
        }

        private static string GetVS1ImageFilename(int cutIndex, int energyIndex, int tileXIndex, int tileYIndex, string extension)
        {
            // Plane, channel and time are passed as 0, as the VS1 pattern does not use them.
            return string.Format(VS1ImageNameFormat, tileXIndex, tileYIndex, 0, cutIndex, energyIndex, 0, 0, extension);
        }

        protected static string GetLayerDataImageFilename(int tileXIndex, int tileYIndex, int sliceIndex,
            int cutIndex, int energyIndex, string extension, int channelIndex = 0, int time = 0)
        {
            // Tile, cut and energy are made one-based; slice index, channel and time are written
            // as given.
            return string.Format(formatLayerData, tileXIndex + 1, tileYIndex + 1, sliceIndex, cutIndex + 1,
                energyIndex + 1, channelIndex, time, extension);
        }

        protected static string GetPluginDataImageFilename(int tileXIndex, int tileYIndex, int cutIndex,
            int energyIndex, string extension, int channelIndex = 0)
        {
            // Plane and time are fixed at 0 since the plugin-data pattern has no place for them;
            // the channel stays zero-based.
            return string.Format(formatPluginData, tileXIndex + 1, tileYIndex + 1, 0, cutIndex + 1, energyIndex + 1, channelIndex, 0, extension);
        }

        /// <summary>
        /// Called by the public overload with channel and time left at their defaults of 0.
        /// </summary>
        protected abstract string GetInputImageFilename(int tileXIndex, int tileYIndex, int sliceIndex, string extension,
            int cutIndex, int energyIndex, int channelIndex = 0, int time = 0);

        protected abstract string GetOutputImageFilename(int tileXIndex, int tileYIndex, int sliceIndex, string extension,
            int cutIndex, int energyIndex, int channelIndex = 0, int time = 0);
    }
}

/*
 * Pins StackIndex's slice arithmetic and the image names each task type builds. A slice index
 * packs a cut and an energy as cut × energies + energy. Names show cut, energy and tile numbers
 * one-based, except Vs1 names, which carry raw indices. The expected strings also tie one task's
 * output name to the next task's input name.
 */
using BraroTec.ProcessingService.TaskDefinitions;
using BraroTec.ProcessingService.TaskDefinitions.DataStructures;
using BraroTec.ProcessingService.TaskDefinitions.Utils;
using Xunit;

namespace TaskDefinitions.Tests
{
    public class SliceArithmeticAndFileNameTests
    {
        [Fact]
        public void SliceIndexArithmetic()
        {
            // With 3 energies, slice 7 is cut 7 / 3 = 2 and energy 7 % 3 = 1. GetSliceIndex
            // reverses this as 2 × 3 + 1 = 7, and cut 2 spans slices 6 to 8.
            Assert.Equal(2, StackIndex.GetCutIndex(7, 3));
            Assert.Equal(1, StackIndex.GetEnergyIndex(7, 3));
            Assert.Equal(7, StackIndex.GetSliceIndex(2, 1, 3));
            Assert.Equal(6, StackIndex.GetFirstEnergySliceIndex(2, 3));
            Assert.Equal(8, StackIndex.GetLastEnergySliceIndex(2, 3));

            // positions is indexed by energy. Slice 13 is cut 4, energy 1, and positions[1] = 0,
            // so its acquisition-order slice is 4 × 3 + 0 = 12. For cut 4, energy 0, positions[0]
            // = 2 gives 4 × 3 + 2 = 14.
            var positions = new[] { 2, 0, 1 };
            Assert.Equal(0, StackIndex.GetEnergyAcquisitionOrderIndex(13, 3, positions));
            Assert.Equal(12, StackIndex.GetSliceAcquisitionOrderIndex(13, 3, positions));
            Assert.Equal(14, StackIndex.GetSliceAcquisitionOrderIndex(4, 0, 3, positions));
        }

        [Fact]
        public void StitchingNamesItsInputByWhatCameBeforeAndTheFeedReadsItsOutput()
        {
            var stitching = new StitchingAndStackRegistrationTaskParameters { NumberOfEnergies = 2, Stack = new Stack() };
            var feed = new HybridLdmFeedTaskParameters { NumberOfEnergies = 2, Stack = new Stack() };

            // With neither registration nor deconvolution, stitching reads layer-data tile names.
            // Either earlier step switches it to the plugin-data form with y, x and channel
            // fields. Both forms end in s0003_e02 for cut 2, energy 1.
            Assert.Equal("Tile_001-002-000005_0-000.s0003_e02.tif", stitching.GetInputImageFilename(2, 1, 1, 0));
            stitching.RegistrationPerformed = true;
            Assert.Equal("Tile_y001_x002_c0_s0003_e02.tif", stitching.GetInputImageFilename(2, 1, 1, 0));
            stitching.RegistrationPerformed = false;
            stitching.DeconvolutionPerformed = true;
            Assert.Equal("Tile_y001_x002_c0_s0003_e02.tif", stitching.GetInputImageFilename(2, 1, 1, 0));

            Assert.Equal("s0005_e02.tif", stitching.GetOutputImageFilename(4, 1, 1, 0));
            // The feed's input name ignores the tile arguments and equals stitching's output name
            // for the same cut and energy.
            Assert.Equal(stitching.GetOutputImageFilename(4, 1, 1, 0), feed.GetInputImageFilename(4, 1, 2, 3));
            Assert.Equal("s0005_e02.tif", feed.GetOutputImageFilename(4, 1, 0, 0));
        }

        [Fact]
        public void EachTaskTypeNamesItsImages()
        {
            const string layerData = "Tile_001-002-000005_0-000.s0003_e02.png";
            const string pluginData = "Tile_y001_x002_c0_s0003_e02.png";
            var expected = new (VsTaskParameters Task, string Input, string Output)[]
            {
                (new DeconvolutionTaskParameters(), pluginData, pluginData),
                (new DeconvolutionSubstituteTaskParameters(), pluginData, pluginData),
                (new TileStackRegistrationTaskParameters(), layerData, pluginData),
                (new TestTaskParameters(), layerData, layerData),
            };

            // Each pair shows which name form a task reads and writes: registration turns
            // layer-data names into plugin-data names, while the test task stays in layer data.
            foreach (var (task, input, output) in expected)
            {
                task.NumberOfEnergies = 2;
                Assert.Equal(input, task.GetInputImageFilename(2, 1, 1, 0, ".png"));
                Assert.Equal(output, task.GetOutputImageFilename(2, 1, 1, 0, ".png"));
            }
        }

        [Fact]
        public void Vs1TasksUseRawIndices()
        {
            var task = new StitchingAndStackRegistrationTaskParameters { NumberOfEnergies = 2, IsVs1Task = true };

            Assert.Equal("000001_000000_000002_000001.tif", task.GetInputImageFilename(2, 1, 1, 0));
            Assert.Equal("000001_000000_000002_000001.tif", task.GetOutputImageFilename(2, 1, 1, 0));
        }

        [Fact]
        public void NumberStringsAndStitchingNames()
        {
            Assert.Equal("x001", VsTaskParameters.GetTileXNumberPluginDataString(0));
            Assert.Equal("y003", VsTaskParameters.GetTileYNumberPluginDataString(2));
            Assert.Equal("c1", VsTaskParameters.GetChannelNumberPluginDataString(1));
            Assert.Equal("s0005", VsTaskParameters.GetCutNumberString(4));

            // The four arguments appear zero-padded to six digits after the toStitch prefix, and
            // GetBaseFileName of the first two is a prefix of the full name.
            var name = StitchingImageFilenameFormatter.GetForStitchingImageFilename(5, 1, 3, 2);
            Assert.Equal("toStitch000005_000001_000003_000002.tif", name);
            Assert.StartsWith(StitchingImageFilenameFormatter.GetBaseFileName(5, 1), name);
        }
    }
}

/*
 * Checks the text each of the fourteen task types in AllTasks gives from ShowInfo and ToString,
 * and which capability interfaces each implements. AllTasks returns a fresh list in a fixed order,
 * and the index-based assertions below depend on that order. Descriptions show slices, cuts and
 * tiles one-based. Stitching and feed tasks word a single slice, a range and an empty range
 * differently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraroTec.ProcessingService.TaskDefinitions;
using BraroTec.ProcessingService.TaskDefinitions.DataStructures;
using BraroTec.ProcessingService.TaskDefinitions.Features;
using Xunit;

namespace TaskDefinitions.Tests
{
    public class TaskDescriptionTests
    {
        /// <summary>
        /// Uses one sub-stack from 0 to endSliceIndex. With two energies, an end of 9 makes cut 4
        /// the last cut, while an end of 19 does not.
        /// </summary>
        private static Stack StackEndingAt(int endSliceIndex)
        {
            var stack = new Stack();
            stack.Add(SubStack.FromStartAndEnd(0, endSliceIndex, false));
            return stack;
        }

        private static StitchingAndStackRegistrationTaskParameters Stitching(int cutIndex, int energies, bool deconvolution, Stack stack) =>
            new StitchingAndStackRegistrationTaskParameters
            {
                CutIndex = cutIndex, NumberOfEnergies = energies, DeconvolutionPerformed = deconvolution, Stack = stack,
                NumTilesX = 3, NumTilesY = 2, TileSetName = "Set", InputDir = "in"
            };

        private static HybridLdmFeedTaskParameters Feed(int cutIndex, int energies, bool deconvolution, Stack stack) =>
            new HybridLdmFeedTaskParameters
            {
                CutIndex = cutIndex, NumberOfEnergies = energies, DeconvolutionPerformed = deconvolution, Stack = stack,
                TileSetName = "Set", OutputDir = "out"
            };

        private static List<TaskParameters> AllTasks() => new List<TaskParameters>
        {
            new DeconvolutionSubstituteTaskParameters { CutIndex = 4, NumberOfEnergies = 2, NumTilesX = 3, NumTilesY = 2, InputDir = "in", OutputDir = "out" },
            new DeconvolutionTaskParameters { CutIndex = 4, NumberOfEnergies = 2, XTile = 1, InputDir = "in" },
            new DeleteTaskParameters { PathsToDelete = new[] { "a", "b" } },
            Feed(4, 2, true, StackEndingAt(19)),
            new HybridLdmResizingTaskParameters { HybridLdmFileDirectoryPath = "ldm" },
            new LiveTrackerSliceCleanUpTaskParameters { SliceIndex = 4, ProjectName = "P", TileSetName = "T" },
            new LiveTrackerTaskParameters { SourceImagePath = "a.tif" },
            new ResizingTaskParameters { SourceImagePath = "a.tif", ResultWidth_px = 640 },
            new SleepTaskParameters(250),
            new SliceCleanUpTaskParameters { StartSliceIndex = 2, EndSliceIndex = 4, ProjectName = "P", TileSetName = "T", HybridLdmFileDirectoryPath = "ldm" },
            Stitching(4, 2, true, StackEndingAt(19)),
            new TestTaskParameters(),
            new TileSetCleanUpTaskParameters { HybridLdmFileDirectoryPath = "ldm", ProcessedDirectoryPath = "proc", LiveTrackingDirectoryPath = "live" },
            new TileStackRegistrationTaskParameters { CutIndex = 4, NumberOfEnergies = 2, XTile = 1, InputDir = "in" },
        };

        [Fact]
        public void EveryTaskTypeDescribesItsJob()
        {
            var infos = AllTasks().Select(t => t.ShowInfo()).ToList();

            // Cut 4 with two energies is slices 8-9, shown as 9-10. Tiles are written as NumTilesY
            // x NumTilesX, here 2x3.
            Assert.Equal("Instead of deconvolution, copying 2x3 tiles of slices 9-10 from folder 'in' to folder 'out'.", infos[0]);
            // Tile [1,2] is YTile 0 and XTile 1 made one-based, in y,x order. Deconvolution reads
            // cuts 2-4, slices 4-9, shown as 5-10.
            Assert.Equal("Deconvolving tile [1,2] in slices 5-10 of a tileset in folder 'in'.", infos[1]);
            Assert.Equal("Paths to delete:" + Environment.NewLine + "a" + Environment.NewLine + "b" + Environment.NewLine, infos[2]);
            // After deconvolution the feed adds cut 2 (slices 4-5), since an end of 19 keeps cut 4
            // inside its sub-stack.
            Assert.StartsWith("Adding slices 5-6 of 'Set' into ", infos[3]);
            Assert.EndsWith(" hybrid LDM file in folder 'out'.", infos[3]);
            Assert.Equal("Trying to resize hybrid LDM file in folder 'ldm'", infos[4]);
            // Slice indices are shown one-based as well: SliceIndex 4 is slice 5, and the range
            // 2-4 below becomes 3-5.
            Assert.Equal("Deleting LiveTracker image in slice 5 of tileset 'P: T'.", infos[5]);
            Assert.StartsWith("Pre-processing image a.tif for ", infos[6]);
            Assert.Equal("Resizing image a.tif to the width of 640 pixels.", infos[7]);
            Assert.Equal("Sleep for 250 ms.", infos[8]);
            Assert.Equal("Deleting hybrid LDM file in folder 'ldm' and deleting files of slices 3-5 of tileset 'P: T'.", infos[9]);
            Assert.Equal("Stitching 2x3 tiles in slices 5-6 of 'Set' in folder 'in'.", infos[10]);
            Assert.Equal("TestTask", infos[11]);
            Assert.Equal("Deleting hybrid LDM file in folder 'ldm' and trying to delete 'proc' and files inside 'live'.", infos[12]);
            // Registration names the cut as a physical slice: cut 4 is physical slice 5.
            Assert.Equal("Registering tile [1,2] of physical slice 5 of a tileset in folder 'in'.", infos[13]);
        }

        [Fact]
        public void CapabilitiesSelectTheTasksThatHaveThem()
        {
            // Joins, in AllTasks order, the short names of the tasks implementing T, so each
            // expected string also fixes the order.
            string Names<T>() => string.Join(",", AllTasks().OfType<T>().Select(t => t.GetType().Name.Replace("TaskParameters", "")));

            Assert.Equal("DeconvolutionSubstitute,StitchingAndStackRegistration", Names<IAllTilesProcessing>());
            Assert.Equal("Deconvolution,TileStackRegistration", Names<ISingleTileProcessing>());
            Assert.Equal("SliceCleanUp,TileSetCleanUp", Names<IHybridLdmManipulating>());
            Assert.Equal("Deconvolution,StitchingAndStackRegistration", Names<IInputDeleting>());
            Assert.Equal("StitchingAndStackRegistration,TileStackRegistration", Names<IInputImagesNormalizable>());
            Assert.Equal("DeconvolutionSubstitute,Deconvolution,HybridLdmFeed,LiveTracker,Resizing,StitchingAndStackRegistration,TileStackRegistration",
                Names<IMissingDataTolerable>());
        }

        [Fact]
        public void StitchingAndFeedWordSingleSlicesRangesAndEmptyRanges()
        {
            // Cut 4 ends sub-stack 0-9 and covers cuts 2-4. With one energy and no deconvolution,
            // cut 7 is slice 7, worded as "slice 8". Cut 1 after deconvolution falls before slice
            // 0 and takes the "No slices" form.
            Assert.Equal("Stitching 2x3 tiles in slices 5-10 of 'Set' in folder 'in'.", Stitching(4, 2, true, StackEndingAt(9)).ShowInfo());
            Assert.Equal("Stitching 2x3 tiles in slice 8 of 'Set' in folder 'in'.", Stitching(7, 1, false, StackEndingAt(19)).ShowInfo());
            Assert.Equal("No slices to stitch for 'Set' in folder 'in'.", Stitching(1, 2, true, StackEndingAt(19)).ShowInfo());

            Assert.StartsWith("Adding slices 5-10 of 'Set' into ", Feed(4, 2, true, StackEndingAt(9)).ShowInfo());
            Assert.StartsWith("Adding slice 8 of 'Set' into ", Feed(7, 1, false, StackEndingAt(19)).ShowInfo());
            Assert.StartsWith("No slices to add for 'Set' into ", Feed(1, 2, true, StackEndingAt(19)).ShowInfo());
        }

        [Fact]
        public void SliceCleanUpWordsASingleSlice()
        {
            var task = new SliceCleanUpTaskParameters { StartSliceIndex = 2, EndSliceIndex = 2, ProjectName = "P", TileSetName = "T", HybridLdmFileDirectoryPath = "ldm" };

            // When start and end are equal, the singular "slice" is used.
            Assert.Equal("Deleting hybrid LDM file in folder 'ldm' and deleting files of slice 3 of tileset 'P: T'.", task.ShowInfo());
        }

        [Fact]
        public void VsTasksNameTheirCutAndTile()
        {
            var tasks = AllTasks();

            // Vs tasks append their cut index and energy count, and single-tile tasks also their
            // tile, with YTile left at its default 0. The sleep task prints only its type name.
            Assert.Equal("DeconvolutionTaskParameters; CutIndex = 4, NumberOfEnergies = 2, XTile = 1, YTile = 0", tasks[1].ToString());
            Assert.Equal("StitchingAndStackRegistrationTaskParameters; CutIndex = 4, NumberOfEnergies = 2", tasks[10].ToString());
            Assert.Equal("TileStackRegistrationTaskParameters; CutIndex = 4, NumberOfEnergies = 2, XTile = 1, YTile = 0", tasks[13].ToString());
            Assert.Equal("SleepTaskParameters", tasks[8].ToString());
        }
    }
}

/*
 * Checks which slices stitching, feed and single-cut tasks touch for a cut, using two energies so
 * that cut c holds slices 2c and 2c + 1. After deconvolution, stitching and feeding work two cuts
 * behind the given cut. At a sub-stack's last cut they also take the trailing cuts. The input
 * stack, the input-deletion range and clamping at slice 0 are checked alongside.
 */
using System.Linq;
using BraroTec.ProcessingService.TaskDefinitions;
using BraroTec.ProcessingService.TaskDefinitions.DataStructures;
using Xunit;

namespace TaskDefinitions.Tests
{
    public class SliceRangeTests
    {
        private static Stack StackOf(params (int Start, int End)[] subStacks)
        {
            var stack = new Stack();
            stack.AddRange(subStacks.Select(s => SubStack.FromStartAndEnd(s.Start, s.End, false)));
            return stack;
        }

        private static StitchingAndStackRegistrationTaskParameters Stitching(int cutIndex, bool deconvolution, Stack stack) =>
            new StitchingAndStackRegistrationTaskParameters
            {
                CutIndex = cutIndex, NumberOfEnergies = 2, DeconvolutionPerformed = deconvolution, Stack = stack
            };

        private static (int Start, int Stop) DeletionRange(StitchingAndStackRegistrationTaskParameters task)
        {
            task.GetSliceIndicesForInputDeletion(out var start, out var stop);
            return (start, stop);
        }

        [Fact]
        public void CutEndingASubStackWidensTheRangeToItsTrailingCuts()
        {
            // Cut 4 is the last cut of sub-stack 0-9, so the range runs from cut 2 through cut 4,
            // slices 4-9. Inside sub-stack 0-19 the same cut yields only cut 2, slices 4-5.
            Assert.Equal(new[] { 4, 5, 6, 7, 8, 9 }, Stitching(4, true, StackOf((0, 9), (10, 19))).AffectedSliceIndices);
            Assert.Equal(new[] { 4, 5 }, Stitching(4, true, StackOf((0, 19))).AffectedSliceIndices);

            var feed = new HybridLdmFeedTaskParameters { CutIndex = 4, NumberOfEnergies = 2, DeconvolutionPerformed = true, Stack = StackOf((0, 9)) };
            Assert.Equal(new[] { 4, 5, 6, 7, 8, 9 }, feed.AffectedSliceIndices);
        }

        [Fact]
        public void EarlyCutsGiveTheEmptyRangeAndStartsAreClampedAtZero()
        {
            // Two cuts before cut 1 is negative and the sub-stack goes on, so nothing is affected.
            // When cut 1 ends sub-stack 0-3, the range starts at slice 0 instead of -2.
            Assert.Empty(Stitching(1, true, StackOf((0, 19))).AffectedSliceIndices);
            Assert.Equal(new[] { 0, 1, 2, 3 }, Stitching(1, true, StackOf((0, 3))).AffectedSliceIndices);
        }

        [Fact]
        public void WithoutDeconvolutionOnlyTheCutsOwnEnergiesAreRead()
        {
            var task = Stitching(4, false, StackOf((0, 9)));

            Assert.Equal(new[] { 8, 9 }, task.AffectedSliceIndices);
            Assert.Equal(2, task.InputStackSize);
            Assert.Equal(0, task.InputStackMargin);

            // With deconvolution the input grows to three cuts, slices 4-9 (size 6), with a margin
            // of 2.
            task.DeconvolutionPerformed = true;
            Assert.Equal(6, task.InputStackSize);
            Assert.Equal(2, task.InputStackMargin);
            Assert.Equal(4, task.InputStackFirstSliceIndex);
            Assert.Equal(9, task.InputStackLastSliceIndex);
        }

        [Fact]
        public void InputDeletionFollowsWhatCameBeforeStitching()
        {
            var task = Stitching(4, true, StackOf((0, 19)));
            // Deletion follows the step before stitching: after deconvolution it covers cut 2
            // (slices 4-5), after registration cut 3 (slices 6-7), and with neither step the empty
            // range 0 to -1.
            Assert.Equal((4, 5), DeletionRange(task));

            task.DeconvolutionPerformed = false;
            task.RegistrationPerformed = true;
            Assert.Equal((6, 7), DeletionRange(task));

            task.RegistrationPerformed = false;
            Assert.Equal((0, -1), DeletionRange(task));
        }

        [Fact]
        public void DeconvolutionReadsThreeCutsClampedAtZero()
        {
            var task = new DeconvolutionTaskParameters { CutIndex = 4, NumberOfEnergies = 2 };
            Assert.Equal(new[] { 4, 5, 6, 7, 8, 9 }, task.AffectedSliceIndices);

            // At cut 0 the affected slices are clamped to cut 0's own slices, but
            // InputStackFirstSliceIndex stays at -4, two cuts earlier.
            task.CutIndex = 0;
            Assert.Equal(new[] { 0, 1 }, task.AffectedSliceIndices);
            Assert.Equal(-4, task.InputStackFirstSliceIndex);
        }

        [Fact]
        public void SingleCutTasksReadTheCutsEnergies()
        {
            Assert.Equal(new[] { 8, 9 }, new DeconvolutionSubstituteTaskParameters { CutIndex = 4, NumberOfEnergies = 2 }.AffectedSliceIndices);
            Assert.Equal(new[] { 8, 9 }, new TileStackRegistrationTaskParameters { CutIndex = 4, NumberOfEnergies = 2 }.AffectedSliceIndices);
            // The test task reports no affected slices at all.
            Assert.Empty(new TestTaskParameters { CutIndex = 4, NumberOfEnergies = 2 }.AffectedSliceIndices);
        }
    }
}

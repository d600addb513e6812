/*
 * Checks Stack, an ordered list of SubStack ranges that may leave gaps between them, and
 * SubStack's own construction, equality and ordering. A sub-stack flagged as a discontinuity
 * prints as [start - end), the others as (start - end). Add, AddRange, Insert and InsertRange must
 * keep sub-stacks ascending with no shared slice. Overlapping, misordered or null input throws and
 * leaves the stack unchanged, while ranges that merely touch, such as 14 and 15, are accepted.
 */
using System;
using BraroTec.ProcessingService.TaskDefinitions.DataStructures;
using Xunit;

namespace TaskDefinitions.Tests
{
    public class StackTests
    {
        // (0 - 4) [5 - 9) (12 - 14): a discontinuity at 5 and a gap at 10 - 11.
        private static Stack ThreeSubStacks()
        {
            var stack = new Stack();
            stack.Add(SubStack.FromStartAndEnd(0, 4, false));
            stack.AddRange(new[] { SubStack.FromStartAndCount(5, 5, true), SubStack.FromStartAndEnd(12, 14, false) });
            return stack;
        }

        [Fact]
        public void StackBuiltFromSubStacksAnswersItsQueries()
        {
            var stack = ThreeSubStacks();

            Assert.Equal("(0 - 4) [5 - 9) (12 - 14)", stack.ToString());
            Assert.Equal(0, stack.FirstSliceIndex);
            Assert.Equal(14, stack.LastSliceIndex);
            // 5 + 5 + 3 = 13 slices lie in sub-stacks, but 14 - 0 + 1 = 15 once the gap is
            // counted.
            Assert.Equal(13, stack.NumberOfSlices);
            Assert.Equal(15, stack.NumberOfSlicesIncludingGaps);
            Assert.True(stack.Contains(9));
            Assert.False(stack.Contains(10));
            Assert.Equal(new SubStack(5, 9, true), stack.SubStackOf(7));
            Assert.Null(stack.SubStackOf(11));
            // IsFirstSlice and IsLastSlice refer to the whole stack, while IsSubStackStart and
            // IsSubStackEnd hold at each sub-stack edge.
            Assert.True(stack.IsFirstSlice(0) && stack.IsLastSlice(14));
            Assert.False(stack.IsFirstSlice(5) || stack.IsLastSlice(9));
            Assert.True(stack.IsSubStackStart(5) && stack.IsSubStackEnd(9));
            Assert.False(stack.IsSubStackStart(6) || stack.IsSubStackEnd(8));
            Assert.True(stack.AreInSameSubStack(5, 9));
            Assert.False(stack.AreInSameSubStack(4, 5));
            // 9-11 overlaps because it shares slice 9; 10-11 lies entirely in the gap.
            Assert.True(stack.Overlaps(SubStack.FromStartAndEnd(9, 11, false)));
            Assert.False(stack.Overlaps(SubStack.FromStartAndEnd(10, 11, false)));
            Assert.Equal("STACK: First slice of the stack (slice index 0).", Stack.LogMessageForStackStart(0));
            Assert.Equal("STACK: Interior slice of the stack (slice index 7).", Stack.LogMessageForStackInterior(7));
            Assert.Equal("STACK: Last slice of the stack (slice index 14).", Stack.LogMessageForStackEnd(14));
        }

        [Fact]
        public void EmptyStackHasNoSlices()
        {
            var stack = new Stack();

            Assert.Equal("{empty}", stack.ToString());
            // An empty stack reports null for its first and last index rather than a number.
            Assert.Null(stack.FirstSliceIndex);
            Assert.Null(stack.LastSliceIndex);
            Assert.Equal(0, stack.NumberOfSlicesIncludingGaps);
        }

        [Fact]
        public void SubStacksMustBeOrderedAndStrictlyApart()
        {
            var stack = ThreeSubStacks();
            var sharingBoundary = SubStack.FromStartAndEnd(14, 16, false);
            var beforeFirst = SubStack.FromStartAndEnd(-3, -1, false);

            // 14-16 shares slice 14. -3 to -1 is valid in itself, but Add only appends after the
            // last sub-stack.
            Assert.Throws<ArgumentException>(() => stack.Add(sharingBoundary));
            Assert.Throws<ArgumentException>(() => stack.Add(beforeFirst));
            Assert.Throws<ArgumentException>(() => stack.AddRange(new[] { sharingBoundary }));
            // AddRange also checks order within the batch, so 20-21 followed by 16-17 is refused.
            Assert.Throws<ArgumentException>(() => stack.AddRange(new[] { SubStack.FromStartAndEnd(20, 21, false), SubStack.FromStartAndEnd(16, 17, false) }));
            Assert.Throws<ArgumentException>(() => stack.Insert(2, SubStack.FromStartAndEnd(9, 11, false)));
            Assert.Throws<ArgumentException>(() => stack.Insert(2, SubStack.FromStartAndEnd(10, 12, false)));
            Assert.Throws<ArgumentException>(() => stack.InsertRange(0, new[] { beforeFirst, SubStack.FromStartAndEnd(-1, -1, false) }));
            // At position 2 a batch must fit between 5-9 and 12-14: 11-12 collides with 12, and 11
            // before 10 is out of order.
            Assert.Throws<ArgumentException>(() => stack.InsertRange(2, new[] { SubStack.FromStartAndEnd(10, 10, false), SubStack.FromStartAndEnd(11, 12, false) }));
            Assert.Throws<ArgumentException>(() => stack.InsertRange(2, new[] { SubStack.FromStartAndEnd(11, 11, false), SubStack.FromStartAndEnd(10, 10, false) }));
            // None of the refused calls, batches included, changed the stack.
            Assert.Equal("(0 - 4) [5 - 9) (12 - 14)", stack.ToString());

            // Adjacent ranges are accepted: 15-16 right after 14, 10-10 right after 9, and -1
            // right before 0.
            stack.Add(SubStack.FromStartAndEnd(15, 16, false));
            stack.Insert(2, SubStack.FromStartAndEnd(10, 10, false));
            stack.InsertRange(0, new[] { SubStack.FromStartAndEnd(-3, -2, true), SubStack.FromStartAndEnd(-1, -1, false) });
            Assert.Equal("[-3 - -2) (-1 - -1) (0 - 4) [5 - 9) (10 - 10) (12 - 14) (15 - 16)", stack.ToString());
        }

        [Fact]
        public void NullSubStacksAreRefusedAndLeaveTheStackUnchanged()
        {
            var stack = ThreeSubStacks();

            Assert.Throws<ArgumentNullException>(() => stack.Add(null));
            Assert.Throws<ArgumentNullException>(() => stack.Insert(0, null));
            // The null follows a valid sub-stack, and the count check below shows the valid one
            // was not added either.
            Assert.Throws<ArgumentNullException>(() => stack.AddRange(new[] { SubStack.FromStartAndEnd(20, 21, false), null }));
            Assert.Throws<ArgumentNullException>(() => stack.InsertRange(3, new SubStack[] { null }));
            Assert.Equal(3, stack.Count);
        }

        [Fact]
        public void ContinuousRangeIsSplitByDiscontinuitiesAndGaps()
        {
            var stack = ThreeSubStacks();
            stack.Add(SubStack.FromStartAndEnd(15, 20, false));

            // With 15-20 added, 2 and 7 are split by the discontinuity at 5. 6 and 18 share a
            // range despite the gap 10-11 and the reversed order. Gap slice 11 shares a range with
            // itself but not with 7, and lies in no sub-stack.
            Assert.True(stack.AreInSameContinuousRange(1, 3));
            Assert.False(stack.AreInSameContinuousRange(2, 7));
            Assert.True(stack.AreInSameContinuousRange(18, 6));
            Assert.False(stack.AreInSameContinuousRange(7, 11));
            Assert.True(stack.AreInSameContinuousRange(11, 11));
            Assert.False(stack.AreInSameSubStack(11, 11));
        }

        [Fact]
        public void SubStackRejectsEndBeforeStart()
        {
            Assert.Throws<ArgumentException>(() => new SubStack(5, 4, false));
            Assert.Throws<ArgumentException>(() => SubStack.FromStartAndCount(5, 0, false));
            // A count of 1 gives end = start, so end is start + count - 1, and a count of 0 would
            // put end before start.
            Assert.Equal(1, SubStack.FromStartAndCount(5, 1, false).NumberOfSlices);
        }

        [Fact]
        public void SubStackEqualityAndPositionOperators()
        {
            var lower = SubStack.FromStartAndEnd(0, 4, false);
            var upper = SubStack.FromStartAndEnd(5, 9, false);

            // Equality compares start, end and the discontinuity flag, so a sub-stack built from a
            // count equals one built from an end.
            Assert.True(lower == SubStack.FromStartAndCount(0, 5, false));
            Assert.True(lower != SubStack.FromStartAndEnd(0, 4, true));
            Assert.False(lower == null);
            Assert.True((SubStack)null == null);
            Assert.True(lower < upper && upper > lower);
            Assert.False(upper < lower || lower > upper);
            // < means wholly before, so ranges sharing slice 4 are not ordered. One null operand
            // makes < and > true; two nulls make both false.
            Assert.False(lower < SubStack.FromStartAndEnd(4, 9, false));
            Assert.True(lower < null && null < lower && lower > null);
            Assert.False((SubStack)null < null || (SubStack)null > null);
        }
    }
}

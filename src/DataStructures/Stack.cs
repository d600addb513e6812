using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;

namespace BraroTec.ProcessingService.TaskDefinitions.DataStructures
{
    /// <summary> 
    /// Represents an image stack in the Virtual Stack.
    /// </summary>
    /// <remarks>
    /// Invariant kept by Add, AddRange, Insert and InsertRange: sub-stacks are sorted and
    /// strictly non-overlapping, which FirstSliceIndex, LastSliceIndex and the range checks
    /// rely on.
    /// </remarks>
    [KnownType(typeof(SubStack))]
    [CollectionDataContract(Name = "Stack", ItemName = "SubStack")]
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    [Serializable]
    public class Stack : List<SubStack>
    {
        /// <summary>
        /// Prefix shared by all stack log messages.
        /// </summary>
        private const string StackLogHeader = "STACK";

        /// <summary>
        /// The index of the first slice of this stack, or <c>null</c> if the stack is empty.
        /// </summary>
        [IgnoreDataMember]
        public int? FirstSliceIndex => Count > 0 ? this.First().StartSliceIndex : (int?)null;

        /// <summary>
        /// The index of the last slice of this stack, or <c>null</c> if the stack is empty.
        /// </summary>
        [IgnoreDataMember]
        public int? LastSliceIndex => Count > 0 ? this.Last().EndSliceIndex : (int?)null;

        /// <summary>
        /// The number of slices in this stack.
        /// </summary>
        [IgnoreDataMember]
        public int NumberOfSlices => this.Sum(s => s.NumberOfSlices);

        /// <summary>
        /// The total number of slices in this stack including the gaps between its sub-stacks.
        /// </summary>
        [IgnoreDataMember]
        public int NumberOfSlicesIncludingGaps => (LastSliceIndex ?? -1) - (FirstSliceIndex ?? 0) + 1;

        /// <summary>
        /// The text the debugger shows for this stack, the same as ToString.
        /// </summary>
        [IgnoreDataMember]
        private string DebuggerDisplay => ToString();

        #region Log Messages

        public static string LogMessageForStackStart(int sliceIndex) =>
            $"{StackLogHeader}: First slice of the stack (slice index {sliceIndex}).";

        public static string LogMessageForStackInterior(int sliceIndex) =>
            $"{StackLogHeader}: Interior slice of the stack (slice index {sliceIndex}).";

        public static string LogMessageForStackEnd(int sliceIndex) =>
            $"{StackLogHeader}: Last slice of the stack (slice index {sliceIndex}).";

        #endregion Log Messages

        /// <summary>
        /// Checks whether the specified slice is the first slice of the stack.
        /// </summary>
        /// <param name="sliceIndex"> The index of the slice. </param>
        /// <returns> <c>true</c> if the specified slice is the first slice of the stack; otherwise, <c>false</c>. </returns>
        public bool IsFirstSlice(int sliceIndex) => sliceIndex == FirstSliceIndex;

        /// <summary>
        /// Checks whether there is a sub-stack starting with the specified slice.
        /// </summary>
        /// <param name="sliceIndex"> The index of the slice. </param>
        public bool IsSubStackStart(int sliceIndex) => this.Any(s => s.StartSliceIndex == sliceIndex);

        /// <summary>
        /// Checks whether there is a sub-stack ending with the specified slice.
        /// </summary>
        /// <param name="sliceIndex"> The index of the slice. </param>
        public bool IsSubStackEnd(int sliceIndex) => this.Any(s => s.EndSliceIndex == sliceIndex);

        /// <summary>
        /// Checks whether the specified slice is the last slice of the stack.
        /// </summary>
        /// <param name="sliceIndex"> The index of the slice. </param>
        /// <returns> <c>true</c> if the specified slice is the last slice of the stack; otherwise, <c>false</c>. </returns>
        public bool IsLastSlice(int sliceIndex) => sliceIndex == LastSliceIndex;

        /// <summary>
        /// Checks whether this stack contains a slice with the given index.
        /// </summary>
        /// <param name="sliceIndex"> The slice index to check. </param>
        /// <returns> <c>true</c> if the slice index is found; otherwise, <c>false</c>. </returns>
        public bool Contains(int sliceIndex) => this.Any(subStack => subStack.Contains(sliceIndex));

        /// <summary>
        /// Gets the sub-stack containing the specified slice.
        /// </summary>
        /// <param name="sliceIndex"> The index of the slice. </param>
        public SubStack SubStackOf(int sliceIndex) => this.FirstOrDefault(subStack => subStack.Contains(sliceIndex));

        /// <summary>
        /// Checks whether the specified slices are in a continuous range.
        /// </summary>
        /// <remarks>
        /// Not only slices in the same sub-stack are in the same continuous range, but also slices spanning over several
        /// adjacent sub-stacks with no discontinuity in between these sub-stacks are considered to be in the same continuous
        /// range.
        /// </remarks>
        /// <param name="sliceIndex1"> The index of the first slice. </param>
        /// <param name="sliceIndex2"> The index of the second slice. </param>
        public bool AreInSameContinuousRange(int sliceIndex1, int sliceIndex2)
        {
            // Equal indices are treated as continuous even when the slice is not in the stack.
            if (sliceIndex1 == sliceIndex2)
            {
                return true;
            }

            // Lookup cost is linear per call because SubStackOf scans the list.
            if (AreInSameSubStack(sliceIndex1, sliceIndex2))
            {
                return true;
            }

            // Order the pair so the walk below always goes from the higher sub-stack down to the
            // lower one.
            var sliceIndexLow = Math.Min(sliceIndex1, sliceIndex2);
            var sliceIndexHigh = Math.Max(sliceIndex1, sliceIndex2);
            var subStackIndexLow = FindIndex(subStack => subStack.Contains(sliceIndexLow));
            var subStackIndexHigh = FindIndex(subStack => subStack.Contains(sliceIndexHigh));
            // A slice that falls in a gap or outside the stack is in no range.
            if ((subStackIndexLow == -1) || (subStackIndexHigh == -1))
            {
                return false;
            }

            // Only sub-stacks after the lower one are checked, because a discontinuity on the
            // lower sub-stack lies before both slices. For example, with (0 - 4) [5 - 9) (10 -
            // 12), slices 2 and 11 are split by the flag on 5 - 9.
            for (var i = subStackIndexHigh; i > subStackIndexLow; i--)
            {
                // If the sub-stack following the sub-stack containing the higher slice starts with a discontinuity,
                // those two sub-stacks are not in the same continuous range.
                if (this.ElementAt(i).StartsWithDiscontinuity)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false when either slice is in no sub-stack, even for the same index.
        /// </summary>
        public bool AreInSameSubStack(int sliceIndex1, int sliceIndex2)
        {
            var subStack1 = SubStackOf(sliceIndex1);
            var subStack2 = SubStackOf(sliceIndex2);
            if ((subStack1 == null) || (subStack2 == null))
            {
                return false;
            }

            return subStack1 == subStack2;
        }

        /// <summary>
        /// Hides List.Add, so the ordering check runs only when called through a Stack reference;
        /// calls through List&lt;SubStack&gt; or IList skip it.
        /// </summary>
        public new void Add(SubStack newSubStack)
        {
            if (newSubStack == null)
            {
                throw new ArgumentNullException(nameof(newSubStack));
            }

            var lastSubStack = this.LastOrDefault();
            // For an empty stack the last sub-stack is null, and the < operator returns true for a
            // null side, so the first Add always passes.
            CheckIsLessThan(lastSubStack, newSubStack, "The inserted sub-stack must lie after the last existing sub-stack.", nameof(newSubStack));
            base.Add(newSubStack);
        }

        public new void AddRange(IEnumerable<SubStack> newSubStacks)
        {
            if (newSubStacks == null)
            {
                throw new ArgumentNullException(nameof(newSubStacks));
            }

            // Materialize once so the sequence is not enumerated several times by the checks.
            var newSubStacksList = newSubStacks.ToList();
            if (!newSubStacksList.Any())
            {
                return;
            }

            // Null check comes first because the ordering checks treat null as always less.
            CheckSubStacksAreNotNull(newSubStacksList, "No sub-stack can be null.", nameof(newSubStacks));
            var lastSubStack = this.LastOrDefault();
            // Checks are all done before base.AddRange, so a rejected batch leaves the stack
            // unchanged.
            CheckIsLessThan(lastSubStack, newSubStacksList.First(), "The first added sub-stack must lie after the last sub-stack.", nameof(newSubStacks));
            CheckSubStacksAreOrdered(newSubStacksList, "The collection of sub-stacks to add must be ordered.", nameof(newSubStacks));
            base.AddRange(newSubStacksList);
        }

        public new void Insert(int index, SubStack newSubStack)
        {
            if (newSubStack == null)
            {
                throw new ArgumentNullException(nameof(newSubStack));
            }

            // ElementAtOrDefault yields null at either end, which the < operator accepts, so
            // inserting at 0 or Count checks only one neighbour.
            var precedingSubStack = this.ElementAtOrDefault(index - 1);
            var followingSubStack = this.ElementAtOrDefault(index);
            CheckIsLessThan(precedingSubStack, newSubStack, "The inserted sub-stack must lie after the preceding sub-stack.", nameof(newSubStack));
            CheckIsLessThan(newSubStack, followingSubStack, "The inserted sub-stack must lie before the following sub-stack.", nameof(newSubStack));
            base.Insert(index, newSubStack);
        }

        public new void InsertRange(int index, IEnumerable<SubStack> newSubStacks)
        {
            if (newSubStacks == null)
            {
                throw new ArgumentNullException(nameof(newSubStacks));
            }

            var newSubStacksList = newSubStacks.ToList();
            if (!newSubStacksList.Any())
            {
                return;
            }

            CheckSubStacksAreNotNull(newSubStacksList, "No sub-stack can be null.", nameof(newSubStacks));
            var precedingSubStack = this.ElementAtOrDefault(index - 1);
            var followingSubStack = this.ElementAtOrDefault(index);
            CheckIsLessThan(precedingSubStack, newSubStacksList.First(), "The first inserted sub-stack must lie after the preceding sub-stack.", nameof(newSubStacks));
            CheckIsLessThan(newSubStacksList.Last(), followingSubStack, "The last inserted sub-stack must lie before the following sub-stack.", nameof(newSubStacks));
            CheckSubStacksAreOrdered(newSubStacksList, "The collection of sub-stacks to insert must be ordered.", nameof(newSubStacks));
            base.InsertRange(index, newSubStacksList);
        }

        /// <summary>
        /// Returns whether or not a sub-stack overlaps with any sub-stack of this stack.
        /// </summary>
        /// <param name="newSubStack"> The sub-stack to test. </param>
        /// <returns> <c>true</c> if <paramref name="newSubStack" /> overlaps with any sub-stack of this stack; otherwise, <c>false</c>. </returns>
        public bool Overlaps(SubStack newSubStack)
        {
            // Throws NullReferenceException for a null argument, which Overlaps dereferences.
            return this.Any(newSubStack.Overlaps);
        }

        public override string ToString()
        {
            // Sub-stacks print as, for example, "[0 - 4) (5 - 9)".
            return Count > 0 ? string.Join(" ", this) : "{empty}";
        }

        private static void CheckIsLessThan(SubStack left, SubStack right, string exceptionMessage, string paramName)
        {
            // Sub-stacks must be strictly apart: End < Start, so touching ranges such as 0-4 and
            // 5-9 pass but 0-4 and 4-9 do not.
            if (!(left < right))
            {
                throw new ArgumentException(exceptionMessage, paramName);
            }
        }

        private static void CheckSubStacksAreOrdered(IReadOnlyList<SubStack> subStacks, string exceptionMessage, string paramName)
        {
            for (var i = 0; i < subStacks.Count - 1; i++)
            {
                var item1 = subStacks[i];
                var item2 = subStacks[i + 1];
                if (!(item1 < item2))
                {
                    throw new ArgumentException(exceptionMessage, paramName);
                }
            }
        }

        private static void CheckSubStacksAreNotNull(IEnumerable<SubStack> subStacks, string exceptionMessage, string paramName)
        {
            if (subStacks.Any(s => s == null))
            {
                throw new ArgumentNullException(paramName, exceptionMessage);
            }
        }
    }
}

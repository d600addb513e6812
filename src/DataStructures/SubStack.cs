using System;
using System.Runtime.Serialization;

namespace BraroTec.ProcessingService.TaskDefinitions.DataStructures
{
    /// <summary>
    /// A series of consecutive slices from the Virtual Stack.
    /// </summary>
    [DataContract]
    [Serializable]
    public class SubStack : IEquatable<SubStack>
    {
        private const string SubStackLogHeader = "SUB-STACK";

        /// <summary>
        /// The physical slice to start from, measured as a series of image planes.
        /// </summary>
        [DataMember]
        public int StartSliceIndex { get; set; }

        /// <summary>
        /// The physical slice to end at, measured as a series of image planes.
        /// </summary>
        [DataMember]
        public int EndSliceIndex { get; set; }

        /// <summary>
        /// Whether or not the sub-stack starts with a discontinuity from the previous sub-stack.
        /// </summary>
        [DataMember]
        public bool StartsWithDiscontinuity { get; set; }

        /// <summary>
        /// The number of slices in this sub-stack.
        /// </summary>
        public int NumberOfSlices => EndSliceIndex - StartSliceIndex + 1;

        /// <summary>
        /// Parameterless constructor for serialization; it skips the End &gt;= Start check, so
        /// deserialized or property-set instances may violate it.
        /// </summary>
        public SubStack()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SubStack"/> class.
        /// </summary>
        /// <param name="startSliceIndex"> The physical slice to start from, measured as a series of image planes. </param>
        /// <param name="endSliceIndex"> The physical slice to end at, measured as a series of image planes. </param>
        /// <param name="startsWithDiscontinuity"> Whether or not the sub-stack starts with a discontinuity from the previous sub-stack. </param>
        public SubStack(int startSliceIndex, int endSliceIndex, bool startsWithDiscontinuity)
        {
            if (endSliceIndex < startSliceIndex)
            {
                throw new ArgumentException($"The {nameof(endSliceIndex)} must be greater or equal to {nameof(startSliceIndex)}.", nameof(endSliceIndex));
            }

            StartSliceIndex = startSliceIndex;
            EndSliceIndex = endSliceIndex;
            StartsWithDiscontinuity = startsWithDiscontinuity;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SubStack"/> class from the specified slice interval.
        /// </summary>
        /// <param name="startSliceIndex"> The physical slice to start from, measured as a series of image planes. </param>
        /// <param name="endSliceIndex"> The physical slice to end at, measured as a series of image planes. </param>
        /// <param name="startsWithDiscontinuity"> Whether or not the sub-stack starts with a discontinuity from the previous sub-stack. </param>
        public static SubStack FromStartAndEnd(int startSliceIndex, int endSliceIndex, bool startsWithDiscontinuity)
        {
            return new SubStack(startSliceIndex, endSliceIndex, startsWithDiscontinuity);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SubStack"/> class from the specified slice interval.
        /// </summary>
        /// <param name="startSliceIndex"> The physical slice to start from, measured as a series of image planes. </param>
        /// <param name="numberOfSlices"> The number of slices in this sub-stack. </param>
        /// <param name="startsWithDiscontinuity"> Whether or not the sub-stack starts with a discontinuity from the previous sub-stack. </param>
        public static SubStack FromStartAndCount(int startSliceIndex, int numberOfSlices, bool startsWithDiscontinuity)
        {
            // For example start 10 with 3 slices gives end 12; a count of 0 or less makes end <
            // start and the constructor throws.
            var endSliceIndex = startSliceIndex + numberOfSlices - 1;
            return new SubStack(startSliceIndex, endSliceIndex, startsWithDiscontinuity);
        }

        /// <summary>
        /// Indicates whether two sub-stacks are equal, i.e., if they describe the same sub-stack.
        /// </summary>
        /// <param name="left"> The first sub-stack to compare. </param>
        /// <param name="right"> The second sub-stack to compare. </param>
        public static bool operator ==(SubStack left, SubStack right)
        {
            // Casting to object avoids recursing into this overloaded operator.
            return (left as object) == null ? (right as object) == null : left.Equals(right);
        }

        /// <summary>
        /// Indicates whether two sub-stacks are unequal.
        /// </summary>
        /// <param name="left"> The first sub-stack to compare. </param>
        /// <param name="right"> The second sub-stack to compare. </param>
        public static bool operator !=(SubStack left, SubStack right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Compares two sub-stacks according to their position in the containing stack, i.e., whether or not the first
        /// sub-stack lies fully above the second.
        /// </summary>
        /// <param name="left"> The first sub-stack to compare. </param>
        /// <param name="right"> The second sub-stack to compare. </param>
        public static bool operator >(SubStack left, SubStack right)
        {
            // A null on exactly one side counts as true for both > and <; Stack relies on this so
            // missing neighbours at either end pass the check.
            if ((left == null && right != null) || (left != null && right == null))
            {
                return true;
            }

            if (left == null && right == null)
            {
                return false;
            }

            // Strict comparison: sharing a boundary slice is neither above nor below.
            return left.StartSliceIndex > right.EndSliceIndex;
        }

        /// <summary>
        /// Compares two sub-stacks according to their position in the containing stack, i.e., whether or not the first
        /// sub-stack lies fully below the second.
        /// </summary>
        /// <param name="left"> The first sub-stack to compare. </param>
        /// <param name="right"> The second sub-stack to compare. </param>
        public static bool operator <(SubStack left, SubStack right)
        {
            if ((left == null && right != null) || (left != null && right == null))
            {
                return true;
            }

            if (left == null && right == null)
            {
                return false;
            }

            return left.EndSliceIndex < right.StartSliceIndex;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SubStack);
        }

        public override int GetHashCode()
        {
            // XOR of start and end means swapped ranges hash alike; this only adds collisions,
            // since Equals still decides.
            return StartSliceIndex ^ EndSliceIndex ^ Convert.ToInt32(StartsWithDiscontinuity);
        }

        public bool Equals(SubStack other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Optimization for a common success case:
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // If run-time types are not exactly the same, return false:
            if (GetType() != other.GetType())
            {
                return false;
            }

            // The discontinuity flag takes part in equality, so the same range with a different
            // flag is a different sub-stack.
            return (StartSliceIndex == other.StartSliceIndex) && (EndSliceIndex == other.EndSliceIndex) &&
                   (StartsWithDiscontinuity == other.StartsWithDiscontinuity);
        }

        /// <summary>
        /// Returns whether or not two sub-stacks have any slices in common. Sub-stacks adjacent to each other without
        /// any slices in between, do not overlap.
        /// </summary>
        /// <param name="other"> The other sub-stack to test </param>
        /// <returns> <c>true</c> if the two sub-stacks have any slices in common; otherwise, <c>false</c>. </returns>
        public bool Overlaps(SubStack other)
        {
            // Inclusive bounds on both ends; for example 0-4 and 4-9 overlap, 0-4 and 5-9 do not.
            return (StartSliceIndex <= other.EndSliceIndex) && (EndSliceIndex >= other.StartSliceIndex);
        }

        /// <summary>
        /// Checks whether the sub-stack contains the given slice.
        /// </summary>
        /// <param name="sliceIndex"> The slice index to check. </param>
        public bool Contains(int sliceIndex)
        {
            return (sliceIndex >= StartSliceIndex) && (sliceIndex <= EndSliceIndex);
        }

        /// <summary>
        /// Returns the sub-stack's string representation.
        /// </summary>
        public override string ToString()
        {
            // An opening "[" marks a discontinuity before the sub-stack and "(" marks continuity;
            // the closing ")" is the same either way.
            return (StartsWithDiscontinuity ? "[" : "(") + $"{StartSliceIndex} - {EndSliceIndex}" + ")";
        }
    }
}

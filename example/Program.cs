/*
 * Builds a stitching task over two sub-stacks and prints its description, affected slices and the
 * image names for cut 4, energy 1. It then wraps the task in a TaskInfo whose handler prints each
 * state change, moves it to Queued, and prints what ShowInfo reports after a
 * DataContractSerializer round trip.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions;
using BraroTec.ProcessingService.TaskDefinitions.DataStructures;
using BraroTec.ProcessingService.TaskDefinitions.Enums;

// Builds a stitching task over a stack of two sub-stacks, puts it in a TaskInfo and sends that
// through DataContractSerializer, as a caller of the service boundary does.
var stack = new Stack();
stack.Add(SubStack.FromStartAndEnd(0, 9, false));
// FromStartAndCount(10, 6, true) covers slices 10-15 and is flagged as a discontinuity; it starts
// right after slice 9, and Stack accepts sub-stacks that touch as long as they share no slice.
stack.Add(SubStack.FromStartAndCount(10, 6, true));
Console.WriteLine($"Stack: {stack}");

var stitching = new StitchingAndStackRegistrationTaskParameters
{
    Stack = stack,
    CutIndex = 4,
    NumberOfEnergies = 2,
    DeconvolutionPerformed = true,
    NumTilesX = 3,
    NumTilesY = 2,
    TileSetName = "Sample",
    InputDir = "tiles",
    OutputDir = "stitched"
};
Console.WriteLine(stitching.ShowInfo());
Console.WriteLine($"Affected slices: {string.Join(", ", stitching.AffectedSliceIndices)}");
Console.WriteLine($"Input image: {stitching.GetInputImageFilename(4, 1, 0, 0)}");
Console.WriteLine($"Output image: {stitching.GetOutputImageFilename(4, 1, 0, 0)}");

var taskInfo = new TaskInfo { Id = 1, GroupingTag = "Sample", TaskParameters = stitching };
taskInfo.StateChanged += (sender, e) => Console.WriteLine($"State changed: {e.TaskInfo}");
taskInfo.SetStatus(TaskState.Queued);

// The serializer needs the concrete TaskParameters subclasses listed up front to read back the
// subclass behind the TaskParameters member, so they are collected from the assembly by
// reflection.
var knownTypes = typeof(TaskParameters).Assembly.GetTypes()
    .Where(t => typeof(TaskParameters).IsAssignableFrom(t) && !t.IsAbstract);
var serializer = new DataContractSerializer(typeof(TaskInfo), knownTypes);
using var buffer = new MemoryStream();
serializer.WriteObject(buffer, taskInfo);
// Rewinds the stream so ReadObject starts at the written data rather than at its end.
buffer.Position = 0;
var received = (TaskInfo)serializer.ReadObject(buffer);
Console.WriteLine($"Received: {received.TaskParameters.ShowInfo()}");

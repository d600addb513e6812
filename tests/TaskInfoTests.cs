/*
 * Checks TaskInfo as a task record. SetStatus raises StateChanged only on a real change of state.
 * Clone copies the record but shares its parameters object. A TaskInfo carrying a concrete
 * TaskParameters survives a DataContractSerializer round trip, with the serializer given every
 * concrete TaskParameters type in the assembly as known types.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using BraroTec.ProcessingService.TaskDefinitions;
using BraroTec.ProcessingService.TaskDefinitions.DataStructures;
using BraroTec.ProcessingService.TaskDefinitions.Enums;
using BraroTec.ProcessingService.TaskDefinitions.Events;
using Xunit;

namespace TaskDefinitions.Tests
{
    public class TaskInfoTests
    {
        [Fact]
        public void StateChangedIsRaisedOncePerActualChange()
        {
            var info = new TaskInfo { Id = 3, GroupingTag = "g", TaskParameters = new SleepTaskParameters(10) };
            var seen = new List<(object Sender, TaskEventArgs Args)>();
            info.StateChanged += (sender, e) => seen.Add((sender, e));

            // Moving to Running is a change from the initial state and raises the event. Repeating
            // Running does not, and Created raises again, giving two events. Sender and args both
            // carry the same TaskInfo.
            info.SetStatus(TaskState.Running);
            info.SetStatus(TaskState.Running);
            info.SetStatus(TaskState.Created);

            Assert.Equal(2, seen.Count);
            Assert.Same(info, seen[0].Sender);
            Assert.Same(info, seen[0].Args.TaskInfo);
            Assert.Equal("Id=3, Status=Created, Tag=g", info.ToString());
        }

        [Fact]
        public void CloneCopiesTheRecordAndSharesTheParameters()
        {
            var info = new TaskInfo { Id = 3, TaskType = "Sleep", DisplayName = "d", ApplicationId = "app", GroupingTag = "g", Progress = 0.5, TaskParameters = new SleepTaskParameters(10) };
            info.SetStatus(TaskState.Queued);
            var raised = 0;
            info.StateChanged += (sender, e) => raised++;

            // The clone keeps its own status: moving it to Running leaves the original Queued, and
            // the handler on the original is not called. TaskParameters is the same reference, not
            // a copy.
            var clone = (TaskInfo)info.Clone();
            clone.SetStatus(TaskState.Running);

            Assert.Equal(new object[] { 3, "Sleep", "d", "app", "g", 0.5 },
                new object[] { clone.Id, clone.TaskType, clone.DisplayName, clone.ApplicationId, clone.GroupingTag, clone.Progress });
            Assert.Same(info.TaskParameters, clone.TaskParameters);
            Assert.Equal(TaskState.Queued, info.Status);
            Assert.Equal(0, raised);
        }

        [Fact]
        public void TaskInfoCrossesTheServiceBoundaryIntact()
        {
            // The known types let the serializer write and read the concrete subclass behind the
            // TaskParameters member.
            var knownTypes = typeof(TaskParameters).Assembly.GetTypes()
                .Where(t => typeof(TaskParameters).IsAssignableFrom(t) && !t.IsAbstract);
            var serializer = new DataContractSerializer(typeof(TaskInfo), knownTypes);
            var stack = new Stack();
            stack.AddRange(new[] { SubStack.FromStartAndEnd(0, 9, false), SubStack.FromStartAndEnd(12, 19, true) });
            var info = new TaskInfo
            {
                Id = 7, GroupingTag = "g",
                TaskParameters = new StitchingAndStackRegistrationTaskParameters
                {
                    Stack = stack, CutIndex = 4, NumberOfEnergies = 2, DeconvolutionPerformed = true,
                    NumTilesX = 3, NumTilesY = 2, TileSetName = "Set", InputDir = "in", Clipping = 0.1
                }
            };
            info.SetStatus(TaskState.Queued);

            TaskInfo RoundTrip(TaskInfo original)
            {
                using (var buffer = new MemoryStream())
                {
                    serializer.WriteObject(buffer, original);
                    buffer.Position = 0;
                    return (TaskInfo)serializer.ReadObject(buffer);
                }
            }

            // After the trip, the concrete type, status, tag, sub-stacks with their discontinuity
            // flag and Clipping all match, and ShowInfo gives the same text.
            var received = RoundTrip(info);
            var task = Assert.IsType<StitchingAndStackRegistrationTaskParameters>(received.TaskParameters);
            Assert.Equal("Id=7, Status=Queued, Tag=g", received.ToString());
            Assert.Equal("(0 - 9) [12 - 19)", task.Stack.ToString());
            Assert.Equal(0.1, task.Clipping);
            Assert.Equal(info.TaskParameters.ShowInfo(), task.ShowInfo());

            // The same serializer handles a different subclass because all concrete types were
            // registered up front.
            info.TaskParameters = new SleepTaskParameters(250);
            Assert.Equal("Sleep for 250 ms.", RoundTrip(info).TaskParameters.ShowInfo());
        }
    }
}

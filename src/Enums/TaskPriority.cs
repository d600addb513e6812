/*
 * Defines three task priority levels, marked with DataContract and EnumMember so data contract
 * serializers can serialize them.
 */
using System.Runtime.Serialization;

namespace BraroTec.ProcessingService.TaskDefinitions.Enums
{
    [DataContract]
    public enum TaskPriority
    {
        [EnumMember]
        Normal,
        [EnumMember]
        Priority,
        [EnumMember]
        Live
    }
}

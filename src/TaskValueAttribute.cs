using System;

namespace BraroTec.ProcessingService.TaskDefinitions
{
    /// <summary>	
    /// Custom attribute to mark that a field or property contains a value which can be set by the user after task instantition	
    /// </summary>	
    public class TaskValueAttribute : Attribute
    {
        /// <summary>
        /// Marker only; it carries no data and is found by reflection on members.
        /// </summary>
        public TaskValueAttribute() { }
    }
}

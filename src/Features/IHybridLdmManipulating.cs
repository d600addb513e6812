/*
 * Exposes a HybridLdm file directory path and a flag to record hybrid writer actions for
 * debugging.
 */
namespace BraroTec.ProcessingService.TaskDefinitions.Features
{
    public interface IHybridLdmManipulating
    {
        string HybridLdmFileDirectoryPath { get; set; }
        bool RecordHybridWriterActionsForDebug { get; set; }
    }
}

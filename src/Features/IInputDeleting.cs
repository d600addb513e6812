/*
 * Exposes a single settable flag for deleting inputs no longer needed after use.
 */
namespace BraroTec.ProcessingService.TaskDefinitions.Features
{
    public interface IInputDeleting
    {
        bool DeleteNotNeededInputsAfterUse { get; set; }
    }
}

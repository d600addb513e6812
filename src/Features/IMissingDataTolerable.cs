namespace BraroTec.ProcessingService.TaskDefinitions.Features
{
    /// <summary>
    /// Task can accept (tolerate) if there will be missing input data (some images)
    /// </summary>
    public interface IMissingDataTolerable
    {
        /// <summary>
        /// When true, missing input images make the task fail instead of being tolerated.
        /// </summary>
        bool CompleteDataRequired { get; set; }
    }
}

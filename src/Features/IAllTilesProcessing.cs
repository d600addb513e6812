namespace BraroTec.ProcessingService.TaskDefinitions.Features
{
    /// <summary>
    /// Task can process a number of tiles in X and Y direction  
    /// </summary>
    public interface IAllTilesProcessing
    {
        /// <summary>
        /// Together these give the tile grid size; ISingleTileProcessing instead names one tile.
        /// </summary>
        int NumTilesX { get; set; }
        int NumTilesY { get; set; }
    }
}

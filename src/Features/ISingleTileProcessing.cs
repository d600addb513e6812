namespace BraroTec.ProcessingService.TaskDefinitions.Features
{
    /// <summary>
    /// Task can process only one tile, which coordinates(X, Y) are determined by parameters XTile and YTile
    /// </summary>
    public interface ISingleTileProcessing
    {

        /// <summary>
        /// Tile coordinates should lie within the acquisition's tile grid.
        /// </summary>
        int XTile { get; set; }
        int YTile { get; set; }
    }
}

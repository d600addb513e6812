/*
 * Builds stitching file names from cut, energy and tile indexes.
 */
namespace BraroTec.ProcessingService.TaskDefinitions.Utils
{
    public static class StitchingImageFilenameFormatter
    {
        public static string GetForStitchingImageFilename(int cutIndex, int en, int tileXIndex, int tileYIndex)
        {
            // The placeholders reorder the arguments to cut, energy, tile X, tile Y: cut 1, en 2,
            // tiles 3 and 4 give toStitch000001_000002_000003_000004.tif.
            return string.Format("toStitch{2:000000}_{3:000000}_{0:000000}_{1:000000}.tif", tileXIndex, tileYIndex, cutIndex, en);
        }

        public static string GetBaseFileName(int cutIndex, int en)
        {
            // Matches the prefix of the per-tile name above for the same cut and energy.
            return string.Format("toStitch{0:000000}_{1:000000}_", cutIndex, en);
        }

        public static string GetStitchedFileName(int cutIndex, int energyIndex)
        {
            // One-based and without extension: cut 0, energy 0 gives s0001_e01.
            return string.Format("s{0:0000}_e{1:00}", cutIndex + 1, energyIndex + 1);
        }
    }
}

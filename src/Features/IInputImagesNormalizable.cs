/*
 * Groups settable input image options: denoising with median and Gaussian blur parameters,
 * background correction, and normalization with clipping, each switched by its own flag.
 */
namespace BraroTec.ProcessingService.TaskDefinitions.Features
{
    public interface IInputImagesNormalizable
    {
        bool DenoisingOn { get; set; }
        int DenoisingMedianRadius { get; set; }
        double DenoisingMedianStrength { get; set; }
        double DenoisingGaussianBlurStDev { get; set; }

        bool BackgroundCorrectionOn { get; set; }

        bool ImageNormalizationOn { get; set; }
        double Clipping { get; set; }
    }
}

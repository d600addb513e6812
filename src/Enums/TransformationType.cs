/*
 * Names transformation types with explicit integer values that are neither sequential nor in
 * declaration order.
 */
namespace BraroTec.ProcessingService.TaskDefinitions.Enums
{
    public enum TransformationType
    {
        Bilinear = 8,
        Affine = 6,
        RigidBody = 3,
        ScaledRotation = 4,
        Translation = 2
    }
}

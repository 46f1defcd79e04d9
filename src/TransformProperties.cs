/*
 * Value-type snapshot of a transform's local position, Euler rotation and scale that can be edited
 * one component at a time and then written back. Build it from a Transform, change components with
 * Set, and call Apply. Because it is a struct, Set only changes the copy it is called on. A
 * snapshot held in a variable or field must be the one that is edited and then applied.
 */
using UnityEngine;

namespace QuateRel
{
    public struct TransformProperties
    {
        public Vector3 Position;
        public Vector3 Rotation;
        public Vector3 Scale;

        public TransformProperties(Transform transform)
        {
            Position = transform.localPosition;
            // Rotation is kept as Euler angles in degrees, matching how Apply writes it back
            // through localEulerAngles.
            Rotation = transform.localEulerAngles;
            Scale = transform.localScale;
        }

        public void Set(TransformProperty property, float value)
        {
            switch (property)
            {
                // Each case changes one component of the struct's own vector field in place; the
                // other two components keep their values.
                case TransformProperty.PositionX:
                    Position.x = value;
                    break;

                case TransformProperty.PositionY:
                    Position.y = value;
                    break;

                case TransformProperty.PositionZ:
                    Position.z = value;
                    break;

                case TransformProperty.RotationX:
                    Rotation.x = value;
                    break;

                case TransformProperty.RotationY:
                    Rotation.y = value;
                    break;

                case TransformProperty.RotationZ:
                    Rotation.z = value;
                    break;

                case TransformProperty.ScaleX:
                    Scale.x = value;
                    break;

                case TransformProperty.ScaleY:
                    Scale.y = value;
                    break;

                case TransformProperty.ScaleZ:
                    Scale.z = value;
                    break;

                default:
                    // Any value that is not one of the nine listed members throws instead of being
                    // ignored.
                    throw new System.ArgumentOutOfRangeException(nameof(property), property, null);
            }
        }

        public void Apply(Transform transform)
        {
            // All three vectors are written back, so components never changed through Set are
            // reset to their values from when the snapshot was taken.
            transform.localPosition = Position;
            transform.localEulerAngles = Rotation;
            transform.localScale = Scale;
        }
    }
}

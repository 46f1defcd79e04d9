/*
 * Works out how far a terrain column can move toward a target height without cutting into
 * buildings other than plants, and levels ground under a footprint. Clamp does the work; the
 * CanFlatten overloads compare its result with the target. Flatten sets every footprint column to
 * one below the base without checking, so callers run CanFlatten on the same footprint first.
 */
using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel
{
    public static class FlattenHelper
    {
        public static int Clamp(Xyz xyz, int targetHeight, UniqueList<Building> whiteList = null)
        {
            if (targetHeight > xyz.Y)
            {
                // Raising walks up from the current surface and stops below the first blocked
                // cell: surface 2, target 5 and a building at height 4 return 3.
                for (var y = xyz.Y; y <= targetHeight; ++y)
                {
                    if (BuildingHelper.ContainsBuildingsExcept<Plant>(new Xyz(xyz.X, y + 1, xyz.Z), whiteList))
                    {
                        return Mathf.Min(targetHeight, y);
                    }
                }
            }
            else if (targetHeight < xyz.Y)
            {
                // Something resting right above the column pins it at its current height.
                if (BuildingHelper.ContainsBuildingsExcept<Plant>(new Xyz(xyz.X, xyz.Y + 1, xyz.Z), whiteList))
                {
                    return xyz.Y;
                }

                // Lowering stops at the first building found, never going below the target.
                for (var y = xyz.Y; y > targetHeight; --y)
                {
                    if (BuildingHelper.ContainsBuildingsExcept<Plant>(new Xyz(xyz.X, y, xyz.Z), whiteList))
                    {
                        return Mathf.Max(targetHeight, y);
                    }
                }
            }

            return targetHeight;
        }

        public static bool CanFlatten(Xz xz, int targetHeight)
        {
            return CanFlatten(Manager<WorldManager>.Current.GetSurface(xz), targetHeight);
        }

        public static bool CanFlatten(Xyz xyz, int targetHeight, UniqueList<Building> whiteList = null)
        {
            return Clamp(xyz, targetHeight, whiteList) == targetHeight;
        }

        public static bool CanFlatten(Xyz position, Xyz size)
        {
            var targetHeight = position.Y - 1;

            for (var xOffset = 0; xOffset < size.X; ++xOffset)
            {
                for (var zOffset = 0; zOffset < size.Z; ++zOffset)
                {
                    var xz = new Xz(position.X + xOffset, position.Z + zOffset);

                    if (!CanFlatten(xz, targetHeight))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public static void Flatten(Xyz position, Xyz size)
        {
            var targetHeight = position.Y - 1;

            for (var xOffset = 0; xOffset < size.X; ++xOffset)
            {
                for (var zOffset = 0; zOffset < size.Z; ++zOffset)
                {
                    var xyz = new Xyz(position.X + xOffset, targetHeight, position.Z + zOffset);
                    Manager<WorldManager>.Current.FlattenHeight(xyz, false);
                }
            }
        }
    }
}

/*
 * Models a train station laid out as a row of platforms and two-unit track lanes across its X
 * size. GetDimensions and GetSize convert between the stored Size and a lane count and length.
 * Rebuild lays out platform segment objects from the shared data's left, middle and right
 * platforms, and the save record adds Size after the base data.
 */
using System;
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Rails {
public class RailStation : VehicleStation {
    public const int DefaultPassengerRange = 22;
    public const int DefaultRange = 20;

    public override double PriceMultiplier {
        // The price scales with footprint area; setting it throws.
        get => Size.X * Size.Z;
        set => throw new NotSupportedException();
    }

    public RailStationSharedData SharedData {
        get => (RailStationSharedData) _sharedData;
        set => _sharedData = value;
    }

    public override VehicleType VehicleType => VehicleType.Train;

    public void GetDimensions(out Xyz size, out int width, out int length) {
        // Width inverts GetSize: with left 1, right 1 and middle 2, a size X of 12 gives (12 - 2 +
        // 2) / (2 + 2) = 3 lanes.
        size = BuildingHelper.GetSize(Size, BuildingRotation.Rotate0.Substract(Rotation));
        width = (size.X - SharedData.LeftPlatformWidth - SharedData.RightPlatformWidth +
                        SharedData.MiddlePlatformWidth) /
                (2 + SharedData.MiddlePlatformWidth);
        length = size.Z;
    }

    public override float GetOperationFineMultiplier(float offset) {
        var offsetOffset = offset - Length;
        // There is no fine up to the station's Length; beyond it the multiplier doubles every 9
        // units, so 9 past Length gives 2.
        return Mathf.Pow(2, Mathf.Max(0, offsetOffset / 9));
    }

    public Xyz GetSize(int width, int length) {
        // Each lane takes 2 units and a middle platform sits between each pair of lanes: 3 lanes
        // with widths 1, 1 and 2 give 1 + 1 + 2 * 2 + 6 = 12.
        return new Xyz(
            SharedData.LeftPlatformWidth + SharedData.RightPlatformWidth +
            SharedData.MiddlePlatformWidth * Mathf.Max(width - 1, 0) + width * 2,
            SharedData.Height,
            length);
    }

    public void Rebuild() {
        transform.Clear(false);
        GetDimensions(out var size, out var width, out var length);
        var origin = new Vector3(-size.X / 2f, 0, -size.Z / 2f);
        var x = 0;
        if (SharedData.LeftPlatform != null) {
            AddPlatform(SharedData.LeftPlatform, origin, ref x, length);
        }

        for (var i = 0; i < width; i++) {
            x += 2;
            // Middle platforms go only between lanes, never after the last one.
            if (SharedData.MiddlePlatform != null && i < width - 1) {
                AddPlatform(SharedData.MiddlePlatform, origin, ref x, length);
            }
        }

        if (SharedData.RightPlatform != null) {
            AddPlatform(SharedData.RightPlatform, origin, ref x, length);
        }
    }

    protected internal override void Read(StateBinaryReader reader) {
        base.Read(reader);
        Size = reader.ReadXyz();
    }

    protected internal override void Restore(Xyz position, int id) {
        base.Restore(position, id);
        // Restoring rebuilds the segment children from the loaded Size.
        Rebuild();
    }

    protected internal override void Write(StateBinaryWriter writer) {
        base.Write(writer);
        writer.WriteXyz(Size);
    }

    protected override void InitializeVirtualStorages(VirtualWarehouse virtualWarehouse) {
        base.InitializeVirtualStorages(virtualWarehouse);
        virtualWarehouse.AddStorage(new VirtualPassengerStorage(this));
        virtualWarehouse.AddStorage(new VirtualCargoStorage(
            this,
            Manager<AssetLibrary>.Current.Get<Item>("base/mail.item")));
    }

    private void AddPlatform(
        RailStationPlatform platform,
        Vector3 origin,
        ref int x,
        int length) {
        var cap1Mesh = platform.Cap1Mesh;
        var cap2Mesh = platform.Cap2Mesh;
        // Mirrored platforms swap their caps and are turned 180 degrees with their X offset
        // negated.
        Helper.ConditionalSwap(ref cap1Mesh, ref cap2Mesh, platform.Mirror);
        for (var i = 0; i < length; i++) {
            // The first segment gets cap 1 and the last gets cap 2; with a length of 1, cap 1
            // wins.
            var doesCap1 = i == 0 && cap1Mesh != null;
            var doesCap2 = i == length - 1 && cap2Mesh != null;
            var mesh = doesCap1
                ? cap1Mesh
                : doesCap2
                    ? cap2Mesh
                    : platform.Mesh;
            var node = transform.AddChild("Segment")
                .AddMeshRenderer(mesh);
            node.AddComponent<MeshCollider>().convex = true;
            node.transform.localPosition =
                origin +
                new Vector3(x + (float) platform.Width / 2, 0, i + 0.5f) +
                Vector3.Scale(
                    platform.Offset,
                    new Vector3(platform.Mirror ? -1 : 1, 1, 1));
            node.transform.localRotation =
                Quaternion.Euler(0, platform.Mirror ? 180 : 0, 0);
            if (!doesCap1 && !doesCap2) {
                if (platform.Decorations.Count > 0) {
                    // The index is shifted by (length - count) / 2 to centre the list: length 13
                    // with 3 decorations shifts by 5, so segments 5, 6 and 7 take entries 0, 1 and
                    // 2.
                    var decoration = platform.Decorations.CycleGet(
                        i - (length - platform.Decorations.Count) / 2);
                    if (decoration != null) {
                        node.transform.AddChild("Decoration")
                            .AddMeshRenderer(decoration);
                    }
                }
            }
        }

        x += platform.Width;
    }
}
}

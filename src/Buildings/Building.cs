/*
 * Models a placeable building that occupies a box of grid cells starting at Position with
 * dimensions Size, and drives its lifecycle. Place and Rotate position an unbuilt building; Build
 * or Restore register it with the building manager and write it into the world's per-cell building
 * lists; Remove undoes that. Parent and child buildings form a tree: unbuilt children follow their
 * parent's moves and rotations and are built or removed along with it. The City and Company
 * setters only capture, release or register the building while IsBuilt is true, so Build and
 * Restore toggle them around setting IsBuilt. Liveries are picked by name, biome and time of day
 * and swap the mesh and lights, while Write and Read persist build time, cover, company, livery
 * and custom transform in a fixed field order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using QuateRel.Audio;
using QuateRel.Cities;
using QuateRel.Serialization;
using QuateRel.Tools.Remover;
using UnityEngine;

namespace QuateRel.Buildings
{
    [SchemaVersion(2)]
    public abstract class Building : MonoBehaviour, IRemoverTarget
    {
        protected Building() { }

        public virtual int AssetId => SharedData.AssetId;
        /// <summary>
        /// Footprint area picks the sound: a 1×1 footprint (X*Z = 1) gets the small build sound, a
        /// 2×1 footprint (2) gets the regular one.
        /// </summary>
        public virtual Audio.Sound BuildSound => Size.X * Size.Z <= 1 ? R.Audio.BuildSmall.Value : R.Audio.Build.Value;

        /// <summary>
        /// Halves all three dimensions, so this is the middle of the voxel box, including half its
        /// height.
        /// </summary>
        public Vector3 Center => Position + Size / 2f;

        /// <summary>
        /// The child list is created lazily on first attach, so a building that never had children
        /// reports zero without allocating.
        /// </summary>
        public int ChildrenCount => _children == null ? 0 : _children.Count;

        public City City
        {
            get => _city;

            set
            {
                // While unbuilt, the setter only stores the value. Capturing by the city and
                // laying cover happen only for a built building, and releasing happens only if the
                // old city had captured it.
                if (_city != value)
                {
                    if (IsBuilt && _city != null)
                    {
                        _city.Release(this);
                        RemoveCover();
                    }

                    _city = value;

                    if (IsBuilt && _city != null)
                    {
                        _city.Capture(this);
                        AddCover();
                    }
                }
            }
        }

        public Company Company
        {
            get => _company;

            set
            {
                // Mirrors the City setter: registration with a company through the building
                // manager happens only while built, so an unbuilt building can carry a company
                // that is registered later.
                if (_company != value)
                {
                    if (IsBuilt && _company != null)
                    {
                        LazyManager<BuildingManager>.Current.RemoveFromCompany(this);
                    }

                    _company = value;

                    if (IsBuilt && _company != null)
                    {
                        LazyManager<BuildingManager>.Current.AddToCompany(this);
                    }
                }
            }
        }

        public float CustomRotationAngle
        {
            get => _customRotationAngle;

            set
            {
                // The transform is only touched when the value actually changes; the yaw combines
                // this angle with the grid rotation.
                if (Helper.Set(ref _customRotationAngle, value))
                {
                    InvalidateTransformRotation();
                }
            }
        }

        public float CustomScale
        {
            get => _customScale;

            set
            {
                if (Helper.Set(ref _customScale, value))
                {
                    // Uniform scale on all axes; Restore reapplies it after loading because Read
                    // writes the field directly.
                    transform.localScale = Vector3.one * _customScale;
                }
            }
        }

        public virtual Audio.Sound DemolishSound => Size.X * Size.Z <= 1 ? R.Audio.DemolitionSmall.Value : R.Audio.Demolition.Value;

        /// <summary>
        /// A chosen livery's display name takes precedence over the shared data's name.
        /// </summary>
        public virtual DisplayString DisplayName => _livery == null ? SharedData.DisplayName : _livery.DisplayName;

        public Vector3 HintPosition
        {
            get
            {
                var meshCollider = GetMeshCollider();
                // Prefers the collider's world bounds and places the hint half a unit above its
                // top. Without a collider, it falls back to the top centre of the voxel box.
                if (meshCollider != null)
                {
                    var bounds = meshCollider.bounds;
                    return bounds.center + new Vector3(0, bounds.extents.y + 0.5f, 0);
                }
                else
                {
                    return Position + new Vector3(Size.X / 2f, Size.Y, Size.Z / 2f);
                }
            }
        }

        public int Id { get; private set; }

        public bool IsAsset { get; set; }

        /// <summary>
        /// Drives the City and Company setters and the Place/Rotate guards, so it must only be
        /// flipped in the order Build, Restore and Remove use.
        /// </summary>
        public bool IsBuilt { get; set; }

        public bool IsDestroyed { get; set; }

        public string LiveryName
        {
            // Null when no livery has been assigned.
            get => _livery == null ? null : _livery.Name;

            // A built building resolves the livery against its biome and the current time of day.
            // An unbuilt one always takes the default biome's day variant, which Build then
            // re-resolves.
            set => SetLivery(IsBuilt ? GetLivery(value) : GetLivery(value, "default", TimeOfDay.Day));
        }

        public Vector3 Origin => Position + (Xz)Size / 2f;

        public Building Parent
        {
            get => _parent;

            set
            {
                if (_parent != value)
                {
                    // Both sides of the relation are kept in step: the building is removed from
                    // the old parent's child list and appended to the new one's.
                    if (_parent != null)
                    {
                        _parent.GetChildrenInternal().Remove(this);
                    }

                    _parent = value;

                    if (_parent != null)
                    {
                        _parent.GetChildrenInternal().Add(this);
                    }
                }
            }
        }

        public Xyz Position { get; private set; }

        /// <summary>
        /// Scales the shared base price by the multiplier and then applies inflation; RunningCosts
        /// follows the same pattern.
        /// </summary>
        public double Price => LazyManager<InflationManager>.Current.InflateExpenses(SharedData.BasePrice * PriceMultiplier);

        public virtual double PriceMultiplier
        {
            // The base class has a fixed multiplier of 1, and setting it throws unless a subclass
            // overrides the property.
            get => 1;
            set => throw new NotSupportedException();
        }

        public Building Root
        {
            get
            {
                var building = this;
                // Follows Parent links up to the building with no parent, which is this building
                // itself when it is unparented.
                while (building.Parent != null)
                {
                    building = building.Parent;
                }
                return building;
            }
        }

        public BuildingRotation Rotation { get => _rotation; private set => _rotation = value; }

        public double RunningCosts => LazyManager<InflationManager>.Current.InflateExpenses(SharedData.BaseRunningCosts * PriceMultiplier);

        public BuildingSharedData SharedData { get => _sharedData; set => _sharedData = value; }

        public Xyz Size { get => _size; set => _size = value; }

        [SerializeField] protected BuildingSharedData _sharedData;
        /// <summary>
        /// True once AddCover has laid cover and until RemoveCover clears it; it is saved so a
        /// loaded building knows its cover state.
        /// </summary>
        private bool _builtWithCover;
        private float _customScale = 1;
        private List<Building> _children;
        private City _city;
        private Company _company;
        private float _customRotationAngle;
        [SerializeField] private BuildingLivery _livery;
        private MeshCollider _meshCollider;
        private Building _parent;
        [SerializeField] private BuildingRotation _rotation;
        [SerializeField] private Xyz _size;

        public event Action<Building> Removing;

        /// <summary>
        /// -1 marks "not yet built"; Build stamps the world time only while the value is still
        /// negative, so a time read from a save is kept.
        /// </summary>
        public float BuildTime { get; internal set; } = -1;

        public void AddCover()
        {
            // Guarded so repeated calls, such as from the City setter, don't lay cover twice.
            if (_builtWithCover)
            {
                return;
            }

            // Cover goes on the layer just below the building's base, and only on footprint cells
            // whose terrain height is exactly that level.
            var y = Position.Y - 1;
            using (var positions = TakeXzPositions())
            {
                foreach (var position in positions)
                {
                    if (Manager<WorldManager>.Current.GetHeight(position, false) == y)
                    {
                        LazyManager<CoverManager>.Current.SetCover(new Xyz(position.X, y, position.Z), ColorHelper.FromHexString("aeaeae"), 1f, false);
                    }
                }
            }

            _builtWithCover = true;
        }

        public void Build(Xyz position, BuildStrategy buildStrategy = null)
        {
            // Order matters: a destroyed or already built building is rejected before an id is
            // consumed or anything is registered.
            ThrowIfDestroyed();
            ThrowIfBuilt();

            if (buildStrategy == null)
            {
                buildStrategy = BuildStrategy.Default;
            }

            // Build always takes a fresh id from the manager, whereas Restore reuses a saved one.
            Id = LazyManager<BuildingManager>.Current.GenerateId();
            LazyManager<BuildingManager>.Current.Register(this);

            // Place shifts unbuilt children by the same amount as this building, so they are later
            // built where they now are.
            Place(position, true);

            using (var positions = TakeXyzPositions(position))
            {
                foreach (var p in positions)
                {
                    // Each cell is handed to the strategy with the building's origin, then this
                    // building is appended to that cell's building list.
                    buildStrategy.Build(position, p);
                    AddToBuildingList(p);
                }
            }

            // Clearing and reassigning City and Company after IsBuilt becomes true forces their
            // setters to run the built-only path: city capture, cover and company registration.
            var city = City;
            var company = Company;
            City = null;
            Company = null;
            IsBuilt = true;

            if (BuildTime < 0)
            {
                BuildTime = LazyManager<TimeManager>.Current.WorldTime;
            }

            City = city;
            Company = company;

            // The livery chosen while unbuilt used the default biome and day. Re-resolving by name
            // picks the variant for the actual biome and current time of day.
            if (_livery != null)
            {
                SetLivery(GetLivery(_livery.Name));
            }

            OnBuilt();
            OnBuiltOrRestored();

            LazyManager<BuildingManager>.Current.RaiseBuildingBuiltEvent(this);

            // Children were already shifted by Place above, so each unbuilt child is built where
            // it now stands. Already built children are left alone.
            for (var i = 0; i < ChildrenCount; i++)
            {
                var child = GetChild(i);
                if (!child.IsBuilt)
                {
                    child.Build(child.Position);
                }
            }
        }

        public virtual IEnumerator BuildAnimated(Xyz position, BuildStrategy buildStrategy = null)
        {
            Build(position, buildStrategy);

            // The scale is captured after Build so that the animation grows from zero back to the
            // current size.
            var scale = transform.localScale.x;
            transform.localScale = Vector3.zero;

            yield return TransformExtensions.AnimateScale(transform, scale, 0.15f, 2f, true);
        }

        public Bounds? GetBounds()
        {
            // Null means no renderer has been found yet. EncapsulateBounds treats null as empty,
            // so the result stays null only if neither this hierarchy nor any child building has a
            // mesh renderer.
            Bounds? result = null;

            using (var meshRenderers = PooledList<MeshRenderer>.Take())
            {
                GetComponentsInChildren(meshRenderers);
                foreach (var meshRenderer in meshRenderers)
                {
                    var meshRendererBounds = meshRenderer.bounds;
                    result = EncapsulateBounds(result, meshRendererBounds);
                }
            }

            for (var i = 0; i < ChildrenCount; i++)
            {
                result = EncapsulateBounds(result, GetChild(i).GetBounds());
            }

            return result;
        }

        public Building GetChild(int index)
        {
            return _children[index];
        }

        /// <summary>
        /// Appends to the caller's list without clearing it. Child buildings always recurse with
        /// their own children included.
        /// </summary>
        public void GetRenderers(List<MeshRenderer> renderers, bool includeChildren = true)
        {
            var meshRenderers = PooledList<MeshRenderer>.Take();
            GetComponentsInChildren(meshRenderers);
            renderers.AddRange(meshRenderers);
            meshRenderers.Dispose();

            if (includeChildren)
            {
                for (var i = 0; i < ChildrenCount; i++)
                {
                    GetChild(i).GetRenderers(renderers, true);
                }
            }
        }

        public Xyz GetSize(BuildingRotation rotation)
        {
            // Rotating by the difference between the target and the current rotation gives the
            // size the building would have if turned to the target.
            return Size.RotateSize(rotation.Substract(Rotation));
        }

        public Vector3 GetTransformPosition(Xyz position)
        {
            // Centres the transform horizontally over the footprint but keeps it at the base
            // height. Example: Size 2×?×4 at (10,0,5) gives (11,0,7).
            return position + new Vector3(Size.X, 0, Size.Z) / 2f;
        }

        public virtual void OnDrawGizmos()
        {
            // The colour is derived from the object name, so each building keeps the same gizmo
            // colour between frames.
            var color = ColorHelper.FromObject(transform.name);

            if (DebugSettings.BuildingBoundingBoxes)
            {
                Gizmos.color = color;
                GizmosUtils.DrawWireVoxels(Position, Size);
            }

            if (DebugSettings.BuildingPositions)
            {
                Gizmos.color = color;
                using (var positions = TakeXyzPositions())
                {
                    foreach (var position in positions)
                    {
                        GizmosUtils.DrawWireVoxel(position);
                    }
                }
            }

            if (DebugSettings.BuildingFacades)
            {
                Gizmos.color = color;
                using (var facades = TakeFacades())
                {
                    foreach (var facade in facades)
                    {
                        facade.DrawGizmos(Position);
                    }
                }
            }

            if (DebugSettings.BuildingForwards)
            {
                Gizmos.color = color;
                GizmosUtils.DrawArrow(transform.position, transform.position + transform.forward);
            }

            if (DebugSettings.BuildingChildren && _children != null)
            {
                Gizmos.color = color;
                for (var i = 0; i < _children.Count; i++)
                {
                    GizmosUtils.DrawArrow(transform.position, _children[i].transform.position);
                }
            }

            if (DebugSettings.BuildingParent && Parent != null)
            {
                Gizmos.color = color;
                GizmosUtils.DrawArrow(transform.position, Parent.transform.position);
            }

            if (DebugSettings.BuildingIds)
            {
                TextGizmo.DrawText(HintPosition, Id);
            }
        }

        public virtual void OnPlaced()
        {
        }

        public virtual void OnRemoving()
        {
        }

        public virtual void OnTimeOfDayChanged()
        {
            // Re-picks a variant with the same name and biome for the new time of day, falling
            // back to the day variant.
            if (_livery != null)
            {
                SetLivery(GetLivery(_livery.Name, _livery.Biome));
            }
        }

        public void Place(Xyz position, bool initializing = true)
        {
            // Only unbuilt buildings can move, because the world's cell lists hold the built
            // position.
            ThrowIfBuilt();

            // The delta is taken before Position changes, so unbuilt children move by the same
            // amount. Example: parent (0,0,0)→(5,0,2) moves a child at (1,0,1) to (6,0,3).
            var deltaPosition = position - Position;

            Position = position;
            // With initializing false, only the logical Position changes and the transform is left
            // where it is.
            if (initializing)
            {
                InvalidateTransformPosition();
            }

            OnPlaced();

            for (var i = 0; i < ChildrenCount; i++)
            {
                var child = GetChild(i);
                if (!child.IsBuilt)
                {
                    child.Place(child.Position + deltaPosition);
                }
            }
        }

        public virtual void Remove(bool destroy = true)
        {
            // Asset buildings can never be removed; the check runs before any state is touched.
            if (IsAsset)
            {
                throw new InvalidOperationException("Can't remove asset.");
            }

            // Detaching happens while IsBuilt is still true, so the setters release the city,
            // remove cover and deregister the company.
            if (Parent != null)
            {
                Parent = null;
            }

            if (Company != null)
            {
                Company = null;
            }

            if (City != null)
            {
                City = null;
            }

            OnRemoving();

            Removing?.Invoke(this);

            // Only a built building was written into the cell lists; RemoveFromBuildingList throws
            // if any cell lacks it.
            if (IsBuilt)
            {
                using (var positions = TakeXyzPositions())
                {
                    foreach (var position in positions)
                    {
                        RemoveFromBuildingList(position);
                    }
                }
            }

            RemoveCover();

            if (destroy)
            {
                // Destroy is deferred by Unity to the end of the frame, so the remaining steps
                // still run on this object.
                ThrowIfDestroyed();
                IsDestroyed = true;
                Destroy(gameObject);
            }

            // The manager unregisters and raises the removal event only for a building that was
            // built.
            if (IsBuilt)
            {
                LazyManager<BuildingManager>.Current.Unregister(this);
                LazyManager<BuildingManager>.Current.RaiseBuildingRemovedEvent(this);
            }

            if (destroy)
            {
                OnRemoved();
            }

            IsBuilt = false;

            // Iterates backwards because each child's Remove sets its Parent to null, which
            // removes it from this list, and forward indices would then skip entries.
            for (var i = ChildrenCount - 1; i >= 0; i--)
            {
                GetChild(i).Remove(destroy);
            }
        }

        public virtual IEnumerator RemoveAnimated()
        {
            // The descendants are collected first because Remove(false) detaches every child,
            // leaving this building with no children to reach afterwards.
            var descendants = new List<Building>();
            CollectDescendants(descendants);

            // The first removal clears world state without destroying the object, so it can still
            // shrink on screen before the destroying Remove.
            Remove(false);

            yield return TransformExtensions.AnimateScale(transform, 0f, 0.15f, 2f, true);

            Remove();

            foreach (var descendant in descendants)
            {
                descendant.Remove();
            }
        }

        private void CollectDescendants(List<Building> result)
        {
            for (var i = 0; i < ChildrenCount; i++)
            {
                var child = GetChild(i);
                result.Add(child);
                child.CollectDescendants(result);
            }
        }

        public void RemoveCover()
        {
            if (!_builtWithCover)
            {
                return;
            }

            // Clears every footprint cell on the level below the base, without the height check
            // AddCover used.
            var y = Position.Y - 1;
            using (var positions = TakeXzPositions())
            {
                foreach (var position in positions)
                {
                    LazyManager<CoverManager>.Current.ClearStaticCover(new Xyz(position.X, y, position.Z));
                }
            }

            _builtWithCover = false;
        }

        public void RestoreCity(City city)
        {
            // Assigns the field directly and skips the setter, so no capture or cover happens
            // here.
            _city = city;
        }

        public void Rotate(BuildingRotation rotation, bool initializing = true)
        {
            // Rotation is only allowed before building.
            ThrowIfBuilt();

            // The translation is computed from the size before it changes, so the order of these
            // two steps matters.
            var positionOffset = BuildingHelper.GetTranslation(Size, rotation);

            Size = BuildingHelper.GetSize(Size, rotation);
            Rotation = Rotation.Add(rotation);

            if (initializing)
            {
                InvalidateTransformPosition();
                InvalidateTransformRotation();
            }

            OnRotated(rotation, positionOffset);

            for (var i = 0; i < ChildrenCount; i++)
            {
                var child = GetChild(i);
                if (!child.IsBuilt)
                {
                    // Each unbuilt child is rotated in place and then placed at its offset from
                    // the parent, turned about the parent. The child's translation for its old
                    // size is subtracted to keep its footprint aligned.
                    var deltaPosition = child.Position - Position;
                    var childSize = child.Size;
                    child.Rotate(rotation);
                    child.Place(Position + deltaPosition.Rotate(rotation, positionOffset) - BuildingHelper.GetTranslation(childSize, rotation));
                }
            }
        }

        [ContextMenu("Rotate")]
        public void Rotate()
        {
            Rotate(BuildingRotation.Rotate90);
        }

        public void SetActiveAll(bool active)
        {
            // Only direct child buildings are toggled, not grandchildren.
            for (var i = 0; i < ChildrenCount; i++)
            {
                GetChild(i).gameObject.SetActive(active);
            }

            gameObject.SetActive(active);
        }

        public void SetLayer(Layer layer)
        {
            // Applies the layer to this transform's hierarchy, then recurses into child buildings,
            // which may live elsewhere in the scene.
            transform.SetLayerRecursively(layer);

            for (var i = 0; i < ChildrenCount; i++)
            {
                GetChild(i).SetLayer(layer);
            }
        }

        public void SetMesh(Mesh mesh)
        {
            // The same mesh drives both rendering and collision; a missing component is skipped.
            var meshFilter = GetComponent<MeshFilter>();
            if (meshFilter != null)
            {
                meshFilter.sharedMesh = mesh;
            }

            var meshCollider = GetComponent<MeshCollider>();
            if (meshCollider != null)
            {
                meshCollider.sharedMesh = mesh;
            }
        }

        public void SetOffset(Vector3 offset)
        {
            // Displaces the rendered transform from its grid position without changing Position;
            // an offset of zero restores the grid placement. Child buildings get the same offset.
            transform.position = GetTransformPosition(Position) + offset;

            for (var i = 0; i < ChildrenCount; i++)
            {
                GetChild(i).SetOffset(offset);
            }
        }

        public void SetRotation(BuildingRotation rotation)
        {
            // Turns a target rotation into a relative one; Rotate then throws if the building is
            // already built.
            Rotate(rotation.Substract(Rotation));
        }

        public void SetTint(Color? color = null)
        {
            SetTint(color, false, false);
        }

        public void SetTint(Color? color, bool ignoreWhiteMode)
        {
            // The second argument lands in the restore parameter, which SetTintInternal treats as
            // ignoreWhiteMode.
            SetTint(color, ignoreWhiteMode, false);
        }

        public void SetTint(Color? color, bool restore, bool force)
        {
            // A null colour falls back to the tint manager's default for this building unless
            // force is set. Only if no default exists is the tint cleared. restore ignores white mode.
            if (color == null && !force && LazyManager<BuildingTintManager>.Current.TryGetDefaultColor(this, out var defaultColor))
            {
                color = defaultColor;
            }

            SetTintInternal(color, restore);
        }

        public PooledList<OffsetDirection> TakeFacades()
        {
            var size = Size;
            // For a quarter or three-quarter turn the stored Size has its axes swapped, so it is
            // turned by 90 degrees to lay out the facade row before Rotation is applied.
            if (Rotation.IsPerpendicular(BuildingRotation.Rotate0))
            {
                size = Size.RotateSize(BuildingRotation.Rotate90);
            }

            var offset = BuildingHelper.GetTranslation(size, Rotation);
            var result = PooledList<OffsetDirection>.Take();
            // One facade per cell along X on the far Z row, facing +Z. Example: size.X = 3 gives
            // three facades.
            for (var i = 0; i < size.X; i++)
            {
                result.Add(new OffsetDirection(new Xyz(i, 0, size.Z - 1), new Xyz(0, 0, 1)).Rotate(Rotation, offset));
            }
            return result;
        }

        public PooledList<Xyz> TakeXyzPositions()
        {
            return TakeXyzPositions(Position);
        }

        public virtual PooledList<Xyz> TakeXyzPositions(Xyz position)
        {
            // The list comes from a pool, so callers must dispose it, as the using blocks here do.
            // Entries are ordered y, then x, then z; Size 2×1×3 gives 6 cells.
            var result = PooledList<Xyz>.Take();
            for (var y = 0; y < Size.Y; y++)
            {
                for (var x = 0; x < Size.X; x++)
                {
                    for (var z = 0; z < Size.Z; z++)
                    {
                        result.Add(position + new Xyz(x, y, z));
                    }
                }
            }
            return result;
        }

        public PooledList<Xz> TakeXzPositions()
        {
            return TakeXzPositions((Xz)Position);
        }

        public virtual PooledList<Xz> TakeXzPositions(Xz position)
        {
            // Covers only the footprint, with Size.X*Size.Z entries; the caller disposes the
            // pooled list.
            var result = PooledList<Xz>.Take();
            for (var x = 0; x < Size.X; x++)
            {
                for (var z = 0; z < Size.Z; z++)
                {
                    result.Add(position + new Xz(x, z));
                }
            }
            return result;
        }

        public virtual void ToggleVisibility(bool visible)
        {
            using (var renderers = PooledList<Renderer>.Take())
            {
                // Covers every Renderer in the hierarchy, not just mesh renderers, but not child
                // buildings held elsewhere.
                GetComponentsInChildren(renderers);
                foreach (var renderer in renderers)
                {
                    renderer.enabled = visible;
                }
            }
        }

        public override string ToString()
        {
            return $"[{Position}] [IsBuilt: {IsBuilt}] [IsDestroyed: {IsDestroyed}] [{name}]";
        }

        internal virtual void OnCursorEnter()
        {
        }

        internal virtual void OnCursorLeave()
        {
        }

        internal virtual void OnCursorOver()
        {
        }

        protected internal virtual double GetRunningCostsToApply(float seconds)
        {
            // Costs accrue linearly: RunningCosts of 2.0 over 30 seconds gives 60.
            return RunningCosts * seconds;
        }

        protected internal virtual void OnBuiltOrRestored()
        {
        }

        protected internal virtual void OnRestored()
        {
        }

        /// <summary>
        /// The field order must match Write. The schema checks let older saves skip fields they
        /// never stored: BuildTime before version 1 and flags before version 2.
        /// </summary>
        protected internal virtual void Read(StateBinaryReader reader)
        {
            if (SchemaVersion<Building>.AtLeast(1))
            {
                BuildTime = reader.ReadFloat();
            }

            _builtWithCover = reader.ReadBool();
            var companyId = reader.ReadByte();
            // A company id of 0 marks "no company", matching Write's fallback.
            if (companyId != 0)
            {
                Company = Manager<CompanyManager>.Current.Get(companyId);
            }

            ReadLivery(reader);

            if (SchemaVersion<Building>.AtLeast(2))
            {
                ReadFlags(reader);
            }
        }

        protected internal virtual void Restore(Xyz position, int id)
        {
            // Unlike Build, the saved id is reused and no build strategy, build time or city
            // capture is applied; the city comes back through RestoreCity.
            Id = id;
            LazyManager<BuildingManager>.Current.Register(this);
            Place(position, true);

            using (var positions = TakeXyzPositions(position))
            {
                foreach (var p in positions)
                {
                    AddToBuildingList(p);
                }
            }

            // Toggling Company around IsBuilt makes the setter register the building with its
            // company now that it counts as built.
            var company = Company;
            Company = null;
            IsBuilt = true;
            Company = company;

            // Read writes the custom angle and scale straight into the fields, so the transform is
            // synced here only when they differ from their defaults.
            if (_customRotationAngle != 0)
            {
                InvalidateTransformRotation();
            }

            if (_customScale != 1)
            {
                transform.localScale = Vector3.one * _customScale;
            }
        }

        protected internal virtual void Write(StateBinaryWriter writer)
        {
            writer.WriteFloat(BuildTime);
            writer.WriteBool(_builtWithCover);
            // Company ids are stored in a single byte, with 0 meaning no company.
            writer.WriteByte(Company?.Id ?? 0);
            WriteLivery(writer);
            WriteFlags(writer);
        }

        protected virtual void Awake()
        {
            gameObject.layer = 10;
        }

        protected virtual Material GetDefaultMaterial()
        {
            return Manager<AssetLibrary>.Current.PaletteMaterial;
        }

        protected void InvalidateTransformPosition()
        {
            transform.position = GetTransformPosition(Position);
        }

        protected void InvalidateTransformRotation()
        {
            // The yaw is the grid rotation in degrees plus the free custom angle; pitch and roll
            // are always zero.
            transform.rotation = Quaternion.Euler(0, Rotation.ToDegrees() + _customRotationAngle, 0);
        }

        protected virtual void OnBuilt()
        {
        }

        protected virtual void OnRemoved()
        {
        }

        protected virtual void OnRotated(BuildingRotation rotation, Xyz translation)
        {
        }

        protected virtual void ReadLivery(StateBinaryReader reader)
        {
            var id = reader.ReadInt();
            // An id of 0 means no livery was saved, and an id absent from the collection is
            // ignored.
            if (id != 0 && SharedData.Liveries.TryGetById(id, out var livery))
            {
                var currentLivery = GetLivery(livery.Name, livery.Biome);
                // If the saved variant was for a different time of day than the one in effect now,
                // the current variant is used instead.
                if (livery.TimeOfDay != currentLivery.TimeOfDay)
                {
                    livery = currentLivery;
                }

                SetLivery(livery);
            }
        }

        protected void SetTint(Renderer renderer, Color? color, bool ignoreWhiteMode = false)
        {
            // Materials without a white-mode colour property are left untouched.
            if (!renderer.sharedMaterial.HasProperty("_WhiteModeColor"))
            {
                return;
            }

            var defaultMaterial = GetDefaultMaterial();
            // No colour and no white-mode override restores the plain default material. Otherwise
            // a cached tinted copy of the default material is used.
            renderer.sharedMaterial = color != null || ignoreWhiteMode ? LazyManager<TintMaterialCache>.Current.Get(defaultMaterial, color, ignoreWhiteMode) : defaultMaterial;
        }

        protected virtual void SetTintInternal(Color? color, bool ignoreWhiteMode)
        {
            // Failures are logged rather than thrown, so one bad renderer does not abort tinting
            // of the caller.
            try
            {
                using (var renderers = PooledList<MeshRenderer>.Take())
                {
                    GetComponentsInChildren(renderers);

                    foreach (var renderer in renderers)
                    {
                        SetTint(renderer, color, ignoreWhiteMode);
                    }
                }

                for (var i = 0; i < ChildrenCount; i++)
                {
                    // The child's SetTint is used, so a null colour consults each child's own
                    // default tint.
                    GetChild(i).SetTint(color, ignoreWhiteMode);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        protected virtual void Start()
        {
        }

        protected void ThrowIfBuilt([CallerMemberName] string callerMemberName = null)
        {
            if (IsBuilt)
            {
                // CallerMemberName fills in the calling method, giving messages such as "Can't
                // Place <name> while already built."
                throw new InvalidOperationException($"Can't {callerMemberName} {name} while already built.");
            }
        }

        protected void ThrowIfDestroyed([CallerMemberName] string callerMemberName = null)
        {
            if (IsDestroyed)
            {
                throw new InvalidOperationException($"Can't {callerMemberName} {name} while already destroyed.");
            }
        }

        protected virtual void WriteLivery(StateBinaryWriter writer)
        {
            // An absent livery is written as 0, which ReadLivery skips.
            writer.WriteInt(_livery == null ? 0 : _livery.Id);
        }

        private void AddToBuildingList(Xyz xyz)
        {
            using (var buildings = PooledList<Building>.Take())
            {
                // The cell's list is copied out, this building is appended, and the list is
                // written back, so several buildings can share a cell.
                Manager<WorldManager>.Current.GetBuildingList(xyz, buildings);
                buildings.Add(this);
                Manager<WorldManager>.Current.SetBuildingList(xyz, buildings);
            }
        }

        private Bounds? EncapsulateBounds(Bounds? bounds1, Bounds? bounds2)
        {
            // Null counts as empty: two values are merged, one value passes through, and two nulls
            // stay null.
            if (bounds1.HasValue && bounds2.HasValue)
            {
                var result = bounds1.Value;
                result.Encapsulate(bounds2.Value);
                return result;
            }

            if (bounds1.HasValue)
            {
                return bounds1;
            }

            if (bounds2.HasValue)
            {
                return bounds2;
            }

            return null;
        }

        private List<Building> GetChildrenInternal()
        {
            if (_children == null)
            {
                _children = new List<Building>();
            }
            return _children;
        }

        private BuildingLivery GetLivery(string name)
        {
            var biome = "default";
            if (IsBuilt)
            {
                // The biome is sampled at the footprint's centre. It is used only if it offers day
                // variants of this name, else "default" applies, as it does for any unbuilt
                // building.
                var currentBiome = Manager<WorldManager>.Current.GetBiome(((Xz)Position) + ((Xz)Size) / 2).LiveryTag;
                if (SharedData.Liveries.GetLiveries(name, currentBiome, TimeOfDay.Day).Count > 0)
                {
                    biome = currentBiome;
                }
            }
            return GetLivery(name, biome);
        }

        private BuildingLivery GetLivery(string name, string biome)
        {
            var timeOfDay = TimeOfDay.Day;
            var currentTimeOfDay = Manager<LightingManager>.Current.TimeOfDay;
            // Night or other variants are used only if they exist for this name and biome;
            // otherwise the day variant is used.
            if (currentTimeOfDay != TimeOfDay.Day)
            {
                if (SharedData.Liveries.GetLiveries(name, biome, currentTimeOfDay).Count > 0)
                {
                    timeOfDay = currentTimeOfDay;
                }
            }
            return GetLivery(name, biome, timeOfDay);
        }

        private BuildingLivery GetLivery(string name, string biome, TimeOfDay timeOfDay)
        {
            var liveries = SharedData.Liveries.GetLiveries(name, biome, timeOfDay);
            if (liveries.Count > 0)
            {
                // When several variants match, one is chosen at random, so rebuilding can change
                // appearance; null is returned when none match.
                return liveries[UnityEngine.Random.Range(0, liveries.Count)];
            }
            return null;
        }

        private MeshCollider GetMeshCollider()
        {
            // The collider lookup is cached after the first call.
            return _meshCollider ?? (_meshCollider = GetComponent<MeshCollider>());
        }

        private void ReadFlags(StateBinaryReader reader)
        {
            var flags = (BuildingFlags)reader.ReadByte();
            // The order rotation then scale must match WriteFlags; each float is present only if
            // its flag is set.
            if (flags.HasFlag(BuildingFlags.CustomRotation))
            {
                _customRotationAngle = reader.ReadFloat();
            }

            if (flags.HasFlag(BuildingFlags.CustomScale))
            {
                _customScale = reader.ReadFloat();
            }
        }

        private void RemoveFromBuildingList(Xyz xyz)
        {
            using (var buildings = PooledList<Building>.Take())
            {
                Manager<WorldManager>.Current.GetBuildingList(xyz, buildings);
                // Every built cell must list this building; a missing entry throws rather than
                // silently leaving the lists inconsistent.
                if (!buildings.Remove(this))
                {
                    throw new InvalidOperationException("Can't find building to remove.");
                }

                Manager<WorldManager>.Current.SetBuildingList(xyz, buildings);
            }
        }

        private void SetLivery(BuildingLivery livery)
        {
            // Reselecting the same livery id skips the mesh and light updates.
            if (_livery != null && _livery.Id == livery.Id)
            {
                return;
            }

            _livery = livery;

            SetMesh(livery.Mesh);

            if (SharedData.Liveries.HasLights)
            {
                // The Lights child whose name equals the livery's object name is enabled and its
                // siblings are disabled, for example "shop_default_day_0".
                foreach (Transform child in transform.Find("Lights"))
                {
                    child.gameObject.SetActive(child.name == livery.name);
                }
            }
        }

        private void WriteFlags(StateBinaryWriter writer)
        {
            var flags = BuildingFlags.None;
            // Default values are omitted: a rotation of 0 and a scale of 2 write the CustomScale
            // flag byte followed by a single float, 2.
            if (_customRotationAngle != 0)
            {
                flags = BuildingFlags.CustomRotation;
            }

            if (_customScale != 1)
            {
                flags |= BuildingFlags.CustomScale;
            }

            writer.WriteByte((byte)flags);

            if (flags.HasFlag(BuildingFlags.CustomRotation))
            {
                writer.WriteFloat(_customRotationAngle);
            }

            if (flags.HasFlag(BuildingFlags.CustomScale))
            {
                writer.WriteFloat(_customScale);
            }
        }
    }
}

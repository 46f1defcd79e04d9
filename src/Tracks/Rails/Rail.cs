/*
 * Rail track piece that keeps signals, electrification, links to overlapping rails and save data
 * in step with its connections. Changes to connections, electrification or build state mark the
 * block, electrification and path node managers dirty; nothing is rebuilt here. When built or
 * restored, it links to other rails that share its voxels but are not connected to it, and removal
 * undoes those links. Loading keeps the saved signals in a surrogate until OnRestored attaches
 * them. Poles and wires are child objects, created on demand and destroyed once the rail is no
 * longer electrified.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Researches;
using QuateRel.Serialization;
using QuateRel.Tools;
using QuateRel.Tools.Builder;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;
using QuateRel.UI;

namespace QuateRel.Tracks.Rails {
	public class Rail : Track, IElectrifiableTrack {
		/// <summary>
		/// Holds the signals read by Read until OnRestored attaches them to connections; OnRestored
		/// then clears it.
		/// </summary>
		private class Surrogate {
			public RailSignal Connection1Signal;
			public RailSignal Connection2Signal;
		}

		private const string PoleTransformName = "Pole";
		private const string WireTransformName = "Wire";

		private RailElectrificationMode _electrificationMode;
		private readonly UniqueList<Rail> _linkedRails = new UniqueList<Rail>();
		[SerializeField]
		private double _electrificationPrice = 0;
		private Transform _poleTransform;
		[SerializeField]
		private double _priceMultiplier = 0;
		private int _signalCount = 0;
		private Surrogate _surrogate;
		[SerializeField]
		private RailType _type;
		private Transform _wireTransform;
		[SerializeField]
		private bool _withEmbankment = false;

		public override bool CanBeRemovedSafe {
			get {
				return UnitCount == 0;
			}
		}

		public bool DisallowSignals {
			get;
			set;
		}

		public RailElectrificationMode ElectrificationMode {
			get {
				return _electrificationMode;
			}
			// Setting the mode marks electrification and path nodes dirty. Read assigns the field
			// directly instead.
			set {
				_electrificationMode = value;
				LazyManager<RailElectrificationManager>.Current.MarkDirty(this);
				LazyManager<RailPathNodeManager>.Current.MarkDirty(this);
			}
		}

		public double ElectrificationPrice {
			get {
				return _electrificationPrice;
			}
			set {
				_electrificationPrice = value;
			}
		}

		public bool Electrified {
			get {
				return _electrificationMode != RailElectrificationMode.None;
			}
		}

		public int LinkedRailCount {
			get {
				return _linkedRails.Count;
			}
		}

		public override double PriceMultiplier {
			get {
				return _priceMultiplier;
			}
			set {
				_priceMultiplier = value;
			}
		}

		public new RailSharedData SharedData {
			get {
				return (RailSharedData)_sharedData;
			}
			set {
				_sharedData = value;
			}
		}

		public int SignalCount {
			get {
				return _signalCount;
			}
			set {
				// Clamped at zero, so setting -1 stores 0.
				_signalCount = Mathf.Max(value, 0);
			}
		}

		public RailType Type {
			get {
				return _type;
			}
			set {
				_type = value;
			}
		}

		public bool WithEmbankment {
			get {
				return _withEmbankment;
			}
			set {
				_withEmbankment = value;
			}
		}

		public new RailConnection GetConnection(int index) {
			return (RailConnection)base.GetConnection(index);
		}

		public Rail GetLinkedRail(int index) {
			return _linkedRails[index];
		}

		public void InvalidatePole(RailConnection connection) {
			// The pole exists only while the rail is electrified and a connection is given. It is
			// created once and afterwards only moved; in any other case it is destroyed.
			if (Electrified && connection != null) {
				if (_poleTransform == null) {
					_poleTransform = new GameObject("Pole").transform;
					_poleTransform.SetParent(transform, false);
					_poleTransform.gameObject.AddComponent<MeshFilter>().sharedMesh = SharedData.PoleMesh;
					_poleTransform.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Manager<AssetLibrary>.Current.PaletteMaterial;
				}
				_poleTransform.position = connection.GetPolePosition();
				_poleTransform.rotation = connection.GetPoleRotation();
			} else if (_poleTransform != null) {
				Destroy(_poleTransform.gameObject);
				_poleTransform = null;
			}
		}

		public void InvalidateWire() {
			if (Electrified) {
				// With no paths, an existing wire is left as it was.
				if (PathCount > 0) {
					TrackPath path = GetPath(0);
					if (_wireTransform == null) {
						_wireTransform = new GameObject("Wire").transform;
						_wireTransform.transform.SetParent(transform, false);
					}
					LineRenderer wire = _wireTransform.GetComponent<LineRenderer>();
					if (wire == null) {
						wire = _wireTransform.gameObject.AddComponent<LineRenderer>();
						wire.sharedMaterial = R.Materials.WireMaterial;
						wire.receiveShadows = false;
						wire.useWorldSpace = false;
						wire.startWidth = 0.04f;
						wire.endWidth = 0.04f;
						wire.numCapVertices = 2;
					}
					Curve curve = path.Curve;
					// One point per unit of curve length, with at least 2; a length of 3.2 gives 4
					// points.
					int positionCount = Mathf.Max(Mathf.CeilToInt(curve.Length / 1f), 2);
					bool lower = IsElectrified(path.Connection1);
					bool upper = IsElectrified(path.Connection2);
					// Each end is wired only if a neighbouring rail there is electrified, and each
					// end covers half the curve. With only the lower end wired, 4 points span 0 to
					// 0.5; with both ends, 8 points span 0 to 1; with neither, the wire has no
					// points. A wired end adds at least 2 points, so the divisor below is never
					// zero.
					float start = (lower ? 0f : 0.5f);
					float end = (upper ? 1f : 0.5f);
					int wirePositionCount = (lower ? positionCount : 0) + (upper ? positionCount : 0);
					wire.positionCount = wirePositionCount;
					for (int i = 0; i < wirePositionCount; i++) {
						// Points are in local space, raised by the shared wire height.
						wire.SetPosition(i, curve.EvaluateLocal(Mathf.Lerp(start, end, i / (float)(wirePositionCount - 1))) + new Vector3(0f, SharedData.WireHeight, 0f));
					}
				}
			} else if (_wireTransform != null) {
				Destroy(_wireTransform.gameObject);
				_wireTransform = null;
			}
		}

		public void MarkBlocksDirty() {
			for (int i = 0; i < ConnectionCount; i++) {
				LazyManager<RailBlockManager>.Current.MarkDirty(GetConnection(i));
			}
		}

		public override void OnDrawGizmos() {
			base.OnDrawGizmos();
			if (DebugSettings.RailSignalPositions) {
				for (int i = 0; i < ConnectionCount; i++) {
					GetConnection(i).DrawSignalPositionGizmos();
				}
			}
			if (DebugSettings.RailBlocks) {
				for (int j = 0; j < ConnectionCount; j++) {
					GetConnection(j).DrawBlockGizmos();
				}
			}
			if (DebugSettings.RailLinks) {
				Gizmos.color = Color.blue;
				for (int k = 0; k < LinkedRailCount; k++) {
					Vector3 source = transform.position;
					Vector3 target = GetLinkedRail(k).transform.position;
					Gizmos.DrawLine(source, target);
					Gizmos.DrawWireCube(target, Vector3.one / 10f);
				}
			}
		}

		public override void OnRemoving() {
			// Blocks are marked dirty and links dropped on every removal; path nodes are marked
			// only when the rail was built.
			base.OnRemoving();
			MarkBlocksDirty();
			Unlink();
			if (IsBuilt) {
				LazyManager<RailPathNodeManager>.Current.MarkDirty(this);
			}
		}

		public void SetType(RailType railType, bool withEmbankment = false) {
			ThrowIfBuilt("SetType");
			SharedData.SetType(this, railType, withEmbankment);
		}

		public override PooledList<Xyz> TakeXyzPositions(Xyz position) {
			PooledList<Xyz> xyzs = PooledList<Xyz>.Take();
			// Each footprint cell is stacked Size.Y high, so 3 cells with a Size.Y of 2 give 6
			// positions.
			Xz[] positions = GetPositions(Rotation, Type, WithEmbankment);
			foreach (Xz xz in positions) {
				for (int i = 0; i < Size.Y; i++) {
					xyzs.Add(position + new Xyz(xz.X, i, xz.Z));
				}
			}
			return xyzs;
		}

		public override PooledList<Xz> TakeXzPositions(Xz position) {
			PooledList<Xz> xzs = PooledList<Xz>.Take();
			Xz[] positions = GetPositions(Rotation, Type, WithEmbankment);
			for (int i = 0; i < positions.Length; i++) {
				xzs.Add(position + positions[i]);
			}
			return xzs;
		}

		protected internal override void OnBuiltOrRestored() {
			base.OnBuiltOrRestored();
			// Linking runs on every build or restore. Electrification is marked only for
			// electrified rails, and path nodes are always marked.
			Link();
			if (Electrified) {
				LazyManager<RailElectrificationManager>.Current.MarkDirty(this);
			}
			LazyManager<RailPathNodeManager>.Current.MarkDirty(this);
		}

		protected internal override void OnRestored() {
			// Attaches the signals kept by Read, then drops the surrogate; Read must have run
			// first or _surrogate is null.
			RestoreSignal(0, _surrogate.Connection1Signal);
			RestoreSignal(1, _surrogate.Connection2Signal);
			_surrogate = null;
			base.OnRestored();
		}

		protected internal override void Read(StateBinaryReader reader) {
			base.Read(reader);
			// Reads in the same order Write writes: type, embankment, electrification mode, signal
			// flag, then the signals of connections 0 and 1.
			RailType type = (RailType)reader.ReadInt();
			bool withEmbankment = reader.ReadBool();
			SetType(type, withEmbankment);
			_electrificationMode = (RailElectrificationMode)reader.ReadInt();
			DisallowSignals = reader.ReadBool();
			_surrogate = new Surrogate {
				Connection1Signal = ReadSignal(reader),
				Connection2Signal = ReadSignal(reader)
			};
		}

		protected internal override void Write(StateBinaryWriter writer) {
			base.Write(writer);
			writer.WriteInt((int)Type);
			writer.WriteBool(WithEmbankment);
			writer.WriteInt((int)ElectrificationMode);
			writer.WriteBool(DisallowSignals);
			WriteSignal(writer, GetSignal(0));
			WriteSignal(writer, GetSignal(1));
		}

		protected override TrackConnection CreateConnection() {
			return new RailConnection();
		}

		protected override TrackPath CreatePath() {
			return new RailPath();
		}

		protected override void GetJoints(List<TrackJoint> result) {
			SharedData.GetJoints(this, result);
		}

		protected override void OnConnected() {
			base.OnConnected();
			// A new connection can join blocks, so blocks are marked as well as path nodes;
			// disconnection marks only path nodes.
			MarkBlocksDirty();
			LazyManager<RailPathNodeManager>.Current.MarkDirty(this);
		}

		protected override void OnDisconnected() {
			base.OnDisconnected();
			LazyManager<RailPathNodeManager>.Current.MarkDirty(this);
		}

		protected override void Release() {
			LazyManager<RailManager>.Current.Release(this);
		}

		private Xz[] GetPositions(BuildingRotation rotation, RailType railType, bool withEmbankment) {
			return SharedData.GetPositions(rotation, railType, withEmbankment);
		}

		private RailSignal GetSignal(int connectionIndex) {
			// With no connections there is no signal to save.
			if (ConnectionCount <= 0) {
				return null;
			}
			return GetConnection(connectionIndex).Signal;
		}

		private bool IsElectrified(TrackConnection connection) {
			// Every outer track is cast to Rail, so a neighbour that is not a Rail throws
			// InvalidCastException.
			foreach (TrackConnection outerConnection in connection.OuterConnections) {
				if (((Rail)outerConnection.Track).Electrified) {
					return true;
				}
			}
			return false;
		}

		private void Link() {
			// Finds every other rail in any of this rail's voxels and links mutually with those
			// not connected to it. Each newly linked rail has its blocks marked dirty and its
			// signals removed.
			_linkedRails.Clear();
			using (PooledUniqueList<Rail> linkedRails = PooledUniqueList<Rail>.Take()) {
				using (PooledList<Xyz> xyzs = TakeXyzPositions()) {
					foreach (Xyz xyz in xyzs) {
						using (PooledList<Building> buildings = PooledList<Building>.Take()) {
							Manager<WorldManager>.Current.GetBuildingList(xyz, buildings);
							for (int i = 0; i < buildings.Count; i++) {
								Rail other = buildings[i] as Rail;
								if (other != null && other != this) {
									linkedRails.Add(other);
								}
							}
						}
					}
				}
				for (int i2 = 0; i2 < linkedRails.Count; i2++) {
					Rail rail = linkedRails[i2];
					// Connected rails are joined through connections and are not linked.
					if (!IsConnected(rail)) {
						_linkedRails.Add(rail);
						rail._linkedRails.Add(this);
						rail.MarkBlocksDirty();
						rail.RemoveSignals();
					}
				}
			}
		}

		private RailSignal ReadSignal(StateBinaryReader reader) {
			// Signal data is read only when an asset comes back, matching WriteSignal.
			RailSignal asset = reader.TryReadAsset<RailSignal>();
			if (asset != null) {
				RailSignal instance = Instantiate(asset);
				instance.Read(reader);
				return instance;
			}
			return null;
		}

		private void RemoveSignals() {
			for (int i = 0; i < ConnectionCount; i++) {
				GetConnection(i).Signal = null;
			}
		}

		private void RestoreSignal(int connectionIndex, RailSignal signal) {
			if (signal != null) {
				signal.Restore(GetConnection(connectionIndex));
			}
		}

		private void Unlink() {
			for (int i = 0; i < _linkedRails.Count; i++) {
				// Links are kept in both directions; a missing back link is only logged.
				if (!_linkedRails[i]._linkedRails.QuickRemove(this)) {
					Debug.LogWarning("Can't unlink rails.");
				}
			}
			_linkedRails.Clear();
		}

		private void WriteSignal(StateBinaryWriter writer, RailSignal signal) {
			// Writes the signal's asset id followed by its own data, or only the placeholder id
			// when there is no signal.
			writer.WriteAsset((signal != null) ? signal.SharedData.AssetId : 0);
			if (signal != null) {
				signal.Write(writer);
			}
		}
	}
}

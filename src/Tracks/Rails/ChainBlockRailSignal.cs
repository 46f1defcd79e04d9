/*
 * Chain signal whose state looks ahead through the signals that guard the exits of its block.
 * _nextSignals stays empty until Invalidate fills it. GetStateInternal and IsOpenInternal then
 * recurse into those exits, sharing one visited set so that loops of chain signals end. A closed
 * block of its own gives red. Otherwise the state combines the exit states, and a train may pass
 * when its chosen exit, or every exit, is open. Mesh and material are picked per state, with a
 * distinct yellow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Tracks.Rails {
	public class ChainBlockRailSignal : RailSignal {
		public override DisplayString TypeDisplayName {
			get {
				return S.PreSignal;
			}
		}

		public override DisplayString TypeInfo {
			get {
				return S.PreSignalInfo;
			}
		}

		public override int TypeOrder {
			get {
				return 1;
			}
		}

		public override RailSignalState GetStateInternal(HashSet<RailSignal> visitedSignals) {
			if (!IsBuilt) {
				return RailSignalState.Green;
			}
			// A signal already on the current path answers from its own block alone, which ends
			// the recursion when chain signals form a cycle.
			if (visitedSignals.Contains(this)) {
				if (!Connection.InnerConnection.BlockIsOpen()) {
					return RailSignalState.Red;
				}
				return RailSignalState.Green;
			}
			visitedSignals.Add(this);
			if (!Connection.InnerConnection.BlockIsOpen()) {
				return RailSignalState.Red;
			}
			// Exit states are combined: if all agree the result is that state, and any
			// disagreement gives yellow. For example Green then Red gives Yellow, Red then Red
			// stays Red, and no exits gives Green.
			RailSignalState state = RailSignalState.Green;
			for (int i = 0; i < _nextSignals.Count; i++) {
				RailSignalState railSignalState = _nextSignals[i].GetStateInternal(visitedSignals);
				if (i > 0 && railSignalState != state) {
					state = RailSignalState.Yellow;
					break;
				}
				state = railSignalState;
			}
			return state;
		}

		public override void Invalidate() {
			// Walks outward from this signal's inner connection. An exit onto a track with signals
			// contributes that connection's signal, if one is set, and the walk stops there. An
			// exit onto a track without signals continues through its inner connection, and adding
			// to blocks while iterating extends the loop.
			_nextSignals.Clear();
			UniqueList<RailConnection> blocks = new UniqueList<RailConnection>();
			blocks.Add(Connection.InnerConnection);
			for (int i = 0; i < blocks.Count; i++) {
				RailConnection railConnection = blocks[i];
				for (int j = 0; j < railConnection.OuterConnectionCount; j++) {
					RailConnection outerConnection = railConnection.GetOuterConnection(j);
					if (outerConnection.Track.SignalCount > 0) {
						RailSignal signal = outerConnection.Signal;
						if (signal != null) {
							_nextSignals.Add(signal);
						}
					} else {
						blocks.Add(outerConnection.InnerConnection);
					}
				}
			}
		}

		public override bool IsOpenInternal(HashSet<RailSignal> visitedSignals, Train train) {
			if (!IsBuilt) {
				return true;
			}
			if (visitedSignals.Contains(this)) {
				return Connection.InnerConnection.BlockIsOpen();
			}
			visitedSignals.Add(this);
			if (!Connection.InnerConnection.BlockIsOpen()) {
				return false;
			}
			RailSignal nextSignal = train.GetNextSignal(this);
			// When the train will pass a known exit signal, only that path decides; otherwise
			// every exit must be open.
			if (nextSignal != null && _nextSignals.Contains(nextSignal)) {
				return nextSignal.IsOpenInternal(visitedSignals, train);
			}
			for (int i = 0; i < _nextSignals.Count; i++) {
				if (!_nextSignals[i].IsOpenInternal(visitedSignals, train)) {
					return false;
				}
			}
			return true;
		}

		public override void OnDrawGizmos() {
			base.OnDrawGizmos();
			if (DebugSettings.RailSignalExits) {
				Gizmos.color = Color.blue;
				for (int i = 0; i < _nextSignals.Count; i++) {
					GizmosUtils.DrawArrow(transform.position, _nextSignals[i].transform.position);
				}
			}
		}

		protected override Material GetDirectionMaterial(RailSignalState state) {
			switch (state) {
				case RailSignalState.Green:
					return R.Materials.Signals.ChainBlockGreen;
				case RailSignalState.Yellow:
					return R.Materials.Signals.ChainBlockYellow;
				case RailSignalState.Red:
					return R.Materials.Signals.ChainBlockRed;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		protected override Mesh GetMesh(RailSignalState state) {
			// The mesh index follows the enum value of the state, so Meshes needs one entry per
			// state.
			return SharedData.Meshes[(int)state];
		}

		private readonly UniqueList<RailSignal> _nextSignals = new UniqueList<RailSignal>();
	}
}

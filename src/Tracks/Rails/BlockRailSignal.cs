/*
 * Plain block signal. It shows red only when it is built and the block reached through its
 * connection's inner connection is not open; otherwise it shows green, and it ignores the visited
 * set and the train. Yellow uses the red material. The mesh list has two entries: index 0 for
 * green and 1 for anything else.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Tracks.Rails {
	public class BlockRailSignal : RailSignal {
		public override DisplayString TypeDisplayName {
			get {
				return S.Signal;
			}
		}

		public override DisplayString TypeInfo {
			get {
				return S.SignalInfo;
			}
		}

		public override int TypeOrder {
			get {
				return 0;
			}
		}

		public override RailSignalState GetStateInternal(HashSet<RailSignal> visitedSignals) {
			if (IsBuilt && !Connection.InnerConnection.BlockIsOpen()) {
				return RailSignalState.Red;
			}
			return RailSignalState.Green;
		}

		public override bool IsOpenInternal(HashSet<RailSignal> visitedSignals, Train train) {
			// An unbuilt signal never holds a train.
			return !IsBuilt || Connection.InnerConnection.BlockIsOpen();
		}

		protected override Material GetDirectionMaterial(RailSignalState state) {
			switch (state) {
				case RailSignalState.Green:
					return R.Materials.Signals.BlockGreen;
				case RailSignalState.Yellow:
				case RailSignalState.Red:
					return R.Materials.Signals.BlockRed;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		protected override Mesh GetMesh(RailSignalState state) {
			return (state == RailSignalState.Green ? SharedData.Meshes[0] : SharedData.Meshes[1]);
		}
	}
}

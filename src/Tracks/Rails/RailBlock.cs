/*
 * Block of rail connections with a non-negative Value. The block counts as open only when Value is
 * zero, and assigning a negative value throws InvalidOperationException.
 */
using System;
using UnityEngine;

namespace QuateRel.Tracks.Rails {
	public class RailBlock : MonoBehaviour {
		internal MeshFilter MeshFilter;
		internal MeshRenderer MeshRenderer;
		private int _value;

		public Color Color {
			get;
			internal set;
		}

		public int Id {
			get;
			internal set;
		}

		public bool IsOpen {
			get {
				return Value == 0;
			}
		}

		public int Value {
			get {
				return _value;
			}
			set {
				if (value < 0) {
					throw new InvalidOperationException();
				}
				_value = value;
			}
		}

		internal readonly UniqueList<RailConnection> Connections = new UniqueList<RailConnection>();
	}
}

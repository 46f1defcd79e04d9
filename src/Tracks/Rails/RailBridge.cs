/*
 * A rail bridge piece that stores its bridge type, rail type, height and price multiplier as
 * serialized fields. SetType passes the choice to RailBridgeSharedData, which sets the mesh, size
 * and all of these fields together. Saving writes type, rail type and height in that order.
 * Loading reads them back in the same order and replays SetType, so the mesh, size and price
 * multiplier are rebuilt rather than stored.
 */
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Rails
{
	public class RailBridge : TrackBridge
	{
		[SerializeField]
		private int _height;
		[SerializeField]
		private double _priceMultiplier;
		[SerializeField]
		private RailType _railType;
		[SerializeField]
		private TrackBridgeType _type;

		public int Height
		{
			get
			{
				return this._height;
			}
			set
			{
				this._height = value;
			}
		}

		public override double PriceMultiplier
		{
			get
			{
				return this._priceMultiplier;
			}
			set
			{
				this._priceMultiplier = value;
			}
		}

		public RailType RailType
		{
			get
			{
				return this._railType;
			}
			set
			{
				this._railType = value;
			}
		}

		/// <summary>
		/// Casts the base shared data, so it must have been assigned a RailBridgeSharedData.
		/// </summary>
		public new RailBridgeSharedData SharedData
		{
			get
			{
				return (RailBridgeSharedData)this._sharedData;
			}
			set
			{
				this._sharedData = value;
			}
		}

		public TrackBridgeType Type
		{
			get
			{
				return this._type;
			}
			set
			{
				this._type = value;
			}
		}

		public void SetType(TrackBridgeType type, RailType railType = RailType.Straight, int height = 0)
		{
			// Guarded by ThrowIfBuilt, so the type is chosen before the bridge is built; Read
			// relies on this as well.
			base.ThrowIfBuilt("SetType");
			this.SharedData.SetType(this, type, railType, height);
		}

		protected internal override void Read(StateBinaryReader reader)
		{
			base.Read(reader);
			// The field order must match Write: type, rail type, height.
			TrackBridgeType type = (TrackBridgeType)reader.ReadInt();
			RailType railType = (RailType)reader.ReadInt();
			int height = reader.ReadInt();
			this.SetType(type, railType, height);
		}

		protected internal override void Write(StateBinaryWriter writer)
		{
			base.Write(writer);
			writer.WriteInt((int)this.Type);
			writer.WriteInt((int)this.RailType);
			writer.WriteInt(this.Height);
		}
	}
}

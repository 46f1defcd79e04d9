using UnityEngine;
using QuateRel.Serialization;
using QuateRel.Tracks.Conveyors;

namespace QuateRel.Buildings
{
	public class ConveyorBuffer : ConveyorOperator
	{
		/// <summary>
		/// Delay of 0.2 seconds.
		/// </summary>
		private readonly WaitForSeconds _delay = new WaitForSeconds(0.2f);
		private Item _item;
		
		public Storage Storage { get; set; }

		/// <summary>
		/// Assigning the current item again does nothing.
		/// </summary>
		public Item Item
		{
			get => _item;
			set
			{
				if (_item == value)
				{
					return;
				}

				_item = value;
			}
		}

		protected internal override void OnBuiltOrRestored()
		{
			base.OnBuiltOrRestored();
		}

		protected internal override void Read(StateBinaryReader reader)
		{
			base.Read(reader);
		}

		protected internal override void Write(StateBinaryWriter writer)
		{
			base.Write(writer);
		}
	}
}

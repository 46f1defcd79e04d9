using System.Collections;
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
			StartCoroutine(Transfer());
		}

		protected internal override void Read(StateBinaryReader reader)
		{
			base.Read(reader);
		}

		protected internal override void Write(StateBinaryWriter writer)
		{
			base.Write(writer);
		}

		/// <summary>
		/// Every delay an item at the end of the input belt goes into the storage while it has
		/// room, and one stored item goes out onto the output belt while there is space. The first
		/// item picks the storage (this asset's storage of that item); once empty it takes any item
		/// again.
		/// </summary>
		private IEnumerator Transfer()
		{
			while (true)
			{
				yield return _delay;
				if (SpawnConnections == null)
				{
					continue;
				}
				var input = SpawnConnections[0];
				var output = SpawnConnections[1];
				var item = input.GetItem();
				if (item != null && Item == null && LazyManager<StorageManager>.Current.TryGetStorage(AssetId, item, out var storage))
				{
					Item = item;
					Storage = storage.Instantiate();
				}
				var itemStorage = Storage as ItemStorage;
				if (itemStorage == null)
				{
					continue;
				}
				if (item == Item && itemStorage.Count < itemStorage.Capacity && input.InputItem(item))
				{
					itemStorage.SetCount(itemStorage.Count + 1);
				}
				if (itemStorage.Count > 0 && output.OutputItem(Item))
				{
					itemStorage.SetCount(itemStorage.Count - 1);
					if (itemStorage.Count == 0)
					{
						Item = null;
						Storage = null;
					}
				}
			}
		}
	}
}

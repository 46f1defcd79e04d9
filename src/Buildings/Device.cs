/*
 * Runs a production building: it pulls recipe input items off conveyor connections into per-item
 * buffers, works for the recipe's duration, then pushes the produced items back out. Update drives
 * a state machine in InvalidateState. Each State change runs OnStateChanged for buffer and counter
 * bookkeeping, while a separate per-frame comparison in Update switches smoke and animation. Spawn
 * connections are split into an input list and an output list, and _connectionIndexToLocal maps
 * each connection to its position within its own list, which is the position a buffer's
 * ConnectionIndex refers to. Read and Write must keep the same field order, with version checks
 * for older saves.
 */
using System;
using System.Collections.Generic;
using QuateRel.Game.UI;
using QuateRel.Recipes;
using QuateRel.Serialization;
using QuateRel.Tracks;
using QuateRel.Tracks.Conveyors;
using QuateRel.UI;
using UnityEngine;
using UnityEngine.Assertions;

namespace QuateRel.Buildings
{
	[SchemaVersion(2)]
	public class Device : ConveyorOperator, IPrimaryIndicatorProvider
	{
		/// <summary>
		/// Raised from OnRecipeChanged after the buffers are rebuilt for the new recipe, but before
		/// elapsed time and State are reset.
		/// </summary>
		public event PropertyChangedEventHandler<Device, Recipe> RecipeChanged;
		public Action ConnectionsChanged;
		/// <summary>
		/// Invoked whenever buffer counts move: after a successful consume or output poll and after
		/// ProduceItems fills the output buffers.
		/// </summary>
		public Action ItemCountChanged;

		/// <summary>
		/// True while one arrow indicator per spawn connection exists; TryCreateArrowIndicators and
		/// TryRemoveArrowIndicators keep the list either full or empty.
		/// </summary>
		public bool ArrowIndicatorsIsActive => _connectionIndicators.Count > 0;

		public TimeSpanCounterInt ItemsProducedCounter { get; } = new TimeSpanCounterInt(30);

		public TimeSpanCounterDouble RunningCostsCounter { get; } = new TimeSpanCounterDouble(30);

		public int InputsCount => _inputConnectionIndexes.Count;

		public bool IsConfigured => Recipe != null;

		public bool IsEnabled { get; set; } = true;

		public Person Operator { get; private set; }

		public int OutputsCount => _outputConnectionIndexes.Count;

		WorldIndicator IPrimaryIndicatorProvider.PrimaryIndicator => _indicator;

		/// <summary>
		/// InverseLerp clamps the result to 0..1; for a 4 s recipe with 1 s elapsed this gives
		/// 0.25.
		/// </summary>
		public float Progress => Mathf.InverseLerp(0f, _recipe.Duration, _elapsedTime);

		public Recipe Recipe
		{
			get => _recipe;
			// Assigning the recipe already set does nothing, so buffers and progress survive a
			// redundant assignment.
			set
			{
				if (_recipe != value)
				{
					var oldValue = _recipe;
					_recipe = value;
					OnRecipeChanged(oldValue, value);
				}
			}
		}

		public DeviceSharedData SharedData
		{
			get => (DeviceSharedData) _sharedData;
			set => _sharedData = value;
		}

		public DeviceState State
		{
			get => _state;
			// Only a real change reaches OnStateChanged, so its enter and leave actions run once
			// per transition.
			private set
			{
				if (_state != value)
				{
					var oldState = _state;
					_state = value;
					OnStateChanged(oldState, _state);
				}
			}
		}

		/// <summary>
		/// Start connections feed outputs and the others feed inputs, so IsStart picks the buffer
		/// list. The connection's local index then selects the buffers bound to it.
		/// </summary>
		public void FillListWithConnectionItems(TrackConnection connection, List<Item> itemsList)
		{
			if (connection.IsStart)
			{
				FillConnectionItems(_connectionIndexToLocal[connection], _outputBuffers, itemsList);
			}
			else
			{
				FillConnectionItems(_connectionIndexToLocal[connection], _inputBuffers, itemsList);
			}
		}

		public int GetConnectionIndex(TrackConnection connection)
		{
			return _connectionIndexToLocal[connection];
		}

		public float GetInputBuffersFill01()
		{
			return GetBuffersFill01(_inputBuffers);
		}

		/// <summary>
		/// Returns the live list of spawn connection indexes for the same direction as the given
		/// connection, not a copy.
		/// </summary>
		public IReadOnlyList<int> GetNeighborConnectionIndexes(TrackConnection connection)
		{
			return connection.IsStart ? _outputConnectionIndexes : _inputConnectionIndexes;
		}

		public float GetOutputBuffersFill01()
		{
			return GetBuffersFill01(_outputBuffers);
		}

		public int GetProducedItemCount(int outputItemIndex)
		{
			return _outputBuffers[outputItemIndex].Count;
		}

		public int GetReceivedItemCount(int inputItemIndex)
		{
			return _inputBuffers[inputItemIndex].Count;
		}

		public void PlaySound(int audioSourceIndex)
		{
			var audioSource = _audioSources[audioSourceIndex];
			// The sound plays only when the camera's listener is within the source's max distance
			// and the sound manager lets this clip through.
			if (Vector3.Distance(transform.position, CameraController.Current.AudioListenerPosition) < audioSource.maxDistance && LazyManager<DeviceSoundManager>.Current.TryPlay(audioSource.clip))
			{
				audioSource.Play();
			}
		}

		public void ShowArrowConnections(bool show)
		{
			if (show)
			{
				TryCreateArrowIndicators();
			}
			else
			{
				TryRemoveArrowIndicators();
			}
		}

		/// <summary>
		/// Both connections are assumed to share a direction; connection1 decides which list is
		/// swapped. Listeners are told afterwards so arrows and UI can refresh.
		/// </summary>
		public void SwapConnections(TrackConnection connection1, TrackConnection connection2)
		{
			if (connection1.IsStart)
			{
				SwapConnections(connection1, connection2, _outputConnectionIndexes);
			}
			else
			{
				SwapConnections(connection1, connection2, _inputConnectionIndexes);
			}
			ConnectionsChanged?.Invoke();
		}

		protected internal override double GetRunningCostsToApply(float seconds)
		{
			var costToApply = base.GetRunningCostsToApply(seconds);
			// The counter receives the cost scaled by a fixed factor, while the caller still gets
			// the unscaled cost to apply.
			RunningCostsCounter.Add(costToApply * 9.259259240934625E-05);
			return costToApply;
		}

		protected internal override void OnBuiltOrRestored()
		{
			base.OnBuiltOrRestored();
			// The indicator is created here, and OnRecipeChanged relies on it already existing.
			_indicator = DeviceIndicator.For(this);
		}

		protected internal override void OnRestored()
		{
			base.OnRestored();
			// From schema 2 on, the index lists were restored by Read, so only the
			// connection-to-local map is rebuilt. Older saves stored no buffers, so empty ones are
			// created from the recipe instead.
			if (SchemaVersion<Device>.AtLeast(2))
			{
				BuildConnectionIndexes();
			}
			else
			{
				InvalidateBuffers();
			}
			// Animation speed depends on the restored recipe, so it is recomputed after the load.
			SetupAnimationSpeed();
		}

		protected internal override void Read(StateBinaryReader reader)
		{
			base.Read(reader);
			// The recipe is written to the field directly, skipping the setter, so loading does
			// not reset buffers or state or fire RecipeChanged.
			_recipe = reader.ReadAsset<Recipe>();
			_processedCyclesCount = reader.ReadInt();
			IsEnabled = reader.ReadBool();
			Operator = reader.ReadPerson();
			if (SchemaVersion<Device>.AtLeast(1))
			{
				ItemsProducedCounter.Read(reader);
				RunningCostsCounter.Read(reader);
			}
			else
			{
				// Saves before schema 1 held month counters in this slot; they are read into
				// throwaway objects only to advance the reader.
				new PeriodCounterInt(Period.Month).Read(reader);
				new PeriodCounterDouble(Period.Month).Read(reader);
			}
			if (SchemaVersion<Device>.AtLeast(2))
			{
				_state = (DeviceState) reader.ReadInt();
				_elapsedTime = reader.ReadFloat();
				// ReadConnectionIndexes appends to the lists, so they must be empty when Read
				// runs.
				ReadConnectionIndexes(reader, _inputConnectionIndexes);
				ReadConnectionIndexes(reader, _outputConnectionIndexes);
				// Buffers were written only when a recipe existed, so they are read under the same
				// condition.
				if (Recipe != null)
				{
					ReadBuffers(reader, _inputBuffers, Recipe.InputItems);
					ReadBuffers(reader, _outputBuffers, Recipe.OutputItems);
				}
			}
		}

		protected internal override void Write(StateBinaryWriter writer)
		{
			base.Write(writer);
			writer.WriteAsset(Recipe?.AssetId ?? 0);
			writer.WriteInt(_processedCyclesCount);
			writer.WriteBool(IsEnabled);
			writer.WritePerson(Operator);
			ItemsProducedCounter.Write(writer);
			RunningCostsCounter.Write(writer);
			// Every field must be written in the same order Read consumes it for the current
			// schema.
			writer.WriteInt((int) _state);
			writer.WriteFloat(_elapsedTime);
			WriteConnectionIndexes(writer, _inputConnectionIndexes);
			WriteConnectionIndexes(writer, _outputConnectionIndexes);
			if (Recipe != null)
			{
				WriteBuffers(writer, _inputBuffers);
				WriteBuffers(writer, _outputBuffers);
			}
		}

		protected override void Awake()
		{
			base.Awake();
			// The random offset is passed to TimeHelper.OncePerTime so that devices do not all
			// poll their conveyors on the same frame.
			_randomTimeOffset = UnityEngine.Random.value;
			if (TryGetComponent(out _animation))
			{
				_audioSources = GetComponents<AudioSource>();
				// Playing, sampling and stopping poses the model at the start of the Default clip
				// without leaving it running.
				_animation.Play("Default");
				_animation.Sample();
				_animation.Stop();
			}
		}

		protected override void OnBuilt()
		{
			base.OnBuilt();
			Operator = LazyManager<NamesProvider>.Current.GetPerson();
			// Arrows shown before the building was placed are taken down once it is built.
			TryRemoveArrowIndicators();
		}

		protected override void OnRemoved()
		{
			base.OnRemoved();
			if (_indicator != null)
			{
				_indicator.Remove();
			}
			TryRemoveArrowIndicators();
		}

		protected override void OnSpawnConnectionsChanged()
		{
			base.OnSpawnConnectionsChanged();
			// Any change to the spawn connections rebuilds the input and output lists from
			// scratch, dropping earlier swaps.
			InvalidateConnectionIndexes();
		}

		protected override void Start()
		{
			base.Start();
			_smokes = GetComponentsInChildren<Smoke>();
			if (SpawnConnections != null)
			{
				// Rebuilds the indexes when nothing was restored or when the restored lists no
				// longer match SpawnConnections.
				if (_connectionIndexToLocal.Count == 0 || IsConnectionIndexesBroken())
				{
					InvalidateConnectionIndexes();
				}
				// An unbuilt device shows its connection arrows straight away.
				if (!IsBuilt)
				{
					ShowArrowConnections(true);
				}
			}
		}

		protected void Update()
		{
			if (!IsBuilt)
			{
				return;
			}
			// State logic runs first; visuals then react once per frame to the resulting State.
			InvalidateState(Time.deltaTime);
			// _updateState starts as null, so the first built frame always calls
			// OnUpdateStateChanged with no old state.
			if (_updateState != State)
			{
				OnUpdateStateChanged(_updateState, State);
				_updateState = State;
			}
		}

		/// <summary>
		/// Input and output connections are numbered separately from zero, so two connections can
		/// share a local value; IsStart tells which list it belongs to.
		/// </summary>
		private readonly IDictionary<TrackConnection, int> _connectionIndexToLocal = new Dictionary<TrackConnection, int>();
		private readonly List<DeviceConnectionIndicator> _connectionIndicators = new List<DeviceConnectionIndicator>();
		private readonly List<Buffer> _inputBuffers = new List<Buffer>();
		private readonly List<int> _inputConnectionIndexes = new List<int>();
		private readonly List<Buffer> _outputBuffers = new List<Buffer>();
		private readonly List<int> _outputConnectionIndexes = new List<int>();
		private Animation _animation;
		private AudioSource[] _audioSources;
		private float _elapsedTime;
		private DeviceIndicator _indicator;
		private int _processedCyclesCount;
		private float _randomTimeOffset;
		private Recipe _recipe;
		private Smoke[] _smokes;
		private DeviceState _state;
		private DeviceState? _updateState;

		private void BuildConnectionIndexes()
		{
			// Unlike InvalidateConnectionIndexes, this keeps the restored list order, including
			// any earlier swaps.
			_connectionIndexToLocal.Clear();
			for (int j = 0; j < _inputConnectionIndexes.Count; j++)
			{
				var spawnConnectionIndex = _inputConnectionIndexes[j];
				_connectionIndexToLocal[SpawnConnections[spawnConnectionIndex]] = j;
			}
			for (int j = 0; j < _outputConnectionIndexes.Count; j++)
			{
				var spawnConnectionIndex = _outputConnectionIndexes[j];
				_connectionIndexToLocal[SpawnConnections[spawnConnectionIndex]] = j;
			}
		}

		private void ClearInputBuffers()
		{
			for (var i = 0; i < _inputBuffers.Count; i++)
			{
				_inputBuffers[i].Clear();
			}
		}

		private void FillConnectionItems(int localConnectionIndex, List<Buffer> buffers, List<Item> itemsList)
		{
			itemsList.Clear();
			for (int i = 0; i < buffers.Count; i++)
			{
				var buffer = buffers[i];
				if (localConnectionIndex == buffer.ConnectionIndex)
				{
					itemsList.Add(buffer.Item);
				}
			}
		}

		/// <summary>
		/// Combines every buffer into one ratio; buffers at 2/4 and 1/2 give 3/6 = 0.5. With no
		/// capacity at all the result is 0.
		/// </summary>
		private float GetBuffersFill01(List<Buffer> buffers)
		{
			int count = 0;
			int capacity = 0;
			for (var i = 0; i < buffers.Count; i++)
			{
				var buffer = buffers[i];
				count += buffer.Count;
				capacity += buffer.Capacity;
			}
			return capacity > 0 ? Mathf.Clamp01((float) count / capacity) : 0f;
		}

		/// <summary>
		/// One buffer is created per recipe item in recipe order, so buffer i lines up with
		/// Recipe.InputItems[i] or OutputItems[i]. A null recipe leaves both lists empty.
		/// </summary>
		private void InvalidateBuffers()
		{
			_inputBuffers.Clear();
			_outputBuffers.Clear();
			if (Recipe == null)
			{
				return;
			}
			for (int i = 0; i < Recipe.InputItems.Length; i++)
			{
				_inputBuffers.Add(new Buffer(Recipe.InputItems[i]));
			}
			for (int i = 0; i < Recipe.OutputItems.Length; i++)
			{
				_outputBuffers.Add(new Buffer(Recipe.OutputItems[i]));
			}
		}

		private void InvalidateConnectionIndexes()
		{
			_connectionIndexToLocal.Clear();
			_inputConnectionIndexes.Clear();
			_outputConnectionIndexes.Clear();
			// For connections [in, out, in] this yields inputs [0, 2] and outputs [1]. The map
			// becomes in0→0, out→0 and in2→1.
			for (int i = 0; i < SpawnConnections.Length; i++)
			{
				var connection = SpawnConnections[i];
				if (connection.IsStart)
				{
					_outputConnectionIndexes.Add(i);
					_connectionIndexToLocal[connection] = _outputConnectionIndexes.Count - 1;
				}
				else
				{
					_inputConnectionIndexes.Add(i);
					_connectionIndexToLocal[connection] = _inputConnectionIndexes.Count - 1;
				}
			}
		}

		private void InvalidateState(float deltaTime)
		{
			// A missing recipe or a disabled device freezes the state machine where it is, elapsed
			// time included.
			if (Recipe == null || !IsEnabled)
			{
				return;
			}
			switch (State)
			{
				case DeviceState.NoRecipe:
					if (Recipe != null)
					{
						State = DeviceState.WaitingForConsumeItem;
					}
					break;
				case DeviceState.WaitingForConsumeItem:
					// Inputs are polled every 0.3 s rather than every frame. With no input
					// buffers, IsInputBuffersFull is true and work starts on the first poll.
					if (TimeHelper.OncePerTime(0.3f, _randomTimeOffset))
					{
						if (TryConsumeItems())
						{
							ItemCountChanged?.Invoke();
						}
						if (IsInputBuffersFull())
						{
							State = DeviceState.Working;
						}
					}
					break;
				case DeviceState.Working:
					_elapsedTime += deltaTime;
					// Either check ends the cycle, and entering WaitingForOutputItem runs
					// ProduceItems through OnStateChanged.
					if (Progress == 1f || _elapsedTime >= Recipe.Duration)
					{
						State = DeviceState.WaitingForOutputItem;
					}
					break;
				case DeviceState.WaitingForOutputItem:
					if (TimeHelper.OncePerTime(0.3f, _randomTimeOffset))
					{
						if (TryOutputItems())
						{
							ItemCountChanged?.Invoke();
						}
						// The next cycle begins only after every produced item has left the
						// device.
						if (IsOutputBuffersEmpty())
						{
							State = DeviceState.WaitingForConsumeItem;
						}
					}
					break;
			}
		}

		/// <summary>
		/// Reports a mismatch when the total count differs or a connection's index is missing from
		/// the list for its direction.
		/// </summary>
		private bool IsConnectionIndexesBroken()
		{
			int totalInputCount = 0;
			int totalOutputCount = 0;
			if (SpawnConnections.Length != _inputConnectionIndexes.Count + _outputConnectionIndexes.Count)
			{
				return true;
			}
			for (int j = 0; j < SpawnConnections.Length; j++)
			{
				var connection = SpawnConnections[j];
				if (connection.IsStart)
				{
					if (!_outputConnectionIndexes.Contains(j))
					{
						return true;
					}
					totalOutputCount++;
				}
				else
				{
					if (!_inputConnectionIndexes.Contains(j))
					{
						return true;
					}
					totalInputCount++;
				}
			}
			return _outputConnectionIndexes.Count != totalOutputCount || _inputConnectionIndexes.Count != totalInputCount;
		}

		/// <summary>
		/// AND-folds all buffers, so an empty list counts as full.
		/// </summary>
		private bool IsInputBuffersFull()
		{
			bool isFull = true;
			for (int i = 0; i < _inputBuffers.Count; i++)
			{
				isFull &= _inputBuffers[i].IsFull;
			}
			return isFull;
		}

		private bool IsOutputBuffersEmpty()
		{
			bool isEmpty = true;
			for (int i = 0; i < _outputBuffers.Count; i++)
			{
				isEmpty &= _outputBuffers[i].IsEmpty;
			}
			return isEmpty;
		}

		private void OnRecipeChanged(Recipe oldValue, Recipe newValue)
		{
			// Buffers are rebuilt first so RecipeChanged handlers see buffers matching the new
			// recipe.
			InvalidateBuffers();
			RecipeChanged?.Invoke(this, oldValue, newValue);
			_elapsedTime = 0f;
			// If the state is already WaitingForConsumeItem, the setter sees no change and no
			// leave or enter actions run.
			State = newValue == null ? DeviceState.NoRecipe : DeviceState.WaitingForConsumeItem;
			_indicator.MarkContentDirty();
			SetupAnimationSpeed();
		}

		private void OnStateChanged(DeviceState oldState, DeviceState newState)
		{
			// Leaving a state finishes its phase: elapsed time resets when work starts, inputs are
			// used up when work ends, and a cycle is counted once the outputs are gone.
			switch (oldState)
			{
				case DeviceState.WaitingForConsumeItem:
					_elapsedTime = 0f;
					break;
				case DeviceState.Working:
					ClearInputBuffers();
					break;
				case DeviceState.WaitingForOutputItem:
					_processedCyclesCount++;
					break;
			}
			switch (newState)
			{
				case DeviceState.Working:
					break;
				case DeviceState.WaitingForOutputItem:
					// Outputs are produced as the device enters WaitingForOutputItem, after the
					// inputs were cleared on leaving Working.
					ProduceItems(Recipe);
					break;
			}
		}

		/// <summary>
		/// Only Working has visuals: leaving it stops smoke and animation, and entering it starts
		/// them.
		/// </summary>
		private void OnUpdateStateChanged(DeviceState? oldState, DeviceState? newState)
		{
			if (oldState.HasValue)
			{
				switch (oldState.Value)
				{
					case DeviceState.Working:
						foreach (var smoke in _smokes)
						{
							smoke.ParticleSystem.Stop();
						}
						if (_animation != null && _animation.isPlaying)
						{
							_animation.Stop();
						}
						break;
				}
			}
			if (newState.HasValue)
			{
				switch (newState.Value)
				{
					case DeviceState.Working:
						if (_animation != null)
						{
							_animation.Play("Default");
						}
						foreach (var smoke in _smokes)
						{
							smoke.ParticleSystem.Play();
						}
						break;
				}
			}
		}

		private void ProduceItems(Recipe recipe)
		{
			if (recipe == null)
			{
				return;
			}
			for (int i = 0; i < _outputBuffers.Count; i++)
			{
				// Each output's count comes from the recipe item's probabilistic count, rounded. A
				// result of zero or less leaves that buffer unchanged, and a positive one replaces
				// its count rather than adding to it.
				int count = Mathf.RoundToInt(recipe.OutputItems[i].GetCountWithProbability());
				if (count > 0)
				{
					_outputBuffers[i].SetItemsCount(count);
				}
			}
			ItemCountChanged?.Invoke();
		}

		private void ReadBuffers(StateBinaryReader reader, List<Buffer> buffers, RecipeItem[] recipeItems)
		{
			// The saved buffer count may differ from the current recipe. Every saved entry is
			// still read to keep the stream aligned, but entries beyond the recipe's items are
			// dropped.
			int bufferCount = reader.ReadInt();
			buffers.Clear();
			for (int i = 0; i < bufferCount; i++)
			{
				var item = reader.ReadAsset<Item>();
				var count = reader.ReadInt();
				if (i < recipeItems.Length)
				{
					var buffer = new Buffer(recipeItems[i]);
					// A saved count is kept only when the saved item matches the recipe item at
					// the same position; otherwise the buffer starts empty.
					if (item.AssetId == buffer.Item.AssetId)
					{
						buffer.SetItemsCount(count);
					}
					buffers.Add(buffer);
				}
			}
			// When fewer buffers were saved than the recipe has items (say 1 of 3), the remaining
			// ones are added empty.
			for (int i = bufferCount; i < recipeItems.Length; i++)
			{
				var recipeItem = recipeItems[i];
				var buffer = new Buffer(recipeItem);
				buffers.Add(buffer);
			}
		}

		private void ReadConnectionIndexes(StateBinaryReader reader, List<int> indexes)
		{
			int count = reader.ReadInt();
			for (int i = 0; i < count; i++)
			{
				indexes.Add(reader.ReadInt());
			}
		}

		private void SetupAnimationSpeed()
		{
			if (_animation == null || Recipe == null || Recipe.Duration == 0f)
			{
				return;
			}
			var state = _animation["Default"];
			// Scales the Default clip so it lasts one recipe cycle; a 2 s clip with an 8 s recipe
			// plays at 0.25. A zero duration is skipped above.
			state.speed = state.length / Recipe.Duration;
		}

		private void SwapConnections(TrackConnection connection1, TrackConnection connection2, List<int> localIndexes)
		{
			var localIndex1 = _connectionIndexToLocal[connection1];
			var localIndex2 = _connectionIndexToLocal[connection2];
			// Swaps the two spawn indexes without a temporary; [3, 5] becomes [8, 5], then [8, 3],
			// then [5, 3].
			localIndexes[localIndex1] += localIndexes[localIndex2];
			localIndexes[localIndex2] = localIndexes[localIndex1] - localIndexes[localIndex2];
			localIndexes[localIndex1] = localIndexes[localIndex1] - localIndexes[localIndex2];
			// The map is swapped too, so each connection again points at the list slot holding its
			// spawn index.
			_connectionIndexToLocal[connection1] = localIndex2;
			_connectionIndexToLocal[connection2] = localIndex1;
		}

		private bool TryConsumeItems()
		{
			bool consumed = false;
			for (var i = 0; i < _inputBuffers.Count; i++)
			{
				var buffer = _inputBuffers[i];
				var connectionIndex = buffer.ConnectionIndex;
				// The buffer's local connection index is mapped through the input list to a spawn
				// connection. Indexes beyond the list are skipped, and each poll takes at most one
				// item per buffer.
				if (connectionIndex < _inputConnectionIndexes.Count)
				{
					var actualConnectionIndex = _inputConnectionIndexes[connectionIndex];
					var connection = SpawnConnections[actualConnectionIndex];
					if (!buffer.IsFull)
					{
						if (ConveyorCargoHelper.InputItem(connection, buffer.Item))
						{
							buffer.IncreaseCount();
							consumed = true;
						}
					}
				}
			}
			return consumed;
		}

		private void TryCreateArrowIndicators()
		{
			// One indicator is made per spawn connection, and only when none exist, so repeated
			// calls don't duplicate them.
			if (_connectionIndicators.Count == 0)
			{
				for (int i = 0; i < SpawnConnections.Length; ++i)
				{
					_connectionIndicators.Add(DeviceConnectionIndicator.For(this, i));
				}
			}
		}

		private bool TryOutputItems()
		{
			bool output = false;
			for (var i = 0; i < _outputBuffers.Count; i++)
			{
				var buffer = _outputBuffers[i];
				var connectionIndex = buffer.ConnectionIndex;
				if (connectionIndex < _outputConnectionIndexes.Count)
				{
					var actualConnectionIndex = _outputConnectionIndexes[connectionIndex];
					var connection = SpawnConnections[actualConnectionIndex];
					if (!buffer.IsEmpty)
					{
						if (ConveyorCargoHelper.OutputItem(connection, buffer.Item, false))
						{
							buffer.DecreaseCount();
							// Each item that leaves is counted as produced at the moment the
							// conveyor accepts it.
							ItemsProducedCounter.Add(1);
							output = true;
						}
					}
				}
			}
			return output;
		}

		private void TryRemoveArrowIndicators()
		{
			if (_connectionIndicators.Count > 0)
			{
				for (int i = 0; i < _connectionIndicators.Count; ++i)
				{
					_connectionIndicators[i].Remove();
				}
				_connectionIndicators.Clear();
			}
		}

		private void WriteBuffers(StateBinaryWriter writer, List<Buffer> buffers)
		{
			// Stored as a buffer count, then an asset id and item count per buffer, which is the
			// layout ReadBuffers expects.
			writer.WriteInt(buffers.Count);
			foreach (var buffer in buffers)
			{
				writer.WriteAsset(buffer.Item.AssetId);
				writer.WriteInt(buffer.Count);
			}
		}

		private void WriteConnectionIndexes(StateBinaryWriter writer, List<int> indexes)
		{
			writer.WriteInt(indexes.Count);
			foreach (var index in indexes)
			{
				writer.WriteInt(index);
			}
		}

		/// <summary>
		/// Counts items of one recipe item for one local connection; Capacity is the recipe count
		/// rounded to an integer.
		/// </summary>
		private class Buffer
		{
			public int Capacity { get; private set; }

			public int ConnectionIndex { get; private set; }

			public int Count { get; private set; }

			public bool IsEmpty => Count == 0;

			public bool IsFull => Count >= Capacity;

			public Item Item { get; private set; }

			public Buffer(RecipeItem recipeItem)
			{
				Capacity = Mathf.RoundToInt(recipeItem.Count);
				Item = recipeItem.Item;
				ConnectionIndex = recipeItem.Index;
			}

			public void Clear()
			{
				Count = 0;
			}

			public void DecreaseCount()
			{
				Count--;
			}

			public void IncreaseCount()
			{
				Count++;
			}

			public void SetItemsCount(int count)
			{
				Count = count;
			}
		}
	}
}

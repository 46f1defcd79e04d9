/*
 * A base for formatting physical quantities. Each quantity has an abstract unit label and an
 * abstract conversion to an integer. It also has a cache keyed by that integer and the nicify
 * flag, which builds each string once through FormatValue. The public methods bump diagnostic
 * counters, convert the input, then index the cache. The returned string holds only the number;
 * callers read the Units properties separately.
 */
using System;

namespace QuateRel.Game.UI.Formatting
{
	public abstract class UnitsFormat
	{
		/// <summary>
		/// Each cache gains one entry per distinct converted value and flag. Example: with metric
		/// units, 10.2 m and 10.7 m both ceil to 11 and share one entry.
		/// </summary>
		private readonly LazyDictionary2<int, bool, string> _velocityDict = new LazyDictionary2<int, bool, string>();
		private readonly LazyDictionary2<int, bool, string> _weightDict = new LazyDictionary2<int, bool, string>();
		private readonly LazyDictionary2<int, bool, string> _distanceDict = new LazyDictionary2<int, bool, string>();
		private readonly LazyDictionary2<int, bool, string> _longDistanceDict = new LazyDictionary2<int, bool, string>();
		private readonly LazyDictionary2<int, bool, string> _areaDict = new LazyDictionary2<int, bool, string>();
		private readonly LazyDictionary2<int, bool, string> _longAreaDict = new LazyDictionary2<int, bool, string>();
		
		public abstract string VelocityUnits { get; }
		public abstract string WeightUnits { get; }
		public abstract string DistanceUnits { get; }
		public abstract string LongDistanceUnits { get; }
		public abstract string AreaUnits { get; }
		public abstract string LongAreaUnits { get; }
		
		protected abstract int ConvertVelocity(float mps);
		protected abstract int ConvertWeight(float kgs);
		protected abstract int ConvertDistance(float meters);
		protected abstract int ConvertLongDistance(float meters);
		protected abstract int ConvertArea(float squareMeters);
		protected abstract int ConvertLongArea(float squareMeters);

		/// <summary>
		/// The factories are set in the base constructor, so every cache is ready before any Format
		/// call.
		/// </summary>
		public UnitsFormat()
		{
			this._velocityDict.ValueFactory = new Func<int, bool, string>(this.FormatValue);
			this._weightDict.ValueFactory = new Func<int, bool, string>(this.FormatValue);
			this._distanceDict.ValueFactory = new Func<int, bool, string>(this.FormatValue);
			this._longDistanceDict.ValueFactory = new Func<int, bool, string>(this.FormatValue);
			this._areaDict.ValueFactory = new Func<int, bool, string>(this.FormatValue);
			this._longAreaDict.ValueFactory = new Func<int, bool, string>(this.FormatValue);
		}

		public string FormatVelocity(float mps, bool nicify = false)
		{
			Counters.FormatVelocityCount++;
			// The recorded size excludes an entry added by the lookup that follows.
			Counters.FormatVelocityCacheSize = this._velocityDict.Count;
			return this._velocityDict[this.ConvertVelocity(mps), nicify];
		}

		public string FormatWeight(float kgs, bool nicify = false)
		{
			Counters.FormatWeightCount++;
			Counters.FormatWeightCacheSize = this._weightDict.Count;
			return this._weightDict[this.ConvertWeight(kgs), nicify];
		}

		public string FormatDistance(float meters, bool nicify = false)
		{
			Counters.FormatDistanceCount++;
			Counters.FormatDistanceCacheSize = this._distanceDict.Count;
			return this._distanceDict[this.ConvertDistance(meters), nicify];
		}

		public string FormatLongDistance(float meters, bool nicify = false)
		{
			Counters.FormatLongDistanceCount++;
			Counters.FormatLongDistanceCacheSize = this._longDistanceDict.Count;
			return this._longDistanceDict[this.ConvertLongDistance(meters), nicify];
		}

		/// <summary>
		/// The argument goes to ConvertArea, which takes square metres.
		/// </summary>
		public string FormatArea(float meters, bool nicify = false)
		{
			Counters.FormatAreaCount++;
			Counters.FormatAreaCacheSize = this._areaDict.Count;
			return this._areaDict[this.ConvertArea(meters), nicify];
		}

		public string FormatLongArea(float meters, bool nicify = false)
		{
			Counters.FormatLongAreaCount++;
			Counters.FormatLongAreaCacheSize = this._longAreaDict.Count;
			return this._longAreaDict[this.ConvertLongArea(meters), nicify];
		}

		/// <summary>
		/// With nicify set, StringHelper.Nicify renders the number. Otherwise the plain ToString is
		/// used.
		/// </summary>
		private string FormatValue(int value, bool nicify)
		{
			if (nicify)
			{
				return StringHelper.Nicify(value);
			}

			return value.ToString();
		}
	}
}

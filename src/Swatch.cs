using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;

namespace QuateRel
{
// Basic Swatch Class, responsible for aggregation and organizing
public class Swatch
{
	// Inner struct to ensure we use Dispose
	public struct SwatchLog : IDisposable
	{
		private Swatch _parent;
		private string _tag;
		private DateTime _now;
		
		// State
		public SwatchLog(Swatch parent, string tag)
		{
			_parent = parent; 			
			_tag = tag;
			_now = DateTime.Now;
		}

		// Dispose just accumlates the time into the parent log
		public void Dispose() 
		{
			// Extra security for post-dispose incidents
			if (_parent._logs.ContainsKey(_tag) == false)
				_parent._logs.Add(_tag, 0);
			
			// Accumlate
			_parent._logs[_tag] += (DateTime.Now - _now).Ticks;			
		} 
	}

	readonly Dictionary<string, long> _logs = new Dictionary<string, long>();

    public SwatchLog Log(string tag)
    {
        return new SwatchLog(this, tag);
    }

    public void DumpOncePerSecond()
    {
        if (TimeHelper.OncePerTime(1d, 0d))
        {
            var keys = _logs.Keys.OrderBy(x => x).ToList();

            var builder = new StringBuilder();
            foreach (var tag in keys)
            {
                var log = _logs[tag];
                if (log > 0)
                {
                    builder.Append(tag);
                    builder.Append(": ");
                    // One tick is 100 ns, so 10,000 ticks make a millisecond; the remainder is
                    // dropped.
                    builder.Append(log / (10 * 1000)); // Integer Ticks to MS
                    builder.AppendLine();
                }
            }
            Debug.Log(builder);

            // Totals reset after each dump, so every line covers about one second.
            _logs.Clear();
        }
    }
}
}

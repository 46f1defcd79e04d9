/*
 * Measures one save or load phase for the report that SaveSerializer builds. Construction captures
 * a stopwatch, the stream's length and the managed heap size. Dispose appends one row with the
 * elapsed time, the stream growth and the heap change under the given tag.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using UnityEngine;

namespace QuateRel.Serialization
{
	public sealed class SaveSerializerLogger : IDisposable
	{

		private readonly StringBuilder _stringBuilder;
		private readonly string _tag;
		private readonly Stream _stream;
		private readonly Stopwatch _stopwatch;
		private readonly long _length;
		private readonly long _memory;

		public SaveSerializerLogger(StringBuilder stringBuilder, string tag, Stream stream)
		{
			_stringBuilder = stringBuilder;
			_tag = tag;
			_stream = stream;
			_stopwatch = Stopwatch.StartNew();
			// Length is sampled at the start and differenced at dispose, so the size column shows
			// bytes written and stays zero while reading a file.
			_length = stream.Length;
			_memory = GetMemory();
		}

		public void Dispose()
		{
			var tag = _tag;
			var miliseconds = $"{_stopwatch.ElapsedMilliseconds}ms";
			var size = StringHelper.ToFileSizeString(_stream.Length - _length, new[] { "B", "KB", "MB", "GB" });
			var memory = StringHelper.ToFileSizeString(GetMemory() - _memory, new[] { "B", "KB", "MB", "GB" });
			// Columns are padded to 40, 30 and 30 characters so the rows line up in the log.
			_stringBuilder.AppendLine(tag.PadRight(40) + " " + miliseconds.PadRight(30) + " " + size.PadRight(30) + " " + memory);
		}

		/// <summary>
		/// Does not force a collection, so a garbage collection during the phase can make the
		/// memory column negative.
		/// </summary>
		private long GetMemory() => GC.GetTotalMemory(false);

	}
}

using System;
using System.Diagnostics;

namespace QuateRel.AssetManagement
{
	/// <summary>
	/// Specifies a local asset pack.
	/// </summary>
	[DebuggerDisplay("{GetDebuggerDisplay(),nq}")]
	public class LocalPackId : PackId
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LocalPackId"/> class.
		/// </summary>
		/// <param name="packName">The name of the pack.</param>
		public LocalPackId(string packName)
		{
			// The name is never null afterwards, so equality, hashing and ToString need no null
			// checks. An empty name is accepted.
			PackName = packName ?? throw new ArgumentNullException(nameof(packName));
		}

		/// <summary>
		/// Gets the name of the pack.
		/// </summary>
		/// <value>
		/// The pack name.
		/// </value>
		public string PackName { get; }

		/// <summary>
		/// Performs an implicit cast
		/// </summary>
		/// <param name="packName">The name of the pack.</param>
		/// <returns>Created <see cref="LocalPackId"/></returns>
		public static implicit operator LocalPackId(string packName)
		{
			// A null string goes through the constructor and throws ArgumentNullException, so the
			// conversion never yields a null id.
			return new LocalPackId(packName);
		}

		/// <summary>
		/// Performs an implicit cast
		/// </summary>
		/// <param name="id">The identifier.</param>
		/// <returns>The pack name.</returns>
		public static implicit operator string(LocalPackId id)
		{
			// A null id is dereferenced here, so converting null throws instead of returning null.
			return id.PackName;
		}

		/// <summary>
		/// Determines whether the specific instances are not equal.
		/// </summary>
		/// <param name="left">The left.</param>
		/// <param name="right">The right.</param>
		/// <returns><c>true</c> if not equal; otherwise, <c>false</c>.</returns>
		public static bool operator !=(LocalPackId left, LocalPackId right) => !(left == right);

		/// <summary>
		/// Determines whether the specific instances are equal.
		/// </summary>
		/// <param name="left">The left.</param>
		/// <param name="right">The right.</param>
		/// <returns><c>true</c> if equal; otherwise, <c>false</c>.</returns>
		public static bool operator ==(LocalPackId left, LocalPackId right) => ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);

		/// <summary>
		/// Determines whether the specified <see cref="object" />, is equal to this instance.
		/// </summary>
		/// <param name="other">The <see cref="object" /> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object other)
		{
			// String equality here is ordinal and case-sensitive, so "Pack" and "pack" are
			// different ids. The type test means a pack id of another kind never equals a
			// LocalPackId, even with the same name.
			return other is LocalPackId otherId
				&& PackName == otherId.PackName;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance.
		/// </returns>
		public override int GetHashCode() => GetHashCodeImpl();

		/// <summary>
		/// Returns a <see cref="string" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="string" /> that represents this instance.
		/// </returns>
		public override string ToString() => PackName;

		/// <summary>
		/// Gets the hash code implementation.
		/// </summary>
		/// <returns>Hash code for this instance.</returns>
		protected override int GetHashCodeImpl()
		{
			// The hash uses only PackName, matching Equals, so equal ids land in the same
			// dictionary bucket.
			return HashCode.Combine(PackName);
		}

		/// <summary>
		/// Gets the debugger display.
		/// </summary>
		private string GetDebuggerDisplay()
		{
			return ToString();
		}
	}
}

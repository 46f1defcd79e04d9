/*
 * Carries the item at which a dependency cycle was found during sorting.
 */
using System;

namespace QuateRel.AssetManagement {
	public class TopologySortCircularDependencyException<T> : Exception {
		public T Item { get; }

		public TopologySortCircularDependencyException(T item)
			: base($"Circular dependency detected: {item}.") {
			Item = item;
		}
	}
}

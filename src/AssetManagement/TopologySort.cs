/*
 * Reorders a collection in place so that each item comes after what it depends on. It uses a
 * depth-first walk that adds an item only after all its dependencies.
 */
using System;
using System.Collections.Generic;

namespace QuateRel.AssetManagement {
	public static class TopologySort {
		public static void Sort<T>(ICollection<T> items, Func<T, IEnumerable<T>> dependencies, bool throwOnCycle, Action<T> onAdd = null) {
			List<T> list = new List<T>();
			HashSet<T> visited = new HashSet<T>();
			foreach (T item in items) {
				Visit(item, visited, list, dependencies, throwOnCycle, onAdd);
			}
			// `items` is cleared only after every visit has finished, so a cycle exception leaves
			// it unchanged.
			items.Clear();
			foreach (T item2 in list) {
				items.Add(item2);
			}
		}

		private static void Visit<T>(T item, HashSet<T> visited, List<T> sorted, Func<T, IEnumerable<T>> dependencies, bool throwOnCycle, Action<T> onAdd) {
			// Dependencies that are not in `items` are still visited and end up in the result.
			if (visited.Add(item)) {
				foreach (T dependency in dependencies(item)) {
					Visit(dependency, visited, sorted, dependencies, throwOnCycle, onAdd);
				}
				sorted.Add(item);
				if (onAdd != null) {
					onAdd(item);
				}
			} else if (throwOnCycle && !sorted.Contains(item)) {
				throw new TopologySortCircularDependencyException<T>(item);
			}
		}
	}
}

/*
 * Records every asset URI reached from a root, and when a URI already recorded comes again,
 * appends it and throws AssetCycleReferenceException carrying the whole list.
 */
using System;
using System.Collections.Generic;

namespace QuateRel.AssetLoading;

public class AssetCycleReferenceGuard
{
	private readonly List<string> _stack = new List<string>();

	public AssetCycleReferenceGuard(string rootUri)
	{
		_stack.Add(rootUri);
	}

	public void TrackReference(string assetUri)
	{
		if (_stack.Contains(assetUri))
		{
			_stack.Add(assetUri);
			throw new AssetCycleReferenceException(_stack);
		}
		_stack.Add(assetUri);
	}
}

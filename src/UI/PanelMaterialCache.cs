/*
 * Hands out one Material per mask sprite and blur state. Each is created from the panel shader on
 * first request, with the BLUR keyword set to match, and reused afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.UI
{
    public class PanelMaterialCache : LazyManager<PanelMaterialCache>
    {
	    private Dictionary<Sprite, Material> _defaultMaterials = new Dictionary<Sprite, Material>();
	    private Dictionary<Sprite, Material> _blurredMaterials = new Dictionary<Sprite, Material>();

	    public Material Get(Sprite sprite, bool blurred)
	    {
		    if (sprite == null)
		    {
			    throw new ArgumentNullException("sprite");
		    }
		    // Separate dictionaries let one sprite have both a plain and a blurred material.
		    Dictionary<Sprite, Material> dictionary = (!blurred) ? _defaultMaterials : _blurredMaterials;
		    Material material;
		    if (!dictionary.TryGetValue(sprite, out material))
		    {
			    material = new Material(R.Shaders.PanelShader);
			    material.ToggleKeyword("BLUR", blurred);
			    dictionary.Add(sprite, material);
		    }
		    return material;
	    }

	    protected override void OnDeinitialize()
	    {
		    _defaultMaterials = null;
		    _blurredMaterials = null;
	    }
    }
}

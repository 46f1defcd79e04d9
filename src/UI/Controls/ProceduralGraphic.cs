/*
 * Base for graphics that build their own mesh: on each mesh rebuild the base population runs
 * first, then the subclass's required shader channels are added to the canvas, and then the
 * subclass fills the vertex helper.
 */
namespace QuateRel.UI.Controls
{
	using UnityEngine;
	using UnityEngine.UI;

	[RequireComponent(typeof(CanvasRenderer))]
	public abstract class ProceduralGraphic : MaskableGraphic
	{
		protected static readonly Vector4 DefaultTangent = new Vector4(1, 0, 0, -1);

		protected ProceduralGraphic()
		{
			useLegacyMeshGeneration = false;
		}

		public override Material defaultMaterial => GetMaterial();

		protected abstract AdditionalCanvasShaderChannels RequiredCanvasShaderChannels { get; }

		protected override void OnPopulateMesh(VertexHelper vh)
		{
			base.OnPopulateMesh(vh);
			canvas.additionalShaderChannels |= RequiredCanvasShaderChannels;
			PopulateMesh(vh);
		}

		protected abstract Material GetMaterial();

		protected abstract void PopulateMesh(VertexHelper vh);
	}
}

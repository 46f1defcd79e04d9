/*
 * Emits textured quads over terrain columns through base MeshQuad to mark a set of cells. For each
 * cell the routines build a 4-bit mask of which orthogonal neighbours are inside: −X is bit 0, +X
 * bit 1, +Z bit 2 and −Z bit 3. When all four are inside, the mask becomes the diagonal neighbours
 * in the same layout plus 16, so every cell maps to 0–31. That index picks a value from _corners,
 * read as column value % 8 and row value / 8 of an 8 × 4 atlas. Heights come from the current
 * WorldManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.UI
{
	public class BorderedVoxelSelection : VoxelSelectionBase
	{
		/// <summary>
		/// Read only by SelectVoxelSurfaceForArea, where false skips cells with mask 31, so only
		/// the outline is drawn.
		/// </summary>
		public bool RenderCenter { get; set; }
		public BorderedVoxelSelection(bool renderCenter = true) : this(R.Materials.BorderedSelection, renderCenter)
		{
		}

		public BorderedVoxelSelection(Material material, bool renderCenter = true) : base(material)
		{
			this.RenderCenter = renderCenter;
		}

		/// <summary>
		/// Lays one upward-facing quad from corner (x, y + 1.01, z + 1), spanning +1 in X and −1 in
		/// Z to cover the column's footprint. uvMin and uvMax select the atlas cell.
		/// </summary>
		private void SelectVoxelSurface(Xyz xyz, Color color, Vector2 uvMin, Vector2 uvMax)
		{
			base.MeshQuad(xyz + new Vector3(0f, 1.01f, 1f), new Vector3(1f, 0f, 0f), new Vector3(0f, 0f, -1f), Vector3.up, uvMin, uvMax, color);
		}

		public void SelectCircleSurface(Vector3 center, int radius, Color color)
		{
			float num = 0.125f;
			float num2 = 0.25f;
			CircleArea circleArea = new CircleArea(center, radius);
			// Scans the circle's bounding box; cells outside the circle are skipped by Contains.
			for (int i = circleArea.MinX; i <= circleArea.MaxX; i++)
			{
				for (int j = circleArea.MinZ; j <= circleArea.MaxZ; j++)
				{
					Xz xz = new Xz(i, j);
					if (circleArea.Contains(xz))
					{
						int num3 = circleArea.Contains(new Xz(xz.X - 1, xz.Z)) ? 1 : 0;
						int num4 = circleArea.Contains(new Xz(xz.X + 1, xz.Z)) ? 1 : 0;
						int num5 = circleArea.Contains(new Xz(xz.X, xz.Z + 1)) ? 1 : 0;
						int num6 = circleArea.Contains(new Xz(xz.X, xz.Z - 1)) ? 1 : 0;
						// Example: with the −X and +Z neighbours inside, the mask is 1 | 4 = 5.
						// _corners[5] is 21, which is column 5 and row 2, so uvMin is (0.625, 0.5)
						// and uvMax is (0.75, 0.75).
						int num7 = num3 | num4 << 1 | num5 << 2 | num6 << 3;
						// Only cells whose four orthogonal neighbours are all inside reach this
						// branch. Diagonal bits plus 16 give 16–31, where 31 means every neighbour
						// is inside.
						if (num7 == 15)
						{
							int num8 = circleArea.Contains(new Xz(xz.X - 1, xz.Z - 1)) ? 1 : 0;
							int num9 = circleArea.Contains(new Xz(xz.X + 1, xz.Z + 1)) ? 1 : 0;
							int num10 = circleArea.Contains(new Xz(xz.X - 1, xz.Z + 1)) ? 1 : 0;
							int num11 = circleArea.Contains(new Xz(xz.X + 1, xz.Z - 1)) ? 1 : 0;
							num7 = (num8 | num9 << 1 | num10 << 2 | num11 << 3);
							num7 += 16;
						}
						int num12 = BorderedVoxelSelection._corners[num7];
						int num13 = num12 % 8;
						int num14 = num12 / 8;
						Vector2 uvMin = new Vector2((float)num13 * num, (float)num14 * num2);
						Vector2 uvMax = uvMin + new Vector2(num, num2);
						this.SelectVoxelSurface(new Xyz(xz.X, Manager<WorldManager>.Current.GetHeight(xz, false), xz.Z), color, uvMin, uvMax);
					}
				}
			}
		}

		/// <summary>
		/// areaList fixes the drawing order, and colors is indexed in parallel with it, so colors
		/// needs at least areaList.Count entries. areaHashSet serves the neighbour lookups and
		/// should hold the same cells, since a cell missing from it counts as outside for its
		/// neighbours.
		/// </summary>
		public void SelectAreaSurface(List<Xz> areaList, HashSet<Xz> areaHashSet, List<Color> colors)
		{
			for (int i = 0; i < areaList.Count; i++)
			{
				this.SelectVoxelSurfaceForArea(areaList[i], areaHashSet, colors[i]);
			}
		}

		public void SelectAreaSurface(List<Xz> areaList, HashSet<Xz> areaHashSet, Color color)
		{
			for (int i = 0; i < areaList.Count; i++)
			{
				this.SelectVoxelSurfaceForArea(areaList[i], areaHashSet, color);
			}
		}

		/// <summary>
		/// Uses the same mask scheme, tested against the hash set. It passes true to GetHeight
		/// where the other routines pass false, and it honours RenderCenter.
		/// </summary>
		private void SelectVoxelSurfaceForArea(Xz xz, HashSet<Xz> areaHashSet, Color color)
		{
			float num = 0.125f;
			float num2 = 0.25f;
			int num3 = areaHashSet.Contains(new Xz(xz.X - 1, xz.Z)) ? 1 : 0;
			int num4 = areaHashSet.Contains(new Xz(xz.X + 1, xz.Z)) ? 1 : 0;
			int num5 = areaHashSet.Contains(new Xz(xz.X, xz.Z + 1)) ? 1 : 0;
			int num6 = areaHashSet.Contains(new Xz(xz.X, xz.Z - 1)) ? 1 : 0;
			int num7 = num3 | num4 << 1 | num5 << 2 | num6 << 3;
			if (num7 == 15)
			{
				int num8 = areaHashSet.Contains(new Xz(xz.X - 1, xz.Z - 1)) ? 1 : 0;
				int num9 = areaHashSet.Contains(new Xz(xz.X + 1, xz.Z + 1)) ? 1 : 0;
				int num10 = areaHashSet.Contains(new Xz(xz.X - 1, xz.Z + 1)) ? 1 : 0;
				int num11 = areaHashSet.Contains(new Xz(xz.X + 1, xz.Z - 1)) ? 1 : 0;
				num7 = (num8 | num9 << 1 | num10 << 2 | num11 << 3);
				num7 += 16;
			}
			if (!this.RenderCenter && num7 == 31)
			{
				return;
			}
			int num12 = BorderedVoxelSelection._corners[num7];
			int num13 = num12 % 8;
			int num14 = num12 / 8;
			Vector2 uvMin = new Vector2((float)num13 * num, (float)num14 * num2);
			Vector2 uvMax = uvMin + new Vector2(num, num2);
			this.SelectVoxelSurface(new Xyz(xz.X, Manager<WorldManager>.Current.GetHeight(xz, true), xz.Z), color, uvMin, uvMax);
		}

		/// <summary>
		/// Draws the area with _invertedCorners, then draws each outside neighbour that Contains
		/// recorded, using atlas cell 12 at 70% alpha. Diagonal neighbours are probed, and so
		/// recorded, only for cells whose four orthogonal neighbours are all inside. The border
		/// collections are cleared at the end so the next call starts empty.
		/// </summary>
		public void SelectInvertedAreaSurface(List<Xz> areaList, HashSet<Xz> areaHashSet, Color color)
		{
			for (int i = 0; i < areaList.Count; i++)
			{
				Xz xz = areaList[i];
				int num = this.Contains(new Xz(xz.X - 1, xz.Z), areaHashSet);
				int num2 = this.Contains(new Xz(xz.X + 1, xz.Z), areaHashSet);
				int num3 = this.Contains(new Xz(xz.X, xz.Z + 1), areaHashSet);
				int num4 = this.Contains(new Xz(xz.X, xz.Z - 1), areaHashSet);
				int num5 = num | num2 << 1 | num3 << 2 | num4 << 3;
				if (num5 == 15)
				{
					int num6 = this.Contains(new Xz(xz.X - 1, xz.Z - 1), areaHashSet);
					int num7 = this.Contains(new Xz(xz.X + 1, xz.Z + 1), areaHashSet);
					int num8 = this.Contains(new Xz(xz.X - 1, xz.Z + 1), areaHashSet);
					int num9 = this.Contains(new Xz(xz.X + 1, xz.Z - 1), areaHashSet);
					num5 = (num6 | num7 << 1 | num8 << 2 | num9 << 3);
					num5 += 16;
				}
				this.SelectCorner(color, xz, BorderedVoxelSelection._invertedCorners[num5]);
			}
			// The reassignment affects only the border pass; the area cells above already used the
			// full colour.
			color = color.MultiplyAlpha(0.7f);
			for (int j = 0; j < this._borderList.Count; j++)
			{
				this.SelectCorner(color, this._borderList[j], 12);
			}
			this._borderList.Clear();
			this._borderHashSet.Clear();
		}

		private void SelectCorner(Color color, Xz xz, int corner)
		{
			int num = corner % 8;
			int num2 = corner / 8;
			Vector2 uvMin = new Vector2((float)num * 0.125f, (float)num2 * 0.25f);
			Vector2 uvMax = uvMin + new Vector2(0.125f, 0.25f);
			this.SelectVoxelSurface(new Xyz(xz.X, Manager<WorldManager>.Current.GetHeight(xz, false), xz.Z), color, uvMin, uvMax);
		}

		/// <summary>
		/// Returns 1 for a cell inside the area. An outside cell returns 0 and is queued for the
		/// border pass; the hash set keeps a cell shared by several area cells from being queued
		/// twice.
		/// </summary>
		private int Contains(Xz xz, HashSet<Xz> areaHashSet)
		{
			if (areaHashSet.Contains(xz))
			{
				return 1;
			}
			if (this._borderHashSet.Add(xz))
			{
				this._borderList.Add(xz);
			}
			return 0;
		}

		public void SelectRectSurface(Xz min, Xz max, Color color)
		{
			this.SelectRectSurface(new RectArea(min, max), color);
		}

		public void SelectSquareSurface(Vector3 origin, int halfSize, Color color)
		{
			this.SelectRectSurface(new RectArea(origin, halfSize), color);
		}

		/// <summary>
		/// Draws every cell in the inclusive range MinX..MaxX by MinZ..MaxZ. In a rectangle at
		/// least two cells wide, corner (MinX, MinZ) has only +X and +Z inside, giving mask 2 | 4 =
		/// 6.
		/// </summary>
		public void SelectRectSurface(RectArea area, Color color)
		{
			float num = 0.125f;
			float num2 = 0.25f;
			for (int i = area.MinX; i <= area.MaxX; i++)
			{
				for (int j = area.MinZ; j <= area.MaxZ; j++)
				{
					Xz xz = new Xz(i, j);
					int num3 = area.Contains(new Xz(xz.X - 1, xz.Z)) ? 1 : 0;
					int num4 = area.Contains(new Xz(xz.X + 1, xz.Z)) ? 1 : 0;
					int num5 = area.Contains(new Xz(xz.X, xz.Z + 1)) ? 1 : 0;
					int num6 = area.Contains(new Xz(xz.X, xz.Z - 1)) ? 1 : 0;
					int num7 = num3 | num4 << 1 | num5 << 2 | num6 << 3;
					if (num7 == 15)
					{
						int num8 = area.Contains(new Xz(xz.X - 1, xz.Z - 1)) ? 1 : 0;
						int num9 = area.Contains(new Xz(xz.X + 1, xz.Z + 1)) ? 1 : 0;
						int num10 = area.Contains(new Xz(xz.X - 1, xz.Z + 1)) ? 1 : 0;
						int num11 = area.Contains(new Xz(xz.X + 1, xz.Z - 1)) ? 1 : 0;
						num7 = (num8 | num9 << 1 | num10 << 2 | num11 << 3);
						num7 += 16;
					}
					int num12 = BorderedVoxelSelection._corners[num7];
					int num13 = num12 % 8;
					int num14 = num12 / 8;
					Vector2 uvMin = new Vector2((float)num13 * num, (float)num14 * num2);
					Vector2 uvMax = uvMin + new Vector2(num, num2);
					this.SelectVoxelSurface(new Xyz(xz.X, Manager<WorldManager>.Current.GetHeight(xz, false), xz.Z), color, uvMin, uvMax);
				}
			}
		}

		/// <summary>
		/// Tints each cell by comparing its terrain height with y: lower cells use lowerColor,
		/// higher cells use upperColor, and equal cells use normalColor. Cells are walked through
		/// the RectArea indexer rather than nested loops.
		/// </summary>
		public void SelectRectSurface(Xz min, Xz max, int y, Color lowerColor, Color normalColor, Color upperColor)
		{
			RectArea rectArea = new RectArea(min, max);
			float num = 0.125f;
			float num2 = 0.25f;
			for (int i = 0; i < rectArea.Count; i++)
			{
				Xz xz = rectArea[i];
				int num3 = rectArea.Contains(new Xz(xz.X - 1, xz.Z)) ? 1 : 0;
				int num4 = rectArea.Contains(new Xz(xz.X + 1, xz.Z)) ? 1 : 0;
				int num5 = rectArea.Contains(new Xz(xz.X, xz.Z + 1)) ? 1 : 0;
				int num6 = rectArea.Contains(new Xz(xz.X, xz.Z - 1)) ? 1 : 0;
				int num7 = num3 | num4 << 1 | num5 << 2 | num6 << 3;
				if (num7 == 15)
				{
					int num8 = rectArea.Contains(new Xz(xz.X - 1, xz.Z - 1)) ? 1 : 0;
					int num9 = rectArea.Contains(new Xz(xz.X + 1, xz.Z + 1)) ? 1 : 0;
					int num10 = rectArea.Contains(new Xz(xz.X - 1, xz.Z + 1)) ? 1 : 0;
					int num11 = rectArea.Contains(new Xz(xz.X + 1, xz.Z - 1)) ? 1 : 0;
					num7 = (num8 | num9 << 1 | num10 << 2 | num11 << 3);
					num7 += 16;
				}
				int num12 = BorderedVoxelSelection._corners[num7];
				int num13 = num12 % 8;
				int num14 = num12 / 8;
				Vector2 uvMin = new Vector2((float)num13 * num, (float)num14 * num2);
				Vector2 uvMax = uvMin + new Vector2(num, num2);
				int height = Manager<WorldManager>.Current.GetHeight(xz, false);
				Color color = normalColor;
				if (height < y)
				{
					color = lowerColor;
				}
				else if (height > y)
				{
					color = upperColor;
				}
				this.SelectVoxelSurface(new Xyz(xz.X, height, xz.Z), color, uvMin, uvMax);
			}
		}

		/// <summary>
		/// Holds the outside cells recorded by Contains during SelectInvertedAreaSurface, in
		/// discovery order. The hash set below mirrors it for duplicate checks.
		/// </summary>
		private List<Xz> _borderList = new List<Xz>();

		private HashSet<Xz> _borderHashSet = new HashSet<Xz>();

		/// <summary>
		/// Indexed by the 0–31 neighbour mask; each value is an atlas cell index.
		/// </summary>
		private static int[] _corners = new int[]
		{
			24,
			27,
			25,
			26,
			22,
			21,
			19,
			1,
			6,
			5,
			3,
			4,
			14,
			8,
			10,
			12,
			12,
			12,
			12,
			12,
			12,
			12,
			12,
			0,
			12,
			12,
			12,
			18,
			12,
			16,
			2,
			12
		};

		private static int[] _invertedCorners = new int[]
		{
			7,
			7,
			7,
			7,
			7,
			18,
			16,
			17,
			7,
			2,
			0,
			20,
			7,
			11,
			13,
			7,
			7,
			7,
			7,
			7,
			7,
			7,
			7,
			3,
			7,
			7,
			7,
			21,
			7,
			19,
			5,
			7
		};
	}
}

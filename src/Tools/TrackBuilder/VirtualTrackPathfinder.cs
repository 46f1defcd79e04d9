/*
 * Finds a height profile over a row of columns by searching chains of node types, each spanning
 * Width columns from Height1 to Height2. Initialize copies the input heights and reshapes the
 * working copy so slopes and pits fit the type widths. It then clamps the target height to what
 * the length can climb and bounds the heights by what is reachable from both ends. The search
 * starts at column -1 and ends at column Heights.Count. Each node costs its distance from the
 * prepared heights, so the cheapest path follows that profile.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Pathfinding;

namespace QuateRel.Tools.TrackBuilder {
    public abstract class VirtualTrackPathfinder : Pathfinder<Node> {
        public List<int> Heights { get; } = new List<int>();

        public int Target { get; protected set; }

        public int TargetHeight { get; protected set; }

        public abstract NodeType DefaultNodeType { get; }

        public abstract int MinPitWidth { get; }

        public abstract int SlopeInOutWidth { get; }

        public abstract int SlopeInWidth { get; }

        public abstract int SlopeWidth { get; }

        public bool FindImmediately(List<int> heights, NodeType originNodeType, int originHeight, int targetHeight, List<Node> result) {
            Initialize(heights, originNodeType, originHeight, targetHeight);
            PreFind();
            Find(10000);
            return PostFind(result);
        }

        public void Initialize(List<int> heights, NodeType originNodeType, int originHeight, int targetHeight) {
            _heights.Clear();
            _heights.AddRange(heights);
            Heights.Clear();
            Heights.AddRange(_heights);
            PrepareHeights();
            var deltaHeight = GetDeltaHeight();
            // The target may differ from the origin by at most deltaHeight; for example, origin 5,
            // deltaHeight 4 and a requested 12 gives 9.
            targetHeight = Mathf.Clamp(targetHeight, originHeight - deltaHeight, originHeight + deltaHeight);
            // Caps Heights from below and above along the steepest descent and ascent from the
            // origin (forward) and from the target (reverse).
            ValidateDown(originHeight, false);
            ValidateUp(originHeight, false);
            ValidateDown(targetHeight, true);
            ValidateUp(targetHeight, true);
            // Node y sits one above the Heights scale, as this +1, the -1 in the end check and the
            // y - 1 in GetPenalty show.
            Origin = new Node(originNodeType, new Vector2Int(-1, originHeight + 1));
            Target = Heights.Count;
            TargetHeight = targetHeight;
        }

        /// <summary>
        /// Only an end node whose last column is Heights.Count - 1 and whose exit height equals
        /// TargetHeight ends the search.
        /// </summary>
        protected override bool CheckCurrentNode(PathfinderNode<Node> current) => current.Value.Type.End && current.Value.Position.x + current.Value.Type.Width == Target && current.Value.Position.y + current.Value.Type.Height2 - 1 == TargetHeight;

        protected override bool Equals(Node value1, Node value2) => value1.Equals(value2);

        protected override float GetDistance2(Node value) => 0f;

        protected override int GetHashCode(Node value) => value.GetHashCode();

        /// <summary>
        /// For each covered column, adds how far the entry y lies from the prepared height, plus
        /// the exit penalty. It also adds a tiny term, climb times width divided by 1000, so
        /// flatter types win ties. Weightless types cost nothing.
        /// </summary>
        protected override float GetLength(Node value) {
            if (value.Type.Weightless) return 0f;
            var score = 0f;
            for (var i = 0; i < value.Type.Width; i++) {
                score += GetPenalty(value.Position.x + i, value.Position.y);
            }

            score += GetPenalty(value);
            score += Mathf.Abs(value.Type.Height2 - value.Type.Height1) * value.Type.Width / 1000f;
            return score;
        }

        protected override void OnNodeCreated(PathfinderNode<Node> value) {
            if (!DebugSettings.VirtualTrackPathfinder) return;
            var node = value.Value;
            var color = node.Type.Color;
            if (node.Type.Chess) {
                color = Color.Lerp(color, Color.black, 0.5f);
            }

            Debug.Log($"<b><color=#{ToHexString(color)}>{node.Position.x}, {node.Position.y}</color></b> {value.Distance1} + {value.Distance2} = {value.Distance1 + value.Distance2}");
        }

        protected override void OpenCurrentNode(PathfinderNode<Node> current) {
            foreach (var nodeType in current.Value.Type.NextNodes) {
                // The next node starts Offset columns on and is shifted vertically so its Height1
                // meets the current node's Height2.
                var node = new Node(nodeType, current.Value.Position + new Vector2Int(current.Value.Type.Offset, current.Value.Type.Height2 - nodeType.Height1));
                if (CanBuild(node)) {
                    OpenNode(current, node);
                }
            }
        }

        private bool CanBuild(Node node) {
            for (var x = 0; x < node.Type.Width; x++) {
                if (node.Position.x + x >= Heights.Count) return false;
            }

            return true;
        }

        /// <summary>
        /// The largest height change the column count allows: 0 below SlopeInOutWidth columns, 1
        /// below two SlopeInWidth runs, otherwise 2 plus one for each full SlopeWidth left over.
        /// For example, 10 columns with SlopeInWidth 3 and SlopeWidth 2 gives 2 + 4/2 = 4. This
        /// bound also keeps Validate's runs within Heights.Count.
        /// </summary>
        private int GetDeltaHeight() {
            if (Heights.Count < SlopeInOutWidth) return 0;
            if (Heights.Count < SlopeInWidth * 2) return 1;
            return 2 + Mathf.Max(Heights.Count - SlopeInWidth * 2, 0) / SlopeWidth;
        }

        private int GetHeightSafe(int x) => Heights[Mathf.Clamp(x, 0, Heights.Count - 1)];

        private float GetPenalty(Node value) {
            // Nothing is added at the target. After a climb or drop, the column just past the node
            // is checked at the new y; otherwise the node's own last column is checked. For
            // example, x 3, width 2, climbing by 1 from y 5 gives |5 - Heights[5]|.
            var nextX = value.Position.x + value.Type.Width;
            if (nextX == Target) return 0f;
            var nextY = value.Position.y;
            var nextHeightChange = value.Type.Height2 - value.Type.Height1;
            return nextHeightChange != 0
                       ? GetPenalty(nextX, nextY + nextHeightChange)
                       : GetPenalty(nextX - 1, nextY);
        }

        private int GetPenalty(int x, int y) => Mathf.Abs(y - 1 - GetHeightSafe(x));

        /// <summary>
        /// With full alpha, the alpha byte is shifted out and masked so six hex digits are printed
        /// (opaque red gives ff0000); otherwise all eight are printed.
        /// </summary>
        private string ToHexString(Color32 color) {
            var value = (color.r << 24) + (color.g << 16) + (color.b << 8) + color.a;
            var removeAlpha = color.a == 255;
            if (removeAlpha) {
                value = value >> 8 & 0x00FFFFFF;
            }

            return value.ToString(removeAlpha ? "x6" : "x8");
        }

        /// <summary>
        /// Only raises heights. For each level from max - 1 down to min, every column above that
        /// level lifts its neighbours on both sides to at least that level. It lifts SlopeInWidth
        /// columns from an untouched column and SlopeWidth columns from a raised one. For example,
        /// [0,0,0,2,0,0,0] with both widths 1 becomes [0,0,1,2,1,0,0].
        /// </summary>
        private void PrepareHeights() {
            var maxHeight = 0;
            var minHeight = 0;
            for (var i = 0; i < _heights.Count; i++) {
                var height = _heights[i];
                maxHeight = i > 0 ? Mathf.Max(maxHeight, height) : height;
                minHeight = i > 0 ? Mathf.Min(minHeight, height) : height;
            }

            for (var i = maxHeight - 1; i >= minHeight; i--) {
                for (var j = 0; j < _heights.Count - 1; j++) {
                    var height = Heights[j];
                    if (height <= i) continue;
                    var iMax = height == _heights[j] ? SlopeInWidth : SlopeWidth;
                    for (var k = 1; k <= iMax; k++) {
                        SetHeightSafe(Heights, j + k, i);
                    }
                }

                for (var j = _heights.Count - 1; j >= 0; j--) {
                    var height = Heights[j];
                    if (height <= i) continue;
                    var iMax = height == _heights[j] ? SlopeInWidth : SlopeWidth;
                    for (var k = 1; k <= iMax; k++) {
                        SetHeightSafe(Heights, j - k, i);
                    }
                }
            }

            // After a drop at column i, if a column within MinPitWidth - 1 steps rises above
            // Heights[i], the columns between are set to the lower rim and the scan skips past
            // them. For example, MinPitWidth 3 turns [2,0,0,2] into [2,2,2,2].
            for (var i = 1; i < _heights.Count - 1; i++) {
                var prevHeight = Heights[i - 1];
                var height = Heights[i];
                if (height >= prevHeight) continue;
                for (var j = 1; j < MinPitWidth; j++) {
                    var next = i + j;
                    if (next >= _heights.Count) break;
                    var nextHeight = Heights[next];
                    if (nextHeight <= height) continue;
                    var minimalBridge = Mathf.Min(prevHeight, nextHeight);
                    for (var k = 0; k < j; k++) {
                        Heights[i + k] = minimalBridge;
                    }

                    i += j;
                    break;
                }
            }
        }

        private void SetHeightSafe(List<int> heights, int x, int y) {
            if (x < 0 || x >= heights.Count) return;
            heights[x] = Mathf.Max(heights[x], y);
        }

        /// <summary>
        /// Walks the steepest profile from one end: a SlopeInWidth run, deltaHeight - 2 SlopeWidth
        /// runs and another SlopeInWidth run, stepping y by dy after each, then the rest at the
        /// final y. Below deltaHeight 2, the whole row uses the starting y.
        /// </summary>
        private void Validate(int y, int dy, bool reverse, int compareTo) {
            var x = 0;
            var deltaHeight = GetDeltaHeight();
            if (deltaHeight >= 2) {
                Validate(ref x, ref y, dy, SlopeInWidth, reverse, compareTo);
                for (var i = 0; i < deltaHeight - 2; i++) {
                    Validate(ref x, ref y, dy, SlopeWidth, reverse, compareTo);
                }

                Validate(ref x, ref y, dy, SlopeInWidth, reverse, compareTo);
            }

            Validate(ref x, ref y, 0, Heights.Count - x, reverse, compareTo);
        }

        private void Validate(ref int x, ref int y, int dy, int length, bool reverse, int compareTo) {
            for (var i = 0; i < length; i++) {
                var realX = reverse ? Heights.Count - 1 - x : x;
                if (y.CompareTo(Heights[realX]) == compareTo) {
                    Heights[realX] = y;
                }

                x++;
            }

            y += dy;
        }

        private void ValidateDown(int y, bool reverse) {
            Validate(y - 1, -1, reverse, 1);
        }

        /// <summary>
        /// Lowers columns above the rising profile. For example, 10 columns, SlopeInWidth 3,
        /// SlopeWidth 2 and y 5 cap columns 0-2 at 5, 3-4 at 6, 5-6 at 7 and 7-9 at 8.
        /// </summary>
        private void ValidateUp(int y, bool reverse) {
            Validate(y, 1, reverse, -1);
        }

        /// <summary>
        /// Unchanged copy of the input heights. PrepareHeights compares against it to tell
        /// untouched columns from raised ones.
        /// </summary>
        private readonly List<int> _heights = new List<int>();
    }
}

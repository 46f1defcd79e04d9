/*
 * Test bench for the rail pathfinder on a height profile of 40 columns. The left mouse button
 * paints a column's height, Q/W/E and A/S/D lower, reset or raise the start and end heights, and
 * Enter runs Solve as a coroutine. Solve advances the search while Space is held and shows the
 * current partial path. Each frame InvalidateTexture repaints an 80×60 texture with 2×2 texels per
 * cell, and OnGUI draws it ten times larger in the middle of the screen, with a grid and column
 * labels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Tools.TrackBuilder;

namespace QuateRel.Experimental.Pathfinding
{
    public class World : MonoBehaviour
    {
        private readonly VirtualTrackPathfinder _pathfinder = new RailPathfinder();
        private readonly List<int> _heights = new List<int>();
        private readonly List<Node> _virtualTracks = new List<Node>();

        private const int Scale = 10;

        private const int Width = 40;
        private const int Height = 30;
        private const int HeightOffset = 7;

        /// <summary>
        /// Width*2 by Height*2 gives 80×60 = 4800 texels, one per texture pixel, stored row by row
        /// from the bottom row as SetPixels32 expects.
        /// </summary>
        private Color32[] _pixels = new Color32[4800];
        private Coroutine _routine;
        private Texture2D _texture;

        private Font _font12;

        /// <summary>
        /// Null means the height follows the terrain: the start takes the first column and the
        /// target the last. Start must have filled _heights before either is read.
        /// </summary>
        private int? _originHeight;
        protected int OriginHeight => _originHeight ?? _heights[0];

        private int? _targetHeight;
        protected int TargetHeight => _targetHeight ?? _heights[_heights.Count - 1];

        private int _nodesVisited;

        protected void Start()
        {
            _heights.AddRange( new int[Width]);

            _texture = new Texture2D(Width * 2, Height * 2)
            {
                filterMode = FilterMode.Point
            };

            _font12 = Font.CreateDynamicFontFromOSFont("Roboto Mono", 12);
        }

        /// <summary>
        /// down and up set an explicit height one step from the current effective height, and reset
        /// returns to following the terrain. Example: with _originHeight null and _heights[0] = 3,
        /// Q gives 2 and a second Q gives 1.
        /// </summary>
        private void ChangeHeight(ref int? height, int defaultHeight, KeyCode down, KeyCode reset, KeyCode up)
        {
            if (Input.GetKeyDown(down))
            {
                height = defaultHeight;
                height = height - 1;
            }

            if (Input.GetKeyDown(reset))
            {
                height = null;
            }

            if (Input.GetKeyDown(up))
            {
                height = defaultHeight;
                height = height + 1;
            }
        }

        protected void Update()
        {
            if(Input.GetKeyDown(KeyCode.Return))
            {
                if (_routine != null)
                {
                    // Restarting drops the running search, so only one coroutine drives the shared
                    // pathfinder at a time.
                    StopCoroutine(_routine);
                }

                _routine = StartCoroutine(Solve());
            }

            ChangeHeight(ref _originHeight, OriginHeight, KeyCode.Q, KeyCode.W, KeyCode.E);
            ChangeHeight(ref _targetHeight, TargetHeight, KeyCode.A, KeyCode.S, KeyCode.D);

            if (Input.GetMouseButton(0))
            {
                var bitmapSize = Vector2.Scale(new Vector2(_texture.width, _texture.height), new Vector2(Scale, Scale));
                var origin = new Vector2(Screen.width, Screen.height) - bitmapSize;
                origin /= 2f;

                var end = origin + bitmapSize;

                // X is floored over 0..Width and capped at the last column; Y is floored over
                // 0..Height, so the top edge of the image can give Height, one row past the last
                // drawn one.
                var positionX = Mathf.Min(Width - 1, Mathf.FloorToInt( Mathf.Lerp(0, Width, Mathf.InverseLerp(origin.x, end.x, Input.mousePosition.x))));
                var positionY = Mathf.FloorToInt(Mathf.Lerp(0, Height, Mathf.InverseLerp(origin.y, end.y, Input.mousePosition.y)));

                // Input.mousePosition counts from the bottom, like texture rows; row 7
                // (HeightOffset) maps to height 0, so painted heights start at -7.
                _heights[positionX] = positionY - HeightOffset;
            }

            // The texture is rebuilt every frame, so painting and search progress show at once.
            InvalidateTexture();
        }

        IEnumerator Solve()
        {
            using (var result = PooledList<Node>.Take())
            {
                _virtualTracks.Clear();
                _pathfinder.Initialize(_heights, _pathfinder.DefaultNodeType, OriginHeight, TargetHeight);

                _pathfinder.PreFind();

                // The loop runs while Find returns false. After each call it shows the chain from
                // CurrentNode back through its parents, newest node first.
                while (!_pathfinder.Find(1000))
                {
                    var node = _pathfinder.CurrentNode;

                    if (node != null)
                    {
                        _virtualTracks.Clear();

                        for (;node != null; node = node.Parent)
                        {
                            _virtualTracks.Add(node.Value);
                        }
                    }

                    yield return null;

                    // After one frame the search waits until Space is held, so holding Space
                    // advances one Find call per frame.
                    while (!LazyManager<InputManager>.Current.GetKeyHold(new Hotkey(KeyCode.Space)))
                    {
                        yield return null;
                    }
                }

                // If PostFind succeeds, its path replaces the partial one; otherwise the view is
                // left empty.
                _virtualTracks.Clear();

                _nodesVisited = _pathfinder.NodesVisited;
                if (_pathfinder.PostFind(result))
                {
                    _virtualTracks.AddRange(result);
                }
            }
        }

        private void DrawSubpixel(int x, int y, Color color, bool blend)
        {
            // Rows are Width*2 = 80 texels long; for example, (3, 2) is index 3 + 2*80 = 163.
            var index = x + y * Width * 2;

            if (blend)
            {
                _pixels[index] = Color.Lerp(color, _pixels[index], 0.5f);
            }
            else
            {
                _pixels[index] = color;
            }
        }

        private void DrawPixel(int x, int y, Color color, bool blend, bool chess)
        {
            if (x < 0 || x > Width - 1)
            {
                return;
            }

            if (y < 0 || y > Height - 1)
            {
                return;
            }

            var halfChessColor = color;

            if (chess)
            {
                Color.RGBToHSV(color, out float h, out float s, out float v);
                v *= 0.5f;
                halfChessColor = Color.HSVToRGB(h, s, v);
            }

            // Each cell fills a 2×2 texel block. With chess, the anti-diagonal texels take the
            // colour at half brightness for a checker look, and blend mixes each texel half and
            // half with what is already there.
            x *= 2;
            y *= 2;
            DrawSubpixel(x, y, color, blend);
            DrawSubpixel(x + 1, y + 1, color, blend);
            DrawSubpixel(x, y + 1, halfChessColor, blend);
            DrawSubpixel(x + 1, y, halfChessColor, blend);
        }

        private void InvalidateTexture()
        {
            for(var x = 0; x < Width; x ++)
            {
                for(var y = 0; y < Height; y++)
                {
                    var color = Color.white;

                    // The dark band reaches up to the lower of the painted height and the
                    // pathfinder's height for the column, and the light band covers the rows
                    // between them. Columns beyond the pathfinder's heights get no light band.
                    var originY = _heights[x] + HeightOffset;

                    var targetY = (x >= 0 && x < _pathfinder.Heights.Count) ? _pathfinder.Heights[x] + HeightOffset : originY;
                    // The band tests below rely on originY not exceeding targetY after this call.
                    Helper.Sort(ref originY, ref targetY);

                    if (y <= originY)
                    {
                        color = new Color(0.3f, 0.3f,0.3f, 1);
                    }

                    if(y > originY && y <= targetY)
                    {
                        color = new Color(0.6f, 0.6f, 0.6f, 1);
                    }

                    DrawPixel(x, y, color, false, false);
                }
            }

            // Track nodes are drawn over the terrain and blended with it, each spanning
            // node.Type.Width cells from its position.
            foreach (var node in _virtualTracks)
            {
                var position = node.Position;
                var width = node.Type.Width;

                var color = node.Type.Color;
                for (var offset = 0; offset < width; offset++)
                {
                   DrawPixel(position.x + offset, position.y + HeightOffset, color, true, node.Type.Chess);
                }
            }

            DrawPixel(0, OriginHeight + HeightOffset, Color.cyan.WithAlpha(0.5f), true, false);
            DrawPixel(Width - 1, TargetHeight + HeightOffset, Color.cyan.WithAlpha(0.5f), true, false);

            // Apply uploads the texel changes to the GPU; without it the drawn texture keeps its
            // old image.
            _texture.SetPixels32(_pixels);
            _texture.Apply();
        }

        protected void OnGUI()
        {
            GUILayout.TextArea($"[QWE] Origin height: {OriginHeight}");
            GUILayout.TextArea($"[ASD] Target height: {TargetHeight}");

            GUILayout.TextArea($"Nodes visited: {_nodesVisited}");

            var scaledWidth = _texture.width * Scale;
            var scaledHeight = _texture.height * Scale;
            // The rect is centred and 800×600 in size, the 80×60 texture times Scale.
            var rect = new Rect((Screen.width - scaledWidth) / 2, (Screen.height - scaledHeight) / 2, scaledWidth, scaledHeight);

            GUI.DrawTexture(rect, _texture);

            var labelStyle = new GUIStyle(GUI.skin.GetStyle("label"))
            {
                alignment = TextAnchor.MiddleCenter,
                fontStyle = FontStyle.Bold,
                fontSize = 12,
                font = _font12
            };

            // One label per cell column, placed under the image and Scale*2 = 20 pixels apart.
            for (var i = 0; i < _texture.width / 2; i ++)
            {
                GUI.color = Color.white;
                GUI.Label(new Rect(rect.x + i * Scale * 2, rect.y + rect.height, 20, 20), (i).ToString(), labelStyle);
            }

            DrawGrid(rect);
        }

        private void DrawGrid(Rect rect)
        {
            var lineWidth = 1;
            GUI.color = Color.white;

            // There are Width + 1 vertical and Height + 1 horizontal lines, so the outer border is
            // drawn too.
            for (var x = 0; x <= Width; x++)
            {
                GUI.DrawTexture(new Rect(rect.x + x * Scale * 2, rect.y, lineWidth, rect.height), Texture2D.whiteTexture);
            }

            for (var y = 0; y <= Height; y++)
            {
                GUI.DrawTexture(new Rect(rect.x, rect.y + y * Scale * 2, rect.width, lineWidth), Texture2D.whiteTexture);
            }
        }
    }
}

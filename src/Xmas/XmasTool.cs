/*
 * Interactive tool for stringing wires between buildings. Activate registers the remove and undo
 * hotkeys and rebuilds the catalogue of wire types, each holding groups of variants, then selects
 * the first of each. Every OnUpdate casts a ray from the mouse: while the remove key is held, it
 * highlights or deletes the wire under the cursor; otherwise it drives the wire in progress, whose
 * start is set by a click on a building and whose end follows the cursor. Each further click
 * completes that wire and starts the next one from the same point. Convex mesh colliders changed
 * during raycasts are recorded and are restored on Deactivate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using QuateRel;
using QuateRel.Audio;
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.Localization;
using QuateRel.Tools;
using QuateRel.UI;
using Input = UnityEngine.Input;

namespace QuateRel.Xmas
{
    public class XmasTool : ITool
    {
        /// <summary>
        /// Mesh colliders that RaycastBuilding switched to non-convex; they stay that way until
        /// RestoreAffectedColliders sets them back.
        /// </summary>
        private readonly List<MeshCollider> _affectedColliders = new List<MeshCollider>();

        private readonly HotkeyPanel _hotkeyPanel = LazyManager<HotkeyPanel>.Current;
        private readonly InputManager _inputManager = LazyManager<InputManager>.Current;
        private readonly Hotkey _removeHotkey = new Hotkey(KeyCode.LeftControl);

        private readonly SoundManager _soundManager = Manager<SoundManager>.Current;
        private readonly Hotkey _undoHotkey = new Hotkey(KeyCode.Backspace);
        private readonly XmasManager _xmasManager = Manager<XmasManager>.Current;
        private Group _group;

        private XmasTool.WireType _type;

        /// <summary>
        /// The wire currently being drawn, or null when nothing is in progress.
        /// </summary>
        private XmasWire _wire;

        public List<WireType> Types { get; } = new List<WireType>();

        /// <summary>
        /// Setting a group also resets the variant to that group's first one, so every group needs
        /// at least one variant.
        /// </summary>
        public Group CurrentGroup
        {
            get => _group;

            set
            {
                _group = value;

                CurrentVariant = value.Variants[0];
            }
        }

        /// <summary>
        /// Setting a type cascades to its first group and that group's first variant, and copies
        /// its Straight flag, so earlier group and variant choices are discarded.
        /// </summary>
        public WireType CurrentType
        {
            get => _type;

            set
            {
                _type = value;

                CurrentGroup = value.Groups[0];
                Straight = value.Straight;
            }
        }

        public Variant CurrentVariant { get; set; }

        public bool Straight { get; set; }

        public void Activate()
        {
            SetupHotkeyPanel();

            SetupOptions();
        }

        /// <summary>
        /// Colliders are restored in every case. With a wire in progress, a soft deactivation only
        /// cancels that wire and returns false; otherwise the hotkey panel is cleared and true is
        /// returned.
        /// </summary>
        public bool Deactivate(bool soft)
        {
            RestoreAffectedColliders();

            if (_wire != null)
            {
                _xmasManager.RemoveWire(_wire);

                _wire = null;

                PlayXmasSound();

                if (soft)
                {
                    return false;
                }
            }

            _hotkeyPanel.Clear();

            return true;
        }

        /// <summary>
        /// Undo is handled first, so in the same frame the remove or draw logic sees the state
        /// after the undo. The method always returns false.
        /// </summary>
        public bool OnUpdate()
        {
            var ray = CameraController.Current.Camera.ScreenPointToRay(Input.mousePosition);

            if (ToolHelper.IsHotkeyDown(_undoHotkey))
            {
                Undo();
            }

            // While removing, the wire in progress is collapsed so it draws nothing, but it stays
            // in _wire and reappears when the key is released.
            if (_inputManager.GetKey(_removeHotkey))
            {
                _wire?.Collapse();

                TryRemoveWire(ray);
            }
            else
            {
                UpdateWire(ray);
            }

            return false;
        }

        private void PlayXmasSound()
        {
            _soundManager.PlayOnce(new Sound
            {
                Clip = R.Audio.Raw.Xmas1
            });
        }

        /// <summary>
        /// The mask 1024 is 1 &lt;&lt; 10, so only layer 10 is hit. A convex mesh collider reports
        /// hits on its hull rather than on the real surface. Such a collider is therefore made
        /// non-convex and recorded, and the ray is cast again. Each extra pass turns one more
        /// collider non-convex, so the loop ends. A hit on any other collider type returns false.
        /// </summary>
        private bool RaycastBuilding(Ray ray, out RaycastHit hitInfo)
        {
            while (true)
            {
                if (Physics.Raycast(ray, out hitInfo, 500f, 1024))
                {
                    if (hitInfo.collider is MeshCollider mc)
                    {
                        if (mc.convex)
                        {
                            mc.convex = false;

                            _affectedColliders.Add(mc);

                            continue;
                        }

                        return true;
                    }
                }

                return false;
            }
        }

        private void RestoreAffectedColliders()
        {
            foreach (var collider in _affectedColliders)
            {
                // Unity's bool conversion skips colliders destroyed since they were recorded.
                if (collider)
                {
                    collider.convex = true;
                }
            }

            _affectedColliders.Clear();
        }

        private void SetupHotkeyPanel()
        {
            _hotkeyPanel.Add(S.Remove).AddKey(_removeHotkey);
            _hotkeyPanel.Add(S.Undo).AddKey(_undoHotkey);
        }

        /// <summary>
        /// Clears Types and builds it again on each Activate. The first type is string lights on
        /// curved wires, in four colour groups, each with a chasing variant (0.5 per phase) and a
        /// static one. The second type is straight neon with no LightColors, so it has no bulbs. It
        /// has nine numbered colour groups and a Spectre group.
        /// </summary>
        private void SetupOptions()
        {
            Types.Clear();

            {
                var type = new WireType
                {
                    DisplayName = S.XmasToolStringLights,
                    Straight = false
                };

                var wireColors = new XmasWireColors(ColorHelper.FromHexString("0e2412"));

                Color lightColorA = ColorHelper.FromHexString("fff892");
                Color lightColorB = ColorHelper.FromHexString("fa3725");

                type.Groups.Add(new Group
                {
                    DisplayName = S.XmasToolXmas,
                    Variants =
                    {
                        new Variant
                        {
                            DisplayName = S.XmasToolChasing,
                            WireColors = wireColors,
                            LightColors = new XmasWireColors(new[] { lightColorA, lightColorA, lightColorB }, 0.5f)
                        },
                        new Variant
                        {
                            DisplayName = S.XmasToolStatic,
                            WireColors = wireColors,
                            LightColors = new XmasWireColors(new[] { lightColorA, lightColorA, lightColorB }, 0f)
                        }
                    }
                });

                Color lightColorC = ColorHelper.FromHexString("fff892");
                Color lightColorD = ColorHelper.FromHexString("a8dfff");

                type.Groups.Add(new Group
                {
                    DisplayName = S.XmasToolCozy,
                    Variants =
                    {
                        new Variant
                        {
                            DisplayName = S.XmasToolChasing,
                            WireColors = wireColors,
                            LightColors = new XmasWireColors(new[] { lightColorC, lightColorC, lightColorD }, 0.5f)
                        },
                        new Variant
                        {
                            DisplayName = S.XmasToolStatic,
                            WireColors = wireColors,
                            LightColors = new XmasWireColors(lightColorC)
                        }
                    }
                });

                Color lightColorE = ColorHelper.FromHexString("ff0000");
                Color lightColorF = ColorHelper.FromHexString("75ff00");
                Color lightColorG = ColorHelper.FromHexString("0066ff");

                type.Groups.Add(new Group
                {
                    DisplayName = S.XmasToolRgb,
                    Variants =
                    {
                        new Variant
                        {
                            DisplayName = S.XmasToolChasing,
                            WireColors = wireColors,
                            LightColors = new XmasWireColors(new[] { lightColorE, lightColorF, lightColorG }, 0.5f)
                        },
                        new Variant
                        {
                            DisplayName = S.XmasToolStatic,
                            WireColors = wireColors,
                            LightColors = new XmasWireColors(new[] { lightColorE, lightColorF, lightColorG }, 0f)
                        }
                    }
                });

                Color lightColorH = ColorHelper.FromHexString("03fca5");
                Color lightColorI = ColorHelper.FromHexString("b370ff");
                Color lightColorJ = ColorHelper.FromHexString("ff2b4f");
                Color lightColorK = ColorHelper.FromHexString("ffd54a");

                type.Groups.Add(new Group
                {
                    DisplayName = S.XmasToolColorful,
                    Variants =
                    {
                        new Variant
                        {
                            DisplayName = S.XmasToolChasing,
                            WireColors = wireColors,
                            LightColors = new XmasWireColors(
                                new[] { lightColorH, lightColorI, lightColorJ, lightColorK }, 0.5f)
                        },
                        new Variant
                        {
                            DisplayName = S.XmasToolStatic,
                            WireColors = wireColors,
                            LightColors = new XmasWireColors(new[] { lightColorH, lightColorI, lightColorJ, lightColorK }, 0f)
                        }
                    }
                });

                Types.Add(type);
            }
            {
                var type = new WireType
                {
                    DisplayName = S.XmasToolNeon,
                    Straight = true
                };

                // Eight hues spaced 0.125 apart. Because C# % keeps the sign of the dividend, x =
                // 0 gives -0.125 and x = 1 gives 0. All have saturation 0.7 and value 1.
                var colors = Enumerable.Range(0, 8).Select(x => new HSV((x / 8f - 0.125f) % 1f, 0.7f, 1f).ToColor())
                    .ToArray();

                // The cream colour goes only into this copy, so the Spectre group further down
                // cycles through the eight hues alone.
                var list = colors.ToList();

                list.Add(ColorHelper.FromHexString("faf3d2"));

                var i = 0;

                foreach (var color in list)
                {
                    // The pre-increment numbers the groups from 1, so the nine groups are named
                    // with 1 through 9.
                    var colorName = S.XmasToolColorN.Format(++i);

                    // A dimmed copy of the same hue at value 0.2, used as the "off" step of the
                    // blinking variants.
                    var hsv = new HSV(color)
                    {
                        V = 0.2f
                    };

                    // Each colour group has four variants: two phases, static, and broken. The
                    // broken variant cycles through 12 steps of 0.2 each and is dim on the 10th
                    // and 12th, which gives an irregular flicker.
                    type.Groups.Add(new Group
                    {
                        DisplayName = colorName,
                        Variants =
                        {
                            new Variant
                            {
                                // Phase 2 swaps the order of the two colours, so at any moment it
                                // shows the opposite state to phase 1.
                                DisplayName = S.XmasToolPhaseN.Format(1),
                                WireColors = new XmasWireColors(new[] { color, hsv }, 0.5f)
                            },
                            new Variant
                            {
                                DisplayName = S.XmasToolPhaseN.Format(2),
                                WireColors = new XmasWireColors(new[] { hsv, color }, 0.5f)
                            },
                            new Variant
                            {
                                DisplayName = S.XmasToolStatic,
                                WireColors = new XmasWireColors(color)
                            },
                            new Variant
                            {
                                DisplayName = S.XmasToolBroken,
                                WireColors = new XmasWireColors(new[]
                                    { color, color, color, color, color, color, color, color, color, hsv, color, hsv }, 0.2f)
                            }
                        }
                    });
                }

                // The Spectre group has a single variant with no DisplayName, and it cycles
                // through the eight hues.
                type.Groups.Add(new Group
                {
                    DisplayName = S.XmasToolSpectre,
                    Variants =
                    {
                        new Variant
                        {
                            WireColors = new XmasWireColors(colors, 0.5f)
                        }
                    }
                });

                Types.Add(type);
            }

            // Must come after both types are added. Since SetupOptions runs on every Activate,
            // Types is rebuilt from scratch each time the tool is activated.
            CurrentType = Types[0];
        }

        /// <summary>
        /// The mask 1 &lt;&lt; 27 matches the per-segment colliders that XmasWire.CreateColliders
        /// puts on layer 27 under the wire's transform, which is why the wire is found through the
        /// parent. A click removes the wire; hovering only highlights it.
        /// </summary>
        private void TryRemoveWire(Ray ray)
        {
            if (!Physics.Raycast(ray, out var hitInfo, 500f, 1 << 27))
            {
                return;
            }

            var wire = _xmasManager.FindWireByTransform(hitInfo.collider.transform.parent);

            if (InputHelper.WorldMouseDown)
            {
                _xmasManager.RemoveWire(wire);

                PlayXmasSound();
            }
            else
            {
                wire.Highlight = true;
            }
        }

        /// <summary>
        /// Discards the wire in progress. If TryUndo yields a connection and a wire had been in
        /// progress, drawing resumes with a new wire started from that connection.
        /// </summary>
        private void Undo()
        {
            var wireExisted = false;

            if (_wire != null)
            {
                _xmasManager.RemoveWire(_wire);

                wireExisted = true;

                _wire = null;
            }

            if (_xmasManager.TryUndo(out var connection) && wireExisted)
            {
                _wire = _xmasManager.StartWire(connection);
            }
        }

        private void UpdateWire(Ray ray)
        {
            var wasMouseDown = InputHelper.WorldMouseDown;

            var connection = new XmasWire.Connection();

            // Buildings are raycast only while a wire is in progress or on a click, because in any
            // other frame there is nothing to attach.
            if (_wire != null | wasMouseDown)
            {
                if (RaycastBuilding(ray, out var hitInfo))
                {
                    var building = hitInfo.collider.GetComponent<Building>();

                    // The hit point is pushed 0.05 along the surface normal so the wire end sits
                    // slightly off the building.
                    connection = new XmasWire.Connection
                    {
                        Building = building,
                        Position = hitInfo.point + hitInfo.normal * 0.05f
                    };

                    if (wasMouseDown)
                    {
                        if (_wire != null)
                        {
                            // Clicking while the wire has zero length, or while its start has no
                            // building, cancels the wire through a soft Deactivate instead of
                            // completing it.
                            if (_wire.IsCollapsed || !_wire.Start.IsValid)
                            {
                                Deactivate(true);

                                return;
                            }

                            // The end is set first, then the wire is completed, then a new wire is
                            // started at the same point, so clicks chain wires together.
                            UpdateWire(connection);

                            _xmasManager.Complete(_wire);
                        }

                        _wire = _xmasManager.StartWire(connection);

                        _soundManager.PlayOnce(R.Audio.SilentClick);
                    }
                }
                else if (wasMouseDown)
                {
                    OverlayMessage.ShowStacked(S.XmasToolAttachToBuildings);

                    _soundManager.PlayOnce(R.Audio.BuildBlocked.Value);
                }
            }

            if (_wire == null)
            {
                return;
            }

            // When the cursor is not over a building, the end is projected onto a horizontal plane
            // at the start's height. For example, a start at y = 3 gives Plane(up, -3), which
            // contains the points where y = 3. This end has no building, so it is only a preview.
            if (!connection.IsValid)
            {
                var plane = new Plane(Vector3.up, -_wire.Start.Position.y);

                // If the ray is parallel to the plane or points away from it, there is no end
                // point, so the wire collapses but is kept.
                if (!plane.Raycast(ray, out var distance))
                {
                    _wire.Collapse();

                    return;
                }

                connection = new XmasWire.Connection
                {
                    Position = ray.GetPoint(distance)
                };
            }

            // Wires longer than 30 units collapse instead of being drawn; the wire is kept and
            // reappears when the cursor comes back in range.
            if (Vector3.Distance(_wire.Start.Position, connection.Position) > 30f)
            {
                _wire.Collapse();

                return;
            }

            UpdateWire(connection);
        }

        /// <summary>
        /// Copies the current Straight setting and variant on every call, so changing the selection
        /// while drawing recolours the preview at once.
        /// </summary>
        private void UpdateWire(XmasWire.Connection connection)
        {
            _wire.End = connection;
            _wire.Straight = Straight;
            _wire.WireColors = CurrentVariant.WireColors;
            _wire.LightColors = CurrentVariant.LightColors;

            _wire.Rebuild();
        }

        public class Group
        {
            public string DisplayName { get; set; }

            public List<Variant> Variants { get; } = new List<Variant>();
        }

        /// <summary>
        /// A LightColors of null means the wire gets no bulbs, as with the neon variants.
        /// </summary>
        public class Variant
        {
            public string DisplayName { get; set; }

            public XmasWireColors? LightColors { get; set; }

            public XmasWireColors WireColors { get; set; }
        }

        public class WireType
        {
            public string DisplayName { get; set; }

            public List<Group> Groups { get; } = new List<Group>();

            public bool Straight { get; set; }
        }
    }
}

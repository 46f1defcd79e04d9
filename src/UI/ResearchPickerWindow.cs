/*
 * Lets the user browse research: the left side holds a sorted list of visible researches, and the
 * right side shows the picked research's parents, the research itself and its children in three
 * columns. Clicking a list entry or a tree neighbor calls Pick, which rebuilds the columns around
 * that research, so the user walks the tree. InitializeFrame must run first because it finds the
 * containers. While the window is open it handles ResearchManager.Changed by rebuilding the list
 * and the tree; OnClose removes that handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Researches;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.UI
{
    public class ResearchPickerWindow : Window
    {
        /// <summary>
        /// Rows kept so that InvalidateListSelection can toggle their buttons; InvalidateList
        /// refills this list.
        /// </summary>
        private readonly List<ResearchPickerWindowListItem> _listItems = new List<ResearchPickerWindowListItem>();
        private Transform _childContent;
        private ScrollRect _childScrollRect;
        private Transform _currentContent;
        private Transform _parentContent;
        private ScrollRect _parentScrollRect;
        private Research _research;
        private Transform _researches;

        public Lab Lab { get; private set; }

        /// <summary>
        /// An existing window is reused: it is shown or highlighted, its Lab is replaced, and it
        /// picks the research only when one is given, otherwise keeping its current pick. For a new
        /// window, the research is only stored in _research, which Invalidate later passes to Pick.
        /// </summary>
        public static ResearchPickerWindow ShowUnique(Lab lab, Research research)
        {
            var window = UIManager.Current.FindWindow<ResearchPickerWindow>();
            if (window != null)
            {
                window.ShowOrHighlight();
                window.Lab = lab;
                if (research != null)
                {
                    window.Pick(research);
                }
            }
            else
            {
                window = UIManager.Current.CreateFrame<ResearchPickerWindow>(Anchoring.Center);
                window.Lab = lab;
                window._research = research;
                window.Show();
            }

            return window;
        }

        public void Pick(Research research)
        {
            _research = research;

            // All three columns are cleared before the null check, so Pick(null) leaves them
            // empty.
            _parentContent.Clear();
            _currentContent.Clear();
            _childContent.Clear();

            if (research == null)
            {
                return;
            }

            var parentResearches = Sort(research.GetParentResearches().ToList());
            for (int i = 0; i < parentResearches.Count; i++)
            {
                var parentResearch = parentResearches[i];
                var researchUnlockView = Instantiate(R.Game.UI.ResearchPickerWindow.ResearchPickerWindowTreeItem, _parentContent);
                // The parent and child columns pass opposite values for the two middle flags. The
                // last two flags mark the first and last rows, so a single row gets both.
                researchUnlockView.Initialize(this, parentResearch, true, false, i == 0, i == parentResearches.Count - 1);
                researchUnlockView.Button.interactable = true;
                // The lambda captures the loop-local parentResearch, which is a fresh variable on
                // each iteration, so each button picks its own research.
                researchUnlockView.Button.onClick.AddListener(() => Pick(parentResearch));
            }

            var childResearches = Sort(research.GetChildResearches().ToList());
            for (int i = 0; i < childResearches.Count; i++)
            {
                var childResearch = childResearches[i];
                var researchUnlockView = Instantiate(R.Game.UI.ResearchPickerWindow.ResearchPickerWindowTreeItem, _childContent);
                researchUnlockView.Initialize(this, childResearch, false, true, i == 0, i == childResearches.Count - 1);
                researchUnlockView.Button.interactable = true;
                researchUnlockView.Button.onClick.AddListener(() => Pick(childResearch));
            }

            var currentResearchUnlockView = Instantiate(R.Game.UI.ResearchPickerWindow.ResearchPickerWindowTreeItem, _currentContent);
            currentResearchUnlockView.Initialize(this, research, false, false, true, true);
            // The centre entry is the current pick, so its button is disabled.
            currentResearchUnlockView.Button.interactable = false;

            // The canvas layout is forced first so the scroll rects see the new content size
            // before both are reset to the top, which is normalized position 1.
            Canvas.ForceUpdateCanvases();
            _parentScrollRect.verticalNormalizedPosition = 1;
            _childScrollRect.verticalNormalizedPosition = 1;

            InvalidateListSelection();
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            var content = Instantiate(R.Game.UI.ResearchPickerWindow.ResearchPickerWindowContent, Root);
            _researches = content.transform.Find<Transform>("Left/Viewport/Content");
            _parentScrollRect = content.transform.Find<ScrollRect>("Right/Left");
            _parentContent = content.transform.Find<Transform>("Right/Left/Viewport/Content");
            _currentContent = content.transform.Find<Transform>("Right/Center/Content");
            _childScrollRect = content.transform.Find<ScrollRect>("Right/Right");
            _childContent = content.transform.Find<Transform>("Right/Right/Viewport/Content");
            content.transform.Find<Button>("CloseButton").onClick.AddListener(Close);
        }

        protected internal override void OnClose()
        {
            base.OnClose();

            LazyManager<ResearchManager>.Current.Changed -= Invalidate;
        }

        protected override void Prepare()
        {
            base.Prepare();

            Invalidate();

            // Subscribes after the first Invalidate; this is paired with the unsubscribe in
            // OnClose.
            LazyManager<ResearchManager>.Current.Changed += Invalidate;
        }

        private void AddContextMenu(Research research, Component target)
        {
            // The menu exists only with cheats or the asset-editing helper on, and the Lock and
            // Unlock items need cheats.
            if (Manager<Settings>.Current.Cheats || DebugSettings.AssetEditingHelper)
            {
                ContextMenu.For(target, menu =>
                {
                    if (Manager<Settings>.Current.Cheats)
                    {
                        if (LazyManager<ResearchManager>.Current.IsCompleted(research))
                        {
                            menu.AddItem("Lock", () => LazyManager<ResearchManager>.Current.Lock(research));
                        }
                        else
                        {
                            menu.AddItem("Unlock", () =>
                            {
                                // Unlock completes one day at a time until the research is
                                // completed or no remaining days are left.
                                while (!LazyManager<ResearchManager>.Current.IsCompleted(research) &&
                                    LazyManager<ResearchManager>.Current.GetRemainingDays(research) > 0)
                                {
                                    LazyManager<ResearchManager>.Current.CompleteDay(research);
                                }
                            });
                        }
                    }

                    AssetEditingHelper.AddMenuItems(menu, research.AssetId);
                }).IgnoreButtonInteractableState = true;
            }
        }

        /// <summary>
        /// The list is rebuilt first because InvalidateList may supply a default _research for
        /// Pick.
        /// </summary>
        private void Invalidate()
        {
            InvalidateList();
            Pick(_research);
        }

        private void InvalidateList()
        {
            _researches.Clear();

            // Hidden researches and those in the Red category are left out.
            var researches = Sort(LazyManager<ResearchManager>.Current.GetAll().ToList().Where((Func<Research, bool>)(x => !x.Hidden && x.Category != ResearchCategory.Red)).ToList());
            _listItems.Clear();
            for (int i = 0; i < researches.Count; i++)
            {
                Research research = researches[i];
                var researchListItem = Instantiate(R.Game.UI.ResearchPickerWindow.ResearchPickerWindowListItem, _researches);
                researchListItem.Initialize(research);

                var button = researchListItem.GetComponent<Button>();
                button.onClick.AddListener(() => Pick(research));

                AddContextMenu(research, button);

                _listItems.Add(researchListItem);
            }

            // Defaults to the first sorted research; it stays null when the list is empty.
            if (_research == null)
            {
                _research = researches.FirstOrDefault();
            }
        }

        private void InvalidateListSelection()
        {
            foreach (var listItem in _listItems)
            {
                // Only the picked research's button is disabled; every other row is enabled.
                listItem.GetComponent<Button>().interactable = listItem.Research != _research;
            }
        }

        /// <summary>
        /// Orders by category ascending, then completion time descending, then price per day
        /// ascending. For example, within one category, times 5 and 3 put the 5 first, and a tie at
        /// 5 puts the cheaper price per day first.
        /// </summary>
        private List<Research> Sort(List<Research> researches)
        {
            return researches
                .OrderBy((Func<Research, ResearchCategory>)(x => x.Category))
                .ThenByDescending((Func<Research, float>)(x => LazyManager<ResearchManager>.Current.GetCompletionTime(x)))
                .ThenBy((Func<Research, double>)(x => x.PricePerDay))
                .ToList();
        }
    }
}

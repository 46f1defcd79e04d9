/*
 * Manages a company's headquarters window and the animated headquarters upgrade. ShowUnique reuses
 * the window already open for the company, or creates, initializes and shows a new one. The
 * content object built in InitializeFrame draws the visible parts. While a headquarters exists,
 * the window listens for its removal and then closes. UpgradeHeadquarters runs a coroutine that
 * moves the camera, upgrades the building, plays effects and tells the content to refresh; the
 * Ugrading flag marks the run so the footer can disable its button.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Audio;
using QuateRel.Buildings;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class CompanyWindow : RichWindow
    {
        private CompanyWindowContent _content;
        private Button _locateButton;

        public Company Company { get; private set; }

        /// <summary>
        /// True only while StartUpgradeSequence runs; UpgradeHeadquarters ignores calls while it is
        /// set.
        /// </summary>
        public bool Ugrading { get; private set; }

        public static CompanyWindow ShowUnique(Company company)
        {
            var window = UIManager.Current.FindWindow<CompanyWindow>(x => x.Company == company);
            if (window == null)
            {
                window = UIManager.Current.CreateWindow<CompanyWindow>(FitWindowStrategy.Tile);
                window.Initialize(company);
            }

            window.ShowOrHighlight();

            return window;
        }

        public void UpgradeHeadquarters()
        {
            if (Ugrading)
            {
                return;
            }

            StartCoroutine(StartUpgradeSequence());
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            Width = 350f;
            Title = S.Headquarters;
            _content = Instantiate(R.Game.UI.CompanyWindow.CompanyWindowContent, ContentContainer);
        }

        protected internal override void OnClose()
        {
            // Headquarters is null here when the company has none, and in that case OnShow never
            // subscribed.
            if (Company.Headquarters != null)
            {
                Company.Headquarters.Removing -= OnHeadquartersRemoved;
            }

            base.OnClose();
        }

        /// <summary>
        /// Runs on every show, so the Removing handler is first dropped, then added, and is held
        /// once however often the window is shown.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            _content.OnShow();

            if (Company.Headquarters != null)
            {
                Company.Headquarters.Removing -= OnHeadquartersRemoved;
                Company.Headquarters.Removing += OnHeadquartersRemoved;

                if (_locateButton == null)
                {
                    // Created once and then kept. A window first shown without a headquarters gets
                    // the button on a later show, once one exists.
                    _locateButton = WindowControlsHelper.AddLocateButton(TitleElement.transform, Locate);
                    _locateButton.transform.SetAsFirstSibling();
                }
            }
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            Company.HeadquartersFlag = false;
        }

        /// <summary>
        /// Called by ShowUnique after CreateWindow; it uses _content, which InitializeFrame
        /// creates.
        /// </summary>
        private void Initialize(Company company)
        {
            Company = company;
            _content.Initialize(this);
        }

        private void Locate()
        {
            GameCameraViewHelper.TryGoTo(Company.Headquarters, 70f);
        }

        private void OnHeadquartersRemoved(Building building)
        {
            Company.Headquarters.Removing -= OnHeadquartersRemoved;
            Close();
        }

        private IEnumerator StartUpgradeSequence()
        {
            Ugrading = true;

            Locate();

            var start = Time.unscaledTime;
            // Waits for the camera in unscaled time, so a paused or slowed game does not stretch
            // the wait. The loop ends when the target is reached or after one second, whichever
            // comes first.
            while (!GameCameraView.Current.IsTargetReached() && Time.unscaledTime - start < 1)
            {
                yield return null;
            }

            Company.Headquarters.Upgrade();
            Manager<SoundManager>.Current.PlayOnce(Company.Headquarters.DemolishSound);

            // The using block disposes the positions after dust has been emitted at each one, at
            // the headquarters' height.
            using (var positions = Company.Headquarters.TakeXzPositions())
            {
                foreach (var position in positions)
                {
                    LazyManager<ParticleManager>.Current.EmitBuildDust(position.WithY(Company.Headquarters.Position.Y));
                }
            }

            _content.OnHeadquatersUpgraded();

            Ugrading = false;
        }
    }
}

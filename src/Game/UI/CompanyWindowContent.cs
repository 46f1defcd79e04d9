/*
 * Switches the company window's content between a placeholder, shown while the company has no
 * headquarters, and the header and body, shown once it has one. The footer shows in both states.
 * CompanyWindow calls Initialize once, OnShow on every show and OnHeadquatersUpgraded after an
 * upgrade, and this class passes each call on to its parts.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class CompanyWindowContent : MonoBehaviour
    {
        private CompanyWindow _window;
        private Transform _placeholder;
        private CompanyWindowHeader _header;
        private CompanyWindowBody _body;
        private CompanyWindowFooter _footer;
        private bool _headerAndBodyInitialized;

        public void Initialize(CompanyWindow window)
        {
            _window = window;
            _placeholder = transform.Find("Placeholder");
            _header = transform.Find<CompanyWindowHeader>("Header");
            _body = transform.Find<CompanyWindowBody>("Body");
            _footer = transform.Find<CompanyWindowFooter>("Footer");
            // Only the footer is set up here, because the header's Initialize reads the
            // headquarters' city and so cannot run before a headquarters exists.
            _footer.Initialize(_window);

            transform.Find<Text>("Placeholder/Text1").text = S.HeadquartersPlaceholder1;
            transform.Find<Text>("Placeholder/Text2").text = S.HeadquartersPlaceholder2;
            transform.Find<Text>("Placeholder/Text3").text = S.HeadquartersPlaceholder3;
        }

        public void OnShow()
        {
            if (_window.Company.Headquarters != null)
            {
                _placeholder.SetActive(false);
                _header.SetActive(true);
                _body.SetActive(true);

                // Initialized only on the first show with a headquarters, so their company event
                // subscriptions are made once.
                if (!_headerAndBodyInitialized)
                {
                    _header.Initialize(_window);
                    _body.Initialize(_window);
                    _headerAndBodyInitialized = true;
                }
            }
            else
            {
                _placeholder.SetActive(true);
                _header.SetActive(false);
                _body.SetActive(false);
            }

            // Refreshes the footer at once, so its button shows build or upgrade without waiting
            // for the footer's own timed Update.
            _footer.Invalidate();
        }

        public void OnHeadquatersUpgraded()
        {
            _header.OnHeadquatersUpgraded();
            _body.OnHeadquatersUpgraded();
            _footer.OnHeadquarterUpgraded();
        }
    }
}

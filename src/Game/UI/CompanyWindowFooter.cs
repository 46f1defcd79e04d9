/*
 * Drives the company window's footer button, which builds a headquarters when none exists and
 * upgrades it otherwise. Invalidate sets the button's state, colors, label and tooltip from the
 * headquarters, the company value and the window's Ugrading flag. It runs on every window show, on
 * company color changes, after button clicks and upgrades, and in Update whenever
 * TimeHelper.OncePerUnscaledTime(1) allows.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Tools.Builder;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class CompanyWindowFooter : MonoBehaviour
    {
        private Button _button;
        private Graphic _buttonGraphic;
        private Text _buttonText;
        private TooltipTarget _buttonTooltipTarget;
        private CompanyWindow _window;

        public void Initialize(CompanyWindow window)
        {
            _window = window;
            _button = transform.Find<Button>("Button");
            _button.onClick.AddListener(OnButtonClick);
            _buttonTooltipTarget = Tooltip.For(_button, string.Empty);
            _buttonGraphic = transform.Find<Graphic>("Button");
            _buttonText = transform.Find<Text>("Text");

            Company.Current.ColorChanged += Invalidate;
            // The handler is removed on close, so color changes after the window closes no longer
            // reach this footer.
            window.Closed += () => Company.Current.ColorChanged -= Invalidate;
        }

        public void Invalidate()
        {
            // The button is enabled for building when there is no headquarters, or for upgrading
            // when CanUpgrade is true and no upgrade is running. An enabled button takes the
            // company color and its contrast color.
            if (_window.Company.Headquarters == null || (_window.Company.Headquarters.CanUpgrade() && !_window.Ugrading))
            {
                _button.interactable = true;
                _buttonGraphic.color = Company.Current.Color;
                _buttonText.color = Company.Current.ContrastColor;
                _buttonText.text = _window.Company.Headquarters == null ? S.HeadquartersBuild : S.HeadquartersUpgrade;
                _buttonTooltipTarget.enabled = false;
            }
            else
            {
                _button.interactable = false;
                _buttonGraphic.color = UIColors.PrimaryActionButton.Disabled.Background;
                _buttonText.color = UIColors.PrimaryActionButton.Disabled.Foreground;

                // During an upgrade only the plain upgrade label shows. Otherwise the label states
                // the value needed for the next level.
                if (_window.Ugrading)
                {
                    _buttonText.text = S.HeadquartersUpgrade;
                    _buttonTooltipTarget.enabled = false;
                }
                else
                {
                    var necessaryValue = _window.Company.Headquarters.GetCompanyValue(_window.Company.Headquarters.Level + 1);
                    // Clamped at zero: if the next level needs 5,000,000 and the company is worth
                    // 3,200,000, the tooltip shows 1,800,000, and a company worth more shows 0.
                    var remainingValue = Math.Max(necessaryValue - _window.Company.Value, 0);
                    _buttonText.text = $"{S.HeadquartersUpgrade} - {S.HeadquartersUpgradeValueRequired.Format(StringHelper.Boldify(UIFormat.Money.Convert(necessaryValue).Simplify()))}";
                    _buttonTooltipTarget.enabled = true;
                    _buttonTooltipTarget.Text = S.RemainingCompanyValueTooltip.Format(StringHelper.Boldify(UIFormat.Money.Convert(remainingValue).Simplify()));
                }
            }
        }

        public void OnHeadquarterUpgraded()
        {
            Invalidate();
        }

        private void OnButtonClick()
        {
            if (_window.Company.Headquarters == null)
            {
                var recipes = Manager<AssetLibrary>.Current.GetAll<QuateRel.Buildings.Headquarters>();
                // With exactly one headquarters asset, its builder tool starts directly. With any
                // other count, including zero, the chooser window opens instead.
                if (recipes.Count == 1)
                {
                    UIManager.Current.SetTool(new HeadquartersBuilderTool((HeadquartersRecipe)LazyManager<BuildingRecipeManager>.Current.Get(recipes[0].AssetId)));
                }
                else
                {
                    HeadquarterBuilderWindow.Create().Show();
                }

                _window.Hide();
            }
            else if (_window.Company.Headquarters.CanUpgrade())
            {
                _window.UpgradeHeadquarters();
                // StartCoroutine runs the sequence up to its first yield at once, so Ugrading is
                // already true here and the button turns disabled straight away.
                Invalidate();
            }
        }

        private void Update()
        {
            if (TimeHelper.OncePerUnscaledTime(1))
            {
                Invalidate();
            }
        }
    }
}

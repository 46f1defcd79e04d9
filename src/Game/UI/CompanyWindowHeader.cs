/*
 * Shows the company's name, color, thumbnail, headquarters city, value, money and loan at the top
 * of the company window, and lets the name and color be edited. Initialize finds the elements,
 * draws everything once and subscribes to the current company's name and color events. When the
 * window closes, it removes those handlers and closes any open color picker. Value, money and loan
 * do not follow events; Update redraws them whenever TimeHelper.OncePerUnscaledTime(1) allows.
 * Apart from the city name, which comes from window.Company, every value is read from
 * Company.Current.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class CompanyWindowHeader : MonoBehaviour
    {
        private Graphic _colorGraphic;
        private GridPickerEx _colorPicker;
        private Transform _loanGroup;
        private Text _loanText;
        private Text _moneyText;
        private Text _nameText;
        private Image _thumb;
        private Text _valueText;

        public void Initialize(CompanyWindow window)
        {
            _thumb = transform.Find<Image>("Thumb");
            _nameText = transform.Find<Text>("CompanyNameColorCity/CompanyNameColor/Name/Mask/Text");
            _colorGraphic = transform.Find<Text>("CompanyNameColorCity/CompanyNameColor/Color/Text");
            transform.Find<Button>("CompanyNameColorCity/CompanyNameColor/Name").onClick.AddListener(OnNameClick);
            transform.Find<Button>("CompanyNameColorCity/CompanyNameColor/Color").onClick.AddListener(OnColorClick);
            // Reads Headquarters.City, so Initialize may run only once the company has a
            // headquarters. The city name is written here once and never refreshed.
            transform.Find<Text>("CompanyNameColorCity/City/Text").text = window.Company.Headquarters.City.Name;
            _valueText = transform.Find<Text>("CompanyValue/Value");
            _moneyText = transform.Find<Text>("MoneyLoan/Money/Value");
            _loanGroup = transform.Find("MoneyLoan/Loan");
            _loanText = _loanGroup.Find<Text>("Value");
            transform.Find<Text>("MoneyLoan/Loan/Header").text = S.HeadquartersLoan.ToUpper();
            transform.Find<Text>("MoneyLoan/Money/Header").text = S.HeadquartersMoney.ToUpper();
            transform.Find<Text>("CompanyValue/Header").text = S.HeadquartersValue.ToUpper();

            InvalidateThumb();
            InvalidateName();
            InvalidateColor();
            Invalidate();

            Company.Current.NameChanged += InvalidateName;
            Company.Current.ColorChanged += InvalidateColor;
            window.Closed += () =>
            {
                Company.Current.NameChanged -= InvalidateName;
                Company.Current.ColorChanged -= InvalidateColor;
                _colorPicker?.Close();
            };
        }

        public void OnHeadquatersUpgraded()
        {
            InvalidateThumb();
        }

        private void Invalidate()
        {
            _valueText.text = UIFormat.Money.Format(Company.Current.Value);

            _moneyText.text = UIFormat.Money.Format(Company.Current.Money);
            // Zero money counts as negative here: only an amount above 0 gets the money color.
            _moneyText.color = Company.Current.Money > 0 ? UIColors.Solid.MoneyText : UIColors.Solid.NegativeText;

            // The loan row is hidden entirely when the loan is 0 or less.
            if (Company.Current.Loan > 0)
            {
                _loanText.text = UIFormat.Money.Format(Company.Current.Loan);
                _loanGroup.SetActive(true);
            }
            else
            {
                _loanGroup.SetActive(false);
            }
        }

        private void InvalidateColor()
        {
            _colorGraphic.color = Company.Current.Color;

            // A color change also requests the thumbnail again, through the same icon call used
            // after an upgrade.
            InvalidateThumb();
        }

        private void InvalidateName()
        {
            _nameText.text = Company.Current.Name;
        }

        private void InvalidateThumb()
        {
            var hq = Company.Current.Headquarters;
            // Assumes a headquarters exists, as Initialize does.
            _thumb.sprite = LazyManager<IconRenderer>.Current.GetBuildingIcon(hq.AssetId, hq.LiveryName);
        }

        private void OnColorClick()
        {
            // Colors are listed in order of hue, highest first, and picking one assigns
            // Company.Current.Color directly.
            var colorPicker = GridPickerHelper.PickColor(
                Helper.PredefinedCompanyColors.OrderByDescending(x => new HSV(x).H).ToArray(),
                x => Company.Current.Color = x,
                Company.Current.Color);

            // The reference is kept only while the picker is open, so the window's Closed handler
            // can close it and otherwise finds null.
            colorPicker.Closed += () => _colorPicker = null;
            _colorPicker = colorPicker;
        }

        private void OnNameClick()
        {
            InputDialog.ShowFor(S.ChooseName, Company.Current.Name, newName =>
            {
                // Empty or whitespace input is ignored, and the old name stays.
                if (!string.IsNullOrWhiteSpace(newName))
                {
                    Company.Current.Name = newName;
                }
            });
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

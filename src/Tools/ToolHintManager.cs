/*
 * Builds and shows cost and message tooltips at a world position for the build tools. Info and
 * Error return a ToolHintBuilder bound to one shared tooltip, and Error also applies the negative
 * color. The Show and ShowError variants build a hint and show it at once. Prices pass through
 * GetPriceString, so a negative value reads as a refund, and two messages are joined by
 * GetMessageString. Float drives a second, floating tooltip, and both tooltips exist only after
 * OnInitialize has created them.
 */
using UnityEngine;
using QuateRel.Game.UI;
using QuateRel.UI;

namespace QuateRel.Tools
{
	public class ToolHintManager : LazyManager<ToolHintManager>
	{
		public ToolHintBuilder Error(Vector3 position, string message, string message2 = null)
		{
			return new ToolHintBuilder(_toolHint, position, GetMessageString(message, message2)).SetColor(_negativeColor);
		}

		public ToolHintBuilder Error(Vector3 position, double price, string message)
		{
			return new ToolHintBuilder(_toolHint, position, GetMessageString(GetPriceString(price), message)).SetColor(_negativeColor);
		}

		public void Float(Vector3 position, double price)
		{
			// A negative price is money coming back, so its absolute value is shown with a plus
			// sign; e.g. -25 becomes "+" followed by the formatted 25.
			var message = price < 0
				? "+" + UIFormat.Money.Format(-price)
				: UIFormat.Money.Format(price);

			_floatingToolHint.SetPosition(position, true);
			// A cost (price zero or more) takes the negative color and a refund takes the money
			// color.
			_floatingToolHint.SetMessage(message, price >= 0
				? _negativeColor
				: _positiveColor);
			_floatingToolHint.Show();

			_floatingToolHint.Hide();
		}

		public void Hide()
		{
			_toolHint.Hide();
		}

		public ToolHintBuilder Info(Vector3 position, string message, string message2 = null)
		{
			return new ToolHintBuilder(_toolHint, position, GetMessageString(message, message2));
		}

		public ToolHintBuilder Info(Vector3 position, double price, string message)
		{
			return new ToolHintBuilder(_toolHint, position, GetMessageString(GetPriceString(price), message));
		}

		public void Show(Vector3 position, string message, string message2 = null)
		{
			Info(position, message, message2).Show();
		}

		public void Show(Vector3 position, double price, string message = null)
		{
			// The price text becomes the first message, so a given message is appended after it in
			// lower case.
			Info(position, GetPriceString(price), message).Show();
		}

		public void ShowError(Vector3 position, string message, string message2 = null)
		{
			Error(position, message, message2).Show();
		}

		public void ShowError(Vector3 position, double price, string message = null)
		{
			Error(position, GetPriceString(price), message).Show();
		}

		public void ShowLegacy(Vector3 position, double price)
		{
			var priceText = GetPriceString(price);
			_toolHint.SetPosition(position, false);
			// Passes both the raw price and its text; the second text appends the lowered
			// not-enough-money string to the price.
			_toolHint.SetMessageLegacy(price, priceText, priceText + " - " + S.NotEnoughMoney.ToString().ToLower(), ColorHelper.FromHexString("ffffffe6"), _negativeColor);
			_toolHint.Show();
		}

		protected override void OnInitialize()
		{
			// Both tooltips stay null until this runs, and every other method uses one of them.
			_toolHint = CostTooltip.Create();
			_floatingToolHint = CostTooltip.Create(isFloating: true);
		}

		private string GetMessageString(string message, string message2)
		{
			// Example: "Cost 10" and "Blocked" join as "Cost 10 - blocked"; with one null the
			// other is returned unchanged, and with both null the result is null.
			if (message != null && message2 != null)
			{
				return $"{message} - {message2.ToLower()}";
			}

			return message ?? message2;
		}

		private string GetPriceString(double price)
		{
			// A negative price is a refund: its absolute value is formatted and inserted into the
			// S.Refund format string.
			if (price < 0)
			{
				return string.Format(S.Refund, UIFormat.Money.Format(-price));
			}

			return UIFormat.Money.Format(price);
		}

		private readonly Color _negativeColor = ColorHelper.FromHexString("ff3c13");
		private readonly Color _positiveColor = GameColors.MoneyColor;

		private CostTooltip _floatingToolHint;
		private CostTooltip _toolHint;
	}
}

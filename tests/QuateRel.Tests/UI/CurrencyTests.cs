/*
 * Checks Currency conversion, rounding, the sign-specific format strings and the shortened forms.
 * It also checks that Money.Format reads whatever currency the asset library holds, which a
 * main-menu reload replaces.
 */
using QuateRel.Game.UI.Formatting;
using UIFormat;
using Xunit;

namespace QuateRel.Tests.UI {
	[Collection("Engine")]
	public class CurrencyTests {
		[Fact]
		public void MoneyIsConvertedRoundedAndShownInTheSignsFormat() {
			Engine.MainMenu();
			var euro = new Currency { ExchangeRate = 0.5, PositiveFormat = "{0} €", NegativeFormat = "({0} €)" };
			// 3 × 0.5 = 1.5 rounds up to 2.
			Assert.Equal(2, euro.Convert(3));
			// 2467 × 0.5 = 1233.5, which rounds to 1,234.
			Assert.Equal("1,234 €", euro.Format(2467));
			Assert.Equal("(1,234 €)", euro.Format(-2467));
			Assert.Equal("0 €", euro.Format(0));
			// 5e12 × 0.5 = 2.5e12, shown as 2500B.
			Assert.Equal("2500B €", euro.Format(5e12));
			Assert.Equal("∞ €", euro.Format(double.PositiveInfinity));
			Assert.Equal("(1.2K €)", euro.SimplifyFormat(-2467));
		}

		[Fact]
		public void MoneyReadsTheCurrencyTheAssetsHoldAfterAReload() {
			// The loaded dollar patched as the pound patch pack does; the reloaded assets hold a fresh one.
			Engine.MainMenu();
			Manager<AssetLibrary>.Current.Get<Currency>("base/usd.currency").PositiveFormat = "£{0}";
			Assert.Equal("£1,000", Money.Format(1000));
			// Reloading the main menu replaces the assets, so the edit to the pound format is
			// gone.
			Engine.MainMenu();
			Assert.Equal("$1,000", Money.Format(1000));
		}
	}
}

/*
 * Splits CSV text into rows of fields; a quoted field keeps commas, newlines and doubled quotes as
 * one quote, and a trailing line break yields a last row holding one empty field.
 */
using QuateRel.AssetLoading;
using Xunit;

namespace QuateRel.Tests.AssetLoading {
	public class CSVImporterTests {
		[Fact]
		public void QuotesKeepCommasNewlinesAndDoubledQuotes() {
			var rows = CSVImporter.Import("key,text\r\nhello,\"Hi, \"\"you\"\"\nthere\"\r\n");
			Assert.Equal(3, rows.Count);
			Assert.Equal(new[] { "key", "text" }, rows[0]);
			Assert.Equal(new[] { "hello", "Hi, \"you\"\nthere" }, rows[1]);
			Assert.Equal(new[] { "" }, rows[2]);

			Assert.Equal(new[] { "a", "", "" }, CSVImporter.Import("a,,")[0]);
		}
	}
}

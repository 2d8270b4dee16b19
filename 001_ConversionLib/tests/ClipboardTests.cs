/*
 * Checks the clipboard splitter: quoted comma cells keep their commas and doubled quotes, a final
 * comma adds an empty cell, empty text gives null, and blank tab-text lines are dropped.
 */
using ResponseConverter;
using Xunit;

namespace ConversionLib.Tests
{
    public class ClipboardTests
    {
        [Fact]
        public void ClipboardText_SplitsIntoRowsOfCells()
        {
            Assert.Equal(new[] { "1.234,50", "REF,1", "say \"hi\"", "" }, CsvHelper.ParseLineCommaSeparated("\"1.234,50\",\"REF,1\",\"say \"\"hi\"\"\","));
            Assert.Null(CsvHelper.ParseLineCommaSeparated(""));
            Assert.Equal(new[] { new[] { "20", "REF001" }, new[] { "15,05", "REF002" } }, CsvHelper.ParseText("20\tREF001\r\n\r\n15,05\tREF002\r\n"));
        }
    }
}

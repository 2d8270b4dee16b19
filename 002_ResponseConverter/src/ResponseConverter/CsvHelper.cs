using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ResponseConverter
{
    /// <summary>
    /// Splits clipboard text into rows of cells.
    /// </summary>
    public static class CsvHelper
    {
        /// <summary>
        /// Cells of one comma-separated line; a quoted cell may hold commas and doubled quotes.
        /// Returns null for a line with no cells.
        /// </summary>
        public static string[] ParseLineCommaSeparated(string line)
        {
            if (string.IsNullOrEmpty(line))
                return null;
            var cells = new List<string>();
            var cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                if (quoted && line[i] == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    cell.Append(line[++i]);
                else if (line[i] == '"')
                    quoted = !quoted;
                else if (line[i] == ',' && !quoted)
                {
                    cells.Add(cell.ToString());
                    cell.Clear();
                }
                else
                    cell.Append(line[i]);
            }
            cells.Add(cell.ToString());
            return cells.ToArray();
        }

        /// <summary>
        /// One row per non-empty line, with tab-separated cells.
        /// </summary>
        public static List<string[]> ParseText(string text)
        {
            return text.Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split('\t')).ToList();
        }
    }
}

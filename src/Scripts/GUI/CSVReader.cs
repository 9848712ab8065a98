/*
 * Reads a CSV text asset in Awake into grid, indexed [column, line]. SplitCsvGrid splits the text
 * into lines, each by SplitCsvLine, and pads rows shorter than the widest with empty strings.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSVReader : MonoBehaviour {
    public TextAsset csvFile;

    // grid[column, line]: a column per language, named on line 0.
    public string[,] grid;

    void Awake() {
        grid = SplitCsvGrid(csvFile.text);
    }

    public static string[,] SplitCsvGrid(string csvText) {
        // \r\n becomes \n first so no \r is left on a line's last field; a trailing newline gives
        // a last row of one empty field.
        string[] lines = csvText.Replace("\r\n", "\n").Split('\n');
        List<string[]> rows = new List<string[]>();
        int width = 0;
        foreach (string line in lines) {
            string[] row = SplitCsvLine(line);
            width = Mathf.Max(width, row.Length);
            rows.Add(row);
        }

        string[,] result = new string[width, rows.Count];
        for (int y = 0; y < rows.Count; y++) {
            for (int x = 0; x < width; x++) {
                // Example: lines a,b,c and d give width 3, and cells [1,1] and [2,1] are empty.
                result[x, y] = x < rows[y].Length ? rows[y][x] : string.Empty;
            }
        }
        return result;
    }

    // A field in quotes may hold commas; "" in it stands for one quote.
    public static string[] SplitCsvLine(string line) {
        List<string> fields = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++) {
            char c = line[i];
            if (quoted) {
                // Example: x,"a ""b"", c" gives x and a "b", c.
                if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') {
                    field.Append('"');
                    i++;
                } else if (c == '"') {
                    quoted = false;
                } else {
                    field.Append(c);
                }
            } else if (c == '"') {
                quoted = true;
            } else if (c == ',') {
                fields.Add(field.ToString());
                // Clears the builder for the next field.
                field.Length = 0;
            } else {
                field.Append(c);
            }
        }
        // The last field is added after the loop, so an empty line gives one empty field and a
        // trailing comma a final empty one.
        fields.Add(field.ToString());
        return fields.ToArray();
    }
}

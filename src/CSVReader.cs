using System.Collections.Generic;
using System.Text;

// Reads a CSV text asset (a level template or a stars file) into a grid indexed [column, row], with one spare
// column and row, so that GetUpperBound(0) is the number of columns and GetUpperBound(1) the number of lines.
public class CSVReader {

	public static string[,] readCSV (string text) {
		string[] lines = text.TrimEnd ('\r', '\n').Split ('\n');
		List<string[]> rows = new List<string[]> ();
		int width = 0;
		foreach (string line in lines) {
			string[] cells = splitLine (line.TrimEnd ('\r'));
			rows.Add (cells);
			if (cells.Length > width) width = cells.Length;
		}

		string[,] grid = new string[width + 1, rows.Count + 1];
		for (int y = 0; y < rows.Count; y++) {
			for (int x = 0; x < rows [y].Length; x++) {
				grid [x, y] = rows [y] [x].Trim ();
			}
		}
		return grid;
	}

	// Splits a line on commas; a quoted cell may hold commas and doubled quotes.
	static string[] splitLine (string line) {
		List<string> cells = new List<string> ();
		StringBuilder cell = new StringBuilder ();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++) {
			char c = line [i];
			if (quoted) {
				if (c == '"' && i + 1 < line.Length && line [i + 1] == '"') { cell.Append ('"'); i++; }
				else if (c == '"') quoted = false;
				else cell.Append (c);
			} else if (c == '"') {
				quoted = true;
			} else if (c == ',') {
				cells.Add (cell.ToString ());
				cell.Length = 0;
			} else {
				cell.Append (c);
			}
		}
		cells.Add (cell.ToString ());
		return cells.ToArray ();
	}
}

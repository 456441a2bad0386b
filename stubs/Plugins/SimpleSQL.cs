// Stand-in for SimpleSQL: loads the item table shipped as a CSV file into an in-memory SQLite database and hands queries to sqlite-net.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace SimpleSQL
{
	public class SimpleSQLManager : MonoBehaviour
	{
		/// <summary>The table file, relative to the program folder; the table is named after the file (data/Item_cloth.csv -> Item_cloth).
		/// First line: column names; the first column is the INTEGER PRIMARY KEY. A column is INTEGER when all its values are whole
		/// numbers, REAL when all are numbers, else TEXT; an empty numeric cell is NULL. Quote cells holding commas ("a,b"; "" for ").</summary>
		public string databaseFile = "data/Item_cloth.csv";
		SQLite.SQLiteConnection db;

		public SQLite.TableQuery<T> Table<T>() where T : new() { return Open().Table<T>(); }

		public void Close()
		{
			if (db != null) db.Close();
			db = null;
		}

		void OnDestroy() { Close(); }

		SQLite.SQLiteConnection Open()
		{
			if (db != null) return db;
			string path = Path.Combine(AppContext.BaseDirectory, databaseFile);
			List<string[]> rows = File.ReadAllLines(path).Where(l => l.Trim().Length > 0).Select(SplitCsv).ToList();
			string[] head = rows[0];
			var data = rows.Skip(1).ToList();
			string[] types = head.Select((h, c) =>
				data.All(r => Cell(r, c) == "" || long.TryParse(Cell(r, c), NumberStyles.Integer, CultureInfo.InvariantCulture, out _)) ? "INTEGER"
				: data.All(r => Cell(r, c) == "" || double.TryParse(Cell(r, c), NumberStyles.Float, CultureInfo.InvariantCulture, out _)) ? "REAL" : "TEXT").ToArray();
			string table = "\"" + Path.GetFileNameWithoutExtension(databaseFile) + "\"";
			db = new SQLite.SQLiteConnection(":memory:");
			db.Execute("CREATE TABLE " + table + " (" + string.Join(", ", head.Select((h, c) => "\"" + h + "\" " + types[c] + (c == 0 ? " PRIMARY KEY" : ""))) + ")");
			string insert = "INSERT INTO " + table + " VALUES (" + string.Join(",", head.Select(h => "?")) + ")";
			db.RunInTransaction(() =>
			{
				foreach (string[] r in data)
					db.Execute(insert, head.Select((h, c) => Value(Cell(r, c), types[c])).ToArray());
			});
			return db;
		}

		static string Cell(string[] row, int c) { return c < row.Length ? row[c] : ""; }

		static object Value(string s, string type)
		{
			if (type == "TEXT") return s;
			if (s == "") return null;
			if (type == "INTEGER") return long.Parse(s, CultureInfo.InvariantCulture);
			return double.Parse(s, CultureInfo.InvariantCulture);
		}

		static string[] SplitCsv(string line)
		{
			var cells = new List<string>();
			var cell = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char ch = line[i];
				if (quoted && ch == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
				else if (ch == '"') quoted = !quoted;
				else if (ch == ',' && !quoted) { cells.Add(cell.ToString()); cell.Clear(); }
				else cell.Append(ch);
			}
			cells.Add(cell.ToString());
			return cells.ToArray();
		}
	}
}

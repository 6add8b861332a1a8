/*
 * Base class for one parsed table row. Read stores the file name, row number, column names and
 * split cells, then calls the subclass readImpl. readImpl pulls cells left to right through
 * readInt, readFloat and readLocalString. A cursor advances one cell per call, and a missing or
 * unparsable cell raises a FormatException that names the file, row and column.
 */
using System;
using System.Globalization;

namespace LocalModels
{
	/// <summary>
	/// 表的一行: readImpl 按列的顺序逐个读取单元格
	/// </summary>
	public abstract class LocalBean : BeanBuilder
	{
		private string file;

		private int line;

		private string[] columns;

		private string[] cells;

		private int next;

		// 填充这一行 (line 为文件中的行号, 从 1 起, 第 1 行为列名)
		internal void Read(string file, int line, string[] columns, string[] cells)
		{
			this.file = file;
			this.line = line;
			this.columns = columns;
			this.cells = cells;
			this.next = 0;
			this.readImpl();
		}

		protected abstract bool readImpl();

		protected int readInt()
		{
			int value;
			string cell = this.nextCell();
			if (!int.TryParse(cell, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
				throw this.malformed(cell, "an int");
			return value;
		}

		protected float readFloat()
		{
			float value;
			string cell = this.nextCell();
			// Invariant culture keeps the dot as the decimal separator, so 1.5 parses the same in
			// any device locale.
			if (!float.TryParse(cell, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				throw this.malformed(cell, "a number");
			return value;
		}

		protected string readLocalString()
		{
			return this.nextCell();
		}

		private string nextCell()
		{
			if (this.next >= this.cells.Length)
			{
				// Advanced even on failure so that malformed reports the missing column; with 3
				// cells, a fourth read names columns[3], or #4 if there is no such header.
				this.next++;
				throw this.malformed(null, "there");
			}
			return this.cells[this.next++];
		}

		// 报告文件, 行号与列名 (当前单元格为 next - 1)
		private FormatException malformed(string cell, string what)
		{
			int column = this.next - 1;
			string name = column < this.columns.Length ? this.columns[column] : "#" + (column + 1);
			return new FormatException("LocalData/" + this.file + ".txt row " + this.line + ", column " + name + ": "
				+ (cell == null ? "the cell" : "'" + cell + "'") + " is not " + what);
		}
	}
}

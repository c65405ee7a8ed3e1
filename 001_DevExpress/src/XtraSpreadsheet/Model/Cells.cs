// Plain in-memory stand-in for the spreadsheet engine's cells, cell styles and cell ranges.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraSpreadsheet.Model {
	#region ICell
	public interface ICell {
		CellStyleBase Style { get; set; }
	}
	#endregion
	#region Cell
	public class Cell : ICell {
		public Cell(CellStyleBase style) {
			Style = style;
		}
		public CellStyleBase Style { get; set; }
	}
	#endregion
	#region CellStyleBase
	public class CellStyleBase {
		public CellStyleBase(string name) {
			Name = name;
		}
		public string Name { get; private set; }
		public override string ToString() {
			return Name;
		}
	}
	#endregion
	#region IFormatModifier<T>
	public interface IFormatModifier<T> {
		void ApplyFormat(ICell cell, T value);
	}
	#endregion
	#region FormatCellStyleModifier
	public class FormatCellStyleModifier : IFormatModifier<CellStyleBase> {
		public void ApplyFormat(ICell cell, CellStyleBase value) {
			cell.Style = value;
		}
	}
	#endregion
	#region CellRangeBase
	/// <summary>
	/// A set of cells made of rectangular areas.
	/// </summary>
	public abstract class CellRangeBase {
		public abstract IEnumerable<CellRange> Areas { get; }
		/// <summary>
		/// What is left of this range once the other range's cells are taken out; null when no cell
		/// is left.
		/// </summary>
		public CellRangeBase Exclude(CellRangeBase other) {
			List<CellRange> left = Areas.ToList();
			foreach(CellRange cut in other.Areas)
				left = left.SelectMany(area => area.Exclude(cut)).ToList();
			if(left.Count == 0)
				return null;
			return left.Count == 1 ? (CellRangeBase)left[0] : new CellUnion(left);
		}
		public override string ToString() {
			return string.Join(",", Areas.Select(area => area.ToString()));
		}
	}
	#endregion
	#region CellRange
	/// <summary>
	/// A rectangle of cells, from its left column and top row to its right column and bottom row
	/// (zero-based, inclusive).
	/// </summary>
	public class CellRange : CellRangeBase {
		public CellRange(int left, int top, int right, int bottom) {
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}
		public int Left { get; private set; }
		public int Top { get; private set; }
		public int Right { get; private set; }
		public int Bottom { get; private set; }
		public override IEnumerable<CellRange> Areas { get { yield return this; } }
		/// <summary>
		/// The parts of this rectangle outside the cut: the bands above and below it, then the parts
		/// left and right of it.
		/// </summary>
		internal IEnumerable<CellRange> Exclude(CellRange cut) {
			int left = Math.Max(Left, cut.Left);
			int top = Math.Max(Top, cut.Top);
			int right = Math.Min(Right, cut.Right);
			int bottom = Math.Min(Bottom, cut.Bottom);
			if(left > right || top > bottom) {
				yield return this;
				yield break;
			}
			if(Top < top)
				yield return new CellRange(Left, Top, Right, top - 1);
			if(bottom < Bottom)
				yield return new CellRange(Left, bottom + 1, Right, Bottom);
			if(Left < left)
				yield return new CellRange(Left, top, left - 1, bottom);
			if(right < Right)
				yield return new CellRange(right + 1, top, Right, bottom);
		}
		public override string ToString() {
			string topLeft = CellName(Left, Top);
			return Left == Right && Top == Bottom ? topLeft : topLeft + ":" + CellName(Right, Bottom);
		}
		static string CellName(int column, int row) {
			string name = string.Empty;
			for(int index = column + 1; index > 0; index = (index - 1) / 26)
				name = (char)('A' + (index - 1) % 26) + name;
			return name + (row + 1);
		}
	}
	#endregion
	#region CellUnion
	public class CellUnion : CellRangeBase {
		readonly List<CellRange> areas;
		public CellUnion(IEnumerable<CellRange> areas) {
			this.areas = areas.ToList();
		}
		public override IEnumerable<CellRange> Areas { get { return areas; } }
	}
	#endregion
}

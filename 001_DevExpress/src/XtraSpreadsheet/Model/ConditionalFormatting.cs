// Plain in-memory stand-in for the spreadsheet engine's conditional formatting rules.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraSpreadsheet.Model {
	#region IconSetType
	public enum IconSetType {
		Arrows5,
		ArrowsGray4,
		ArrowsGray5,
		Boxes5,
		Flags3,
		Quarters5,
		Rating4,
		Rating5,
		RedToBlack4,
		Signs3,
		Stars3,
		Symbols23,
		Symbols3,
		TrafficLights13,
		TrafficLights23,
		TrafficLights4,
		Triangles3
	}
	#endregion
	#region ConditionalFormatting
	/// <summary>
	/// A rule over a range of cells.
	/// </summary>
	public abstract class ConditionalFormatting {
		protected ConditionalFormatting(CellRangeBase cellRange) {
			CellRange = cellRange;
		}
		public CellRangeBase CellRange { get; internal set; }
		public bool IsDeleted { get; private set; }
		/// <summary>
		/// The rule leaves its sheet when the document's update ends.
		/// </summary>
		public void InvalidateOrMarkDeleted() {
			IsDeleted = true;
		}
	}
	#endregion
	#region IconSetConditionalFormatting
	public class IconSetConditionalFormatting : ConditionalFormatting {
		readonly int[] thresholds;
		public IconSetConditionalFormatting(CellRangeBase cellRange, IconSetType iconSet, int[] thresholds)
			: base(cellRange) {
			IconSet = iconSet;
			this.thresholds = thresholds;
		}
		public IconSetType IconSet { get; private set; }
		/// <summary>
		/// The percent at which each icon starts.
		/// </summary>
		public IList<int> Thresholds { get { return thresholds; } }
		public int IconCount { get { return thresholds.Length; } }
	}
	#endregion
	#region ConditionalFormattingCollection
	/// <summary>
	/// The rules of a sheet; rules marked deleted are left out.
	/// </summary>
	public class ConditionalFormattingCollection : IEnumerable<ConditionalFormatting> {
		readonly List<ConditionalFormatting> items = new List<ConditionalFormatting>();
		public void Add(ConditionalFormatting item) {
			items.Add(item);
		}
		/// <summary>
		/// Takes the range's cells out of every rule; a rule left with no cells is marked deleted.
		/// </summary>
		public void SubtractCellRange(CellRangeBase range) {
			foreach(ConditionalFormatting item in this.ToList()) {
				CellRangeBase left = item.CellRange.Exclude(range);
				if(left == null)
					item.InvalidateOrMarkDeleted();
				else
					item.CellRange = left;
			}
		}
		internal void RemoveDeleted() {
			items.RemoveAll(item => item.IsDeleted);
		}
		public IEnumerator<ConditionalFormatting> GetEnumerator() {
			return items.Where(item => !item.IsDeleted).GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}
	#endregion
}

/*
 * Builds the command hierarchy that edits the active sheet of the control's document. Commands
 * reach the document through the control on every property read, and their menu state comes from
 * two checks in order: an editability check that sets Enabled, then a protection check that can
 * only clear it. Icon-set commands add one rule over the selection, formatting commands push the
 * state's value into every selected cell, and command groups do nothing when executed.
 */
using DevExpress.Utils.Commands;
using DevExpress.XtraSpreadsheet.Model;

namespace DevExpress.XtraSpreadsheet.Commands {
	#region SpreadsheetCommandId
	public enum SpreadsheetCommandId {
		ConditionalFormattingIconSetArrows4Grayed,
		ConditionalFormattingIconSetArrows5Colored,
		ConditionalFormattingIconSetArrows5Grayed,
		ConditionalFormattingIconSetBoxes5,
		ConditionalFormattingIconSetFlags3,
		ConditionalFormattingIconSetQuarters5,
		ConditionalFormattingIconSetRatings4,
		ConditionalFormattingIconSetRatings5,
		ConditionalFormattingIconSetRedToBlack,
		ConditionalFormattingIconSetSigns3,
		ConditionalFormattingIconSetStars3,
		ConditionalFormattingIconSetSymbols3,
		ConditionalFormattingIconSetSymbols3Circled,
		ConditionalFormattingIconSetTrafficLights3,
		ConditionalFormattingIconSetTrafficLights3Rimmed,
		ConditionalFormattingIconSetTrafficLights4,
		ConditionalFormattingIconSetTriangles3,
		ConditionalFormattingRemove,
		ConditionalFormattingRemoveCommandGroup,
		ConditionalFormattingRemoveFromSheet,
		FormatCellStyle
	}
	#endregion
	#region DocumentCapability
	/// <summary>
	/// With Default as the option, Enabled in ApplyCommandRestrictionOnEditableControl follows the
	/// extra condition alone.
	/// </summary>
	public enum DocumentCapability {
		Default
	}
	#endregion
	#region SpreadsheetCommand
	/// <summary>
	/// A command run on the control's document, with the checks its menu state is built from.
	/// </summary>
	public abstract class SpreadsheetCommand : Command {
		readonly ISpreadsheetControl control;
		protected SpreadsheetCommand(ISpreadsheetControl control) {
			this.control = control;
		}
		#region Properties
		public abstract SpreadsheetCommandId Id { get; }
		public abstract DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId MenuCaptionStringId { get; }
		public abstract DevExpress.XtraSpreadsheet.Localization.XtraSpreadsheetStringId DescriptionStringId { get; }
		public virtual string ImageName { get { return string.Empty; } }
		/// <summary>
		/// Each property reads through the control again, so a change of the document's active
		/// sheet is seen by the next call; Protection is null when there is no active sheet.
		/// </summary>
		protected internal DevExpress.XtraSpreadsheet.Internal.InnerSpreadsheetControl InnerControl { get { return control.InnerControl; } }
		protected internal DocumentModel DocumentModel { get { return InnerControl.DocumentModel; } }
		protected internal Worksheet ActiveSheet { get { return DocumentModel.ActiveSheet; } }
		protected internal WorksheetProtectionOptions Protection { get { return ActiveSheet != null ? ActiveSheet.Protection : null; } }
		#endregion
		/// <summary>
		/// The command is enabled only when the condition holds.
		/// </summary>
		protected internal void ApplyCommandRestrictionOnEditableControl(ICommandUIState state, DocumentCapability option, bool additionEnabledCondition) {
			// Overwrites Enabled either way, so it has to run before ApplyActiveSheetProtection,
			// which only ever clears the flag.
			state.Enabled = option == DocumentCapability.Default && additionEnabledCondition;
		}
		/// <summary>
		/// On a protected sheet the command stays enabled only when the protection allows it.
		/// </summary>
		protected internal void ApplyActiveSheetProtection(ICommandUIState state, bool enabledOnProtectedSheet) {
			// Never sets Enabled to true; an unprotected sheet or an allowed edit leaves the
			// earlier result in place.
			if(ActiveSheet != null && ActiveSheet.IsProtected && !enabledOnProtectedSheet)
				state.Enabled = false;
		}
	}
	#endregion
	#region SpreadsheetMenuItemSimpleCommand
	public abstract class SpreadsheetMenuItemSimpleCommand : SpreadsheetCommand {
		protected SpreadsheetMenuItemSimpleCommand(ISpreadsheetControl control)
			: base(control) {
		}
		/// <summary>
		/// The state is not used; the work is all in ExecuteCore.
		/// </summary>
		public override void ForceExecute(ICommandUIState state) {
			ExecuteCore();
		}
		protected internal abstract void ExecuteCore();
	}
	#endregion
	#region ApplyIconSetConditionalFormattingCommand
	/// <summary>
	/// Adds an icon-set rule over the selected cells, with IconsCount thresholds at equal percent
	/// steps from 0.
	/// </summary>
	public abstract class ApplyIconSetConditionalFormattingCommand : SpreadsheetMenuItemSimpleCommand {
		protected ApplyIconSetConditionalFormattingCommand(ISpreadsheetControl control)
			: base(control) {
		}
		protected abstract IconSetType IconSetType { get; }
		protected abstract int IconsCount { get; }
		protected internal override void ExecuteCore() {
			// Integer division after the multiply gives equal steps from 0: 4 icons give 0, 25,
			// 50, 75 and 3 give 0, 33, 66; an IconsCount of 0 gives an empty array.
			int[] thresholds = new int[IconsCount];
			for(int i = 0; i < IconsCount; i++)
				thresholds[i] = i * 100 / IconsCount;
			DocumentModel.BeginUpdateFromUI();
			// The finally keeps the update calls paired even if Add throws; otherwise the update
			// level stays raised and deleted rules are never dropped.
			try {
				// The rule takes the selection's current range object; SetSelection later replaces
				// that object instead of changing it, so moving the selection doesn't move the
				// rule.
				ActiveSheet.ConditionalFormattings.Add(new IconSetConditionalFormatting(ActiveSheet.Selection.AsRange(), IconSetType, thresholds));
			} finally {
				DocumentModel.EndUpdateFromUI();
			}
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// Disabled with no active sheet, while a drawing is selected, or while the cell editor
			// is open.
			ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, ActiveSheet != null && !ActiveSheet.Selection.IsDrawingSelected && !InnerControl.IsInplaceEditorActive);
			// FormatCellsLocked starts as true, so on a protected sheet the command stays enabled
			// only once that flag is cleared.
			ApplyActiveSheetProtection(state, Protection != null && !Protection.FormatCellsLocked);
		}
	}
	#endregion
	#region SpreadsheetChangeSelectedCellsFormattingCommand<T>
	/// <summary>
	/// Gives every selected cell the value that the command's state carries; the state shows the
	/// active cell's current value.
	/// </summary>
	public abstract class SpreadsheetChangeSelectedCellsFormattingCommand<T> : SpreadsheetCommand {
		protected SpreadsheetChangeSelectedCellsFormattingCommand(ISpreadsheetControl control)
			: base(control) {
		}
		protected internal abstract T GetActiveCellValue(ICell cell);
		protected abstract IFormatModifier<T> CreateFormatPropertyModifier();
		public override ICommandUIState CreateDefaultCommandUIState() {
			return new DefaultValueBasedCommandUIState<T>();
		}
		public override void ForceExecute(ICommandUIState state) {
			// Throws InvalidCastException for a state that doesn't carry a T; states from
			// CreateDefaultCommandUIState do.
			IValueBasedCommandUIState<T> valueState = (IValueBasedCommandUIState<T>)state;
			IFormatModifier<T> modifier = CreateFormatPropertyModifier();
			DocumentModel.BeginUpdateFromUI();
			try {
				// Bounds are inclusive with rows outermost: A1:B2 touches A1, B1, A2, B2, creating
				// any cell not yet stored.
				foreach(CellRange area in ActiveSheet.Selection.AsRange().Areas)
					for(int row = area.Top; row <= area.Bottom; row++)
						for(int column = area.Left; column <= area.Right; column++)
							modifier.ApplyFormat(ActiveSheet.GetCell(column, row), valueState.Value);
			} finally {
				DocumentModel.EndUpdateFromUI();
			}
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, ActiveSheet != null && !ActiveSheet.Selection.IsDrawingSelected && !InnerControl.IsInplaceEditorActive);
			ApplyActiveSheetProtection(state, Protection != null && !Protection.FormatCellsLocked);
			// A state without a value gets only the Enabled checks; the value shown comes from the
			// selection's top-left cell alone.
			IValueBasedCommandUIState<T> valueState = state as IValueBasedCommandUIState<T>;
			if(valueState != null && ActiveSheet != null)
				valueState.Value = GetActiveCellValue(ActiveSheet.Selection.ActiveCell);
		}
	}
	#endregion
}
namespace DevExpress.XtraSpreadsheet.Commands.Internal {
	#region SpreadsheetCommandGroup
	/// <summary>
	/// A menu that holds other commands; executing it does nothing by itself.
	/// </summary>
	public abstract class SpreadsheetCommandGroup : SpreadsheetCommand {
		protected SpreadsheetCommandGroup(ISpreadsheetControl control)
			: base(control) {
		}
		/// <summary>
		/// Left empty, so executing a group changes nothing.
		/// </summary>
		public override void ForceExecute(DevExpress.Utils.Commands.ICommandUIState state) {
		}
	}
	#endregion
}

/*
 * Decides what a merge field yields for null data, based on two flags. Initialize reads a
 * per-field switch from the field instructions and a document-wide flag from the document model's
 * field options. GetNullValue then checks both flags through EnableEmptyFieldDataAlias.
 */
#region Using Directives

using DevExpress.XtraRichEdit.Fields;
using DevExpress.XtraRichEdit.Model;
using DevExpress.Snap.Core.Options;
#endregion

namespace DevExpress.Snap.Core.Fields {
    public class SNMergeFieldSupportsEmptyFieldDataAlias : SNMergeFieldBase {
        public static readonly string EmptyFieldDataAliasSwitch = "ef";
        public static readonly string EnableEmptyFieldDataAliasSwitch = "eef";
        private string emptyFieldDataAlias;

        private bool enableEmptyFieldDataAlias;
        private bool controlEnableEmptyFieldDataAlias;

        public string EmptyFieldDataAlias { get { return emptyFieldDataAlias; } set { emptyFieldDataAlias = value; } }
        public bool EnableEmptyFieldDataAlias {
            // True only when both the field switch and the document option are set; the setter
            // changes only the field's own flag.
            get { return enableEmptyFieldDataAlias && controlEnableEmptyFieldDataAlias; }
            set { enableEmptyFieldDataAlias = value; }
        }

        public override void Initialize(PieceTable pieceTable, InstructionCollection instructions) {
            base.Initialize(pieceTable, instructions);
            emptyFieldDataAlias = instructions.GetString(EmptyFieldDataAliasSwitch);
            enableEmptyFieldDataAlias = instructions.GetBool(EnableEmptyFieldDataAliasSwitch);
            // The cast throws InvalidCastException unless the document's FieldOptions is a
            // SnapFieldOptions.
            SnapFieldOptions fieldOpt = (SnapFieldOptions)pieceTable.DocumentModel.FieldOptions;
            controlEnableEmptyFieldDataAlias = fieldOpt.EnableEmptyFieldDataAlias;
        }

        protected override CalculatedFieldValue GetNullValue() {
            // When disabled, null data becomes empty text; otherwise CalculatedFieldValue.Null is
            // returned unchanged.
            if(!EnableEmptyFieldDataAlias)
                return new CalculatedFieldValue(string.Empty);
            return CalculatedFieldValue.Null;
        }
    }
}

#region Using Directives

using DevExpress.XtraRichEdit.Fields;
using DevExpress.XtraRichEdit.Model;
#endregion

namespace DevExpress.Snap.Core.Fields {
    /// <summary>
    /// A field that shows a value of the data source.
    /// </summary>
    public abstract class SNMergeFieldBase {
        public PieceTable PieceTable { get; private set; }
        public InstructionCollection Instructions { get; private set; }

        public virtual void Initialize(PieceTable pieceTable, InstructionCollection instructions) {
            PieceTable = pieceTable;
            Instructions = instructions;
        }

        public CalculatedFieldValue GetCalculatedValue(object dataValue) {
            if(dataValue == null)
                return GetNullValue();
            return new CalculatedFieldValue(dataValue);
        }

        protected virtual CalculatedFieldValue GetNullValue() {
            return CalculatedFieldValue.Null;
        }
    }
}

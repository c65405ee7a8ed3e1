/*
 * Turns a data value into a field result: a non-null value is wrapped as it is, and null goes to
 * GetNullValue, which gives CalculatedFieldValue.Null unless a subclass overrides it.
 */
#region Using Directives

using DevExpress.XtraRichEdit.Fields;
using DevExpress.XtraRichEdit.Model;
#endregion

namespace DevExpress.Snap.Core.Fields {
    /// <summary>
    /// A field that shows a value of the data source.
    /// </summary>
    public abstract class SNMergeFieldBase {
        public virtual void Initialize(PieceTable pieceTable, InstructionCollection instructions) {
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

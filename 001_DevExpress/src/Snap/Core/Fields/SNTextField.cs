namespace DevExpress.Snap.Core.Fields {
    /// <summary>
    /// A field that shows a data value as text.
    /// </summary>
    public class SNTextField : SNMergeFieldSupportsEmptyFieldDataAlias {
        public static readonly string FieldType = "SNTEXT";
    }
}

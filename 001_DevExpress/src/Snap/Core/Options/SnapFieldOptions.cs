namespace DevExpress.Snap.Core.Options {
    /// <summary>
    /// The field options of a report document.
    /// </summary>
    public class SnapFieldOptions : DevExpress.XtraRichEdit.FieldOptions {
        /// <summary>
        /// Lets fields with the eef switch show their alias for empty data.
        /// </summary>
        public bool EnableEmptyFieldDataAlias { get; set; }
    }
}

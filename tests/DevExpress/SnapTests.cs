/*
 * Checks the report field that shows text, in two parts. The first is the command that writes a
 * summary field into a group footer. The second is how SNTEXT fields turn null data into a null
 * value, which happens only when the field code asks for it and the document options allow it.
 * Field builds each field the way a document would: from a piece table whose document model
 * carries the options, and from the parsed field code.
 */
using System;
using DevExpress.Data;
using DevExpress.Snap.Core.Commands;
using DevExpress.Snap.Core.Fields;
using DevExpress.Snap.Core.Native;
using DevExpress.Snap.Core.Options;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Fields;
using DevExpress.XtraRichEdit.Model;
using Xunit;

namespace Tests.DevExpress {
	public class SnapTests {
		class Control : IRichEditControl {
		}

		[Fact]
		public void GroupFooterHoldsFormattedSummaryField() {
			SnapListFieldInfo list = new SnapListFieldInfo();
			// Sums Amount per Country group, shows AmountText and uses the N2 format string; the
			// footer's field code is stored under the group field name.
			new InsertGroupFooterCommand2(new Control(), list, "Country", "Amount", "AmountText", SummaryItemType.Sum, "{0:N2}").Execute();
			string code = list.GroupFooters["Country"];
			Assert.StartsWith(SNTextField.FieldType + " ", code);
			Assert.Contains("Sum", code);
			Assert.Contains("AmountText", code);
			// The format comes last, as the fmt switch followed by its quoted argument.
			Assert.EndsWith(" \\" + CalculatedFieldBase.FrameworkStringFormatSwitch + " \"{0:N2}\"", code);
		}

		static SNTextField Field(string code, FieldOptions options) {
			SNTextField field = new SNTextField();
			field.Initialize(new PieceTable(new DocumentModel(options)), new InstructionCollection(code));
			return field;
		}

		[Fact]
		public void NullDataGivesNullOnlyWithBothFlagsOn() {
			SNTextField field = Field("SNTEXT Amount \\ef \"not available\" \\eef", new SnapFieldOptions { EnableEmptyFieldDataAlias = true });
			Assert.Equal("not available", field.EmptyFieldDataAlias);
			Assert.True(field.EnableEmptyFieldDataAlias);
			// With the \eef switch present and the document option on, null data yields the shared
			// Null value, while other data such as 5 passes through unchanged.
			Assert.Same(CalculatedFieldValue.Null, field.GetCalculatedValue(null));
			Assert.Equal(5, field.GetCalculatedValue(5).Value);

			// The \ef argument may be a bare word; without \eef, or with the option off, null data
			// gives an empty string instead.
			SNTextField noSwitch = Field("SNTEXT Amount \\ef n/a", new SnapFieldOptions { EnableEmptyFieldDataAlias = true });
			Assert.Equal("n/a", noSwitch.EmptyFieldDataAlias);
			Assert.Equal(string.Empty, noSwitch.GetCalculatedValue(null).Value);
			SNTextField optionOff = Field("SNTEXT Amount \\ef n/a \\eef", new SnapFieldOptions());
			Assert.Equal(string.Empty, optionOff.GetCalculatedValue(null).Value);
		}

		[Fact]
		public void DocumentOptionIsReadAtInitializeOnly() {
			SnapFieldOptions options = new SnapFieldOptions();
			SNTextField field = Field("SNTEXT Amount \\eef", options);
			// Changing the options after Initialize has no effect until the field is initialized
			// again.
			options.EnableEmptyFieldDataAlias = true;
			Assert.False(field.EnableEmptyFieldDataAlias);
			field.Initialize(new PieceTable(new DocumentModel(options)), new InstructionCollection("SNTEXT Amount \\eef"));
			Assert.True(field.EnableEmptyFieldDataAlias);
			// Initialize expects the document's options to be SnapFieldOptions and fails with
			// InvalidCastException when given plain FieldOptions.
			Assert.Throws<InvalidCastException>(() => Field("SNTEXT Amount", new FieldOptions()));
		}
	}
}

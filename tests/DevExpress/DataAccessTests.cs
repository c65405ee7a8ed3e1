/*
 * Checks three parts of the data access wizard. The first is the table layout record, which loads
 * from a pipe-separated legacy form or from XML and saves as a Meta element. The second is its
 * truncating equality comparer, and the third is the page that hands table filters to its view and
 * back. The page tests build a Page whose Model wraps a schema of tables and views, call Begin to
 * push state into a recording View, and then call Commit to pull the view's filters back into the
 * model.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Presenters;
using DevExpress.DataAccess.Wizard.Views;
using DevExpress.Utils;
using DevExpress.Xpo.DB;
using Xunit;

namespace Tests.DevExpress {
	public class DataAccessTests {
		/// <summary>
		/// Records are compared through the shared comparer, so their points and sizes match under
		/// its truncating rules rather than by exact float equality.
		/// </summary>
		static bool Same(TableMetaInfo a, TableMetaInfo b) {
			return TableMetaInfo.EqualityComparer.Equals(a, b);
		}

		[Fact]
		public void LayoutRecordLoadsAndSaves() {
			// The legacy form is four pipe-separated numbers read as X, Y, Width and Height, so
			// "1|2|3|4" gives position 1,2 and size 3,4.
			TableMetaInfo legacy = TableMetaInfo.Load("1|2|3|4");
			Assert.Equal(new PointF(1, 2), new PointF(legacy.Pos.X, legacy.Pos.Y));
			Assert.Equal(new SizeF(3, 4), legacy.Size);

			TableMetaInfo record = new TableMetaInfo { Pos = new PointFloat(10.5f, 20), UserData = "Customers" };
			// Only the values that were set are written: the size was never set and is left out,
			// and a record with nothing set saves as a bare Meta element.
			Assert.Equal("<Meta X=\"10.5\" Y=\"20\" UserData=\"Customers\" />", record.Save().ToString());
			Assert.Equal("<Meta />", new TableMetaInfo().Save().ToString());
			Assert.True(Same(record, TableMetaInfo.Load(record.Save().ToString())));
			Assert.True(Same(record, record.Clone()));
			Assert.Equal("Customers", record.Clone().UserData);

			// Load returns null, rather than throwing, for text in neither form and for empty or
			// null input.
			Assert.Null(TableMetaInfo.Load("neither"));
			Assert.Null(TableMetaInfo.Load(""));
			Assert.Null(TableMetaInfo.Load((string)null));
		}

		[Fact]
		public void XmlIsReadFromRootMetaChildOrMetaAttribute() {
			TableMetaInfo root = TableMetaInfo.Load("<Table X=\"5\" Y=\"6\" Width=\"7\" Height=\"8\" UserData=\"u\" />");
			Assert.Equal(new[] { 5f, 6f, 7f, 8f }, new[] { root.Pos.X, root.Pos.Y, root.Size.Width, root.Size.Height });
			Assert.Equal("u", root.UserData);
			// A Meta child element overrides the root's own attributes, so X comes out as 9, not
			// 1, and the width it lacks falls back to DefaultWidth.
			TableMetaInfo child = TableMetaInfo.Load("<Table X=\"1\"><Meta X=\"9\" /></Table>");
			Assert.Equal(9, child.Pos.X);
			Assert.Equal(TableMetaInfo.DefaultWidth, child.Size.Width);
			// A Meta attribute in the legacy form wins over the element's X; when that attribute
			// cannot be parsed, the element's own attributes are used, as the next case shows.
			TableMetaInfo attribute = TableMetaInfo.Load("<Table Meta=\"1|2|3|4\" X=\"9\" />");
			Assert.Equal(1, attribute.Pos.X);
			TableMetaInfo badAttribute = TableMetaInfo.Load("<Table Meta=\"x\" X=\"9\" />");
			Assert.Equal(9, badAttribute.Pos.X);
		}

		[Fact]
		public void ComparerTruncatesAndKeepsEmptyApart() {
			// Coordinates are compared after truncation to whole numbers: 10.1 and 10.9 both
			// become 10, and 2.9 and 2 both become 2.
			Assert.True(TableMetaInfo.EqualityComparer.Equals(new PointFloat(10.1f, 2.9f), new PointFloat(10.9f, 2)));
			Assert.False(TableMetaInfo.EqualityComparer.Equals(new PointFloat(10, 2), new PointFloat(11, 2)));
			// Emptiness is checked apart from truncation: (0.5, 0) truncates to (0, 0) yet does
			// not equal the empty point, in either argument order.
			Assert.False(TableMetaInfo.EqualityComparer.Equals(new PointFloat(), new PointFloat(0.5f, 0)));
			Assert.False(TableMetaInfo.EqualityComparer.Equals(new PointFloat(0.5f, 0), new PointFloat()));
			Assert.True(TableMetaInfo.EqualityComparer.Equals(new PointFloat(), new PointFloat()));
			Assert.True(TableMetaInfo.EqualityComparer.Equals(new SizeF(3.7f, 4), new SizeF(3.2f, 4.9f)));
			Assert.False(TableMetaInfo.EqualityComparer.Equals(SizeF.Empty, new SizeF(0.5f, 0)));
			Assert.False(Same(new TableMetaInfo { UserData = "a" }, new TableMetaInfo { UserData = "b" }));
		}

		/// <summary>
		/// Keeps what Begin passes in and supplies the Filters that Commit reads back.
		/// </summary>
		class View : IConfigureEFFiltersPageView {
			public IDictionary<string, string> Received;
			public IDictionary<string, DBTable> Tables;
			public void Initialize(IDictionary<string, string> filters, IDictionary<string, DBTable> tables) {
				Received = filters;
				Tables = tables;
			}
			public IDictionary<string, string> Filters { get; set; }
		}
		class Model : IEFDataSourceModel {
			public EFDataConnection DataConnection { get; set; }
			public IDictionary<string, string> Filters { get; set; }
			public string[] StoredProceduresInfo { get; set; }
		}
		/// <summary>
		/// Fills the model with a connection over the given tables and views and with the given
		/// stored procedure names, and exposes the protected ShouldChooseDataMember check.
		/// </summary>
		class Page : ConfigureEFFiltersPage<Model> {
			public Page(View view, DBTable[] tables, DBTable[] views, params string[] procedures) : base(view) {
				Model = new Model { DataConnection = new EFDataConnection(new DBSchema(tables, views)), Filters = new Dictionary<string, string>(), StoredProceduresInfo = procedures };
			}
			public bool ChooseDataMember { get { return ShouldChooseDataMember(); } }
		}

		[Fact]
		public void FiltersPageHandsFiltersToViewAndBack() {
			View view = new View();
			DBTable customers = new DBTable("Customers");
			Page page = new Page(view, new[] { customers }, new[] { new DBTable("BigOrders") });
			page.Model.Filters["Customers"] = "[Country] = 'France'";
			page.Begin();
			// Begin hands over the model's own dictionary, not a copy, together with a table map
			// keyed by name that lists tables ahead of views.
			Assert.Same(page.Model.Filters, view.Received);
			Assert.Equal(new[] { "Customers", "BigOrders" }, view.Tables.Keys);
			Assert.Same(customers, view.Tables["Customers"]);
			view.Filters = new Dictionary<string, string> { ["BigOrders"] = "[Total] > 100" };
			// Commit replaces the model's filters with the view's dictionary instance itself.
			page.Commit();
			Assert.Same(view.Filters, page.Model.Filters);
		}

		[Fact]
		public void DataMemberChoiceAndDuplicateNames() {
			DBTable[] none = new DBTable[0];
			// Begin runs before the check so that the check sees the state the page set up.
			Func<Page, bool> choose = page => { page.Begin(); return page.ChooseDataMember; };
			Assert.True(choose(new Page(new View(), new[] { new DBTable("T") }, none)));
			Assert.True(choose(new Page(new View(), none, new[] { new DBTable("V") })));
			// A data member has to be chosen when there is any table, any view, or more than one
			// stored procedure; a single procedure with nothing else needs no choice.
			Assert.True(choose(new Page(new View(), none, none, "p1", "p2")));
			Assert.False(choose(new Page(new View(), none, none, "p1")));
			// A table and a view that share a name make Begin throw ArgumentException.
			Assert.Throws<ArgumentException>(() => new Page(new View(), new[] { new DBTable("Same") }, new[] { new DBTable("Same") }).Begin());
		}
	}
}

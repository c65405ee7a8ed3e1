/*
 * Holds a table's layout position, size and optional user text, and converts it to and from either
 * XML attributes or a four-part pipe-separated integer string. Load tries the pipe form first and
 * then XML. Save writes only the values that differ from their defaults, so a default instance
 * produces a bare element. The nested comparer truncates coordinates and sizes to int before
 * comparing, so small fractional differences do not make two layouts unequal.
 */
using DevExpress.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.ComponentModel;
using System.Xml.Linq;
namespace DevExpress.DataAccess.Sql {
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class TableMetaInfo {
        internal const float DefaultWidth = 100.0f;
        /// <summary>
        /// Width 100 and height 0. This is the initial Size of every new instance, and it is also
        /// the size that Save omits and that IsEmpty accepts.
        /// </summary>
        static readonly SizeF defaultSize = new SizeF(DefaultWidth, 0);
        const string XmlMeta = "Meta";
        const string XmlX = "X";
        const string XmlY = "Y";
        const string XmlWidth = "Width";
        const string XmlHeight = "Height";
        const string XmlUserData = "UserData";
        public class EqualityComparer : IEqualityComparer<PointFloat>, IEqualityComparer<SizeF>, IEqualityComparer<TableMetaInfo> {
            static readonly EqualityComparer instance = new EqualityComparer();
            public static EqualityComparer Instance { get { return instance; } }
            protected EqualityComparer() { }
            /// <summary>
            /// Pos and Size go through the truncating overloads below. UserData uses ordinary
            /// string equality, so null and an empty string count as different.
            /// </summary>
            public static bool Equals(TableMetaInfo a, TableMetaInfo b) {
                if(ReferenceEquals(a, b))
                    return true;
                if(a == null || b == null)
                    return false;
                return
                    Equals(a.Pos, b.Pos) &&
                    Equals(a.Size, b.Size) &&
                    a.UserData == b.UserData;
            }
            public static bool Equals(PointFloat a, PointFloat b) {
                // An empty value equals only another empty value. Otherwise 10.9 and 10.2 both
                // truncate to 10 and match, and -0.5 and 0.5 both truncate to 0.
                if(a.IsEmpty)
                    return b.IsEmpty;
                if(b.IsEmpty)
                    return false;
                return
                    (int)a.X == (int)b.X &&
                    (int)a.Y == (int)b.Y;
            }
            public static bool Equals(SizeF a, SizeF b) {
                if(a.IsEmpty)
                    return b.IsEmpty;
                if(b.IsEmpty)
                    return false;
                return
                    (int)a.Width == (int)b.Width &&
                    (int)a.Height == (int)b.Height;
            }

            bool IEqualityComparer<PointFloat>.Equals(PointFloat x, PointFloat y) {
                return Equals(x, y);
            }
            /// <summary>
            /// Hashes only the truncated X. Points that Equals treats as equal share that value, so
            /// the hash stays consistent with Equals.
            /// </summary>
            int IEqualityComparer<PointFloat>.GetHashCode(PointFloat obj) {
                return (int)obj.X;
            }
            bool IEqualityComparer<SizeF>.Equals(SizeF x, SizeF y) {
                return Equals(x, y);
            }
            int IEqualityComparer<SizeF>.GetHashCode(SizeF obj) {
                return (int)obj.Width;
            }
            bool IEqualityComparer<TableMetaInfo>.Equals(TableMetaInfo x, TableMetaInfo y) {
                return Equals(x, y);
            }
            int IEqualityComparer<TableMetaInfo>.GetHashCode(TableMetaInfo obj) {
                // A table is hashed by its position alone, and null hashes to 0.
                return obj == null ? 0 : ((IEqualityComparer<PointFloat>)this).GetHashCode(obj.Pos);
            }
        }

        /// <summary>
        /// Null or empty input returns null, and so does text that is neither the pipe form nor
        /// well-formed XML. Only XmlException is caught, so a non-numeric attribute value escapes
        /// as the exception that float.Parse throws.
        /// </summary>
        public static TableMetaInfo Load(string str) {
            if(!String.IsNullOrEmpty(str)) {
                var legacyMetaInfo = TryParseLegacyString(str);
                if(legacyMetaInfo != null)
                    return legacyMetaInfo;
                try {
                    var x = XElement.Parse(str);
                    return Load(x);
                } catch(System.Xml.XmlException) {
                    // Ignore, not Xml metainfo
                }
            }
            return null;
        }
        /// <summary>
        /// A Meta attribute in pipe form takes precedence. Otherwise the first child Meta element
        /// is read, falling back to the given element itself.
        /// </summary>
        public static TableMetaInfo Load(XElement rootElement) {
            TableMetaInfo result = null;
            var metaAttr = rootElement.Attribute(XmlMeta);
            if(metaAttr != null) {
                result = TryParseLegacyString(metaAttr.Value);
            }
            if(result == null) {
                var eMeta = rootElement.Elements(XmlMeta).FirstOrDefault() ?? rootElement;
                result = CreateTableMetaInfo(eMeta);
            }
            return result;
        }

        static TableMetaInfo CreateTableMetaInfo(XElement eMeta) {
            // A missing X, Y or Height reads as 0 and a missing Width as 100, so an element with
            // no attributes yields the default size.
            var result = new TableMetaInfo {
                Pos = new PointFloat(GetAttributeFloatValue(eMeta, XmlX), GetAttributeFloatValue(eMeta, XmlY)),
                Size = new SizeF(GetAttributeFloatValue(eMeta, XmlWidth, DefaultWidth), GetAttributeFloatValue(eMeta, XmlHeight)),
            };
            var userDataAttribute = eMeta.Attribute(XmlUserData);
            if(userDataAttribute != null)
                result.UserData = userDataAttribute.Value;
            return result;
        }

        /// <summary>
        /// A null value removes any existing attribute. A non-null value adds the attribute or
        /// overwrites it.
        /// </summary>
        static void SetAttributeValue(XElement element, string attributeName, object value) {
            var attribute = element.Attribute(attributeName);
            if(attribute == null) {
                if(value != null)
                    element.Add(new XAttribute(attributeName, value));
            } else {
                if(value != null)
                    attribute.SetValue(value);
                else
                    attribute.Remove();
            }
        }
        static float GetAttributeFloatValue(XElement element, string attributeName, float defaultValue) {
            var attribute = element.Attribute(attributeName);
            return attribute == null ? defaultValue : float.Parse(attribute.Value, CultureInfo.InvariantCulture);
        }
        static float GetAttributeFloatValue(XElement element, string attributeName) {
            return GetAttributeFloatValue(element, attributeName, 0);
        }

        static TableMetaInfo TryParseLegacyString(string str) {
            // For example, "10|20|100|50" gives Pos (10,20) and Size (100,50). "1|2|3" has the
            // wrong part count and "a|2|3|4" fails int parsing, so both return null.
            var parts = str.Split('|');
            if(parts.Length == 4) {
                var v = new int[4];
                var allok = true;
                for(int i = 0; allok && i < 4; i++)
                    allok = int.TryParse(parts[i], out v[i]);
                if(allok) {
                    return new TableMetaInfo() {
                        Pos = new PointFloat(v[0], v[1]),
                        Size = new SizeF(v[2], v[3])
                    };
                }
                // else - return null
            }
            return null;
        }

        /// <summary>
        /// Pos and UserData keep their defaults here, so a freshly constructed instance is expected
        /// to report IsEmpty.
        /// </summary>
        public TableMetaInfo() {
            Size = defaultSize;
        }
        public TableMetaInfo(TableMetaInfo other) {
            Guard.ArgumentNotNull(other, "other");
            Pos = other.Pos;
            Size = other.Size;
            UserData = other.UserData;
        }
        public PointFloat Pos { get; set; }
        public SizeF Size { get; set; }
        public string UserData { get; set; }
        /// <summary>
        /// Compares against DefaultSize with exact SizeF equality rather than the truncating
        /// comparer, so a width of 100.4 is not empty.
        /// </summary>
        public bool IsEmpty { get { return Pos.IsEmpty && Size.Equals(DefaultSize) && string.IsNullOrEmpty(UserData); } }
        internal static SizeF DefaultSize { get { return defaultSize; } }

        public TableMetaInfo Clone() {
            return new TableMetaInfo(this);
        }

        public XElement Save() {
            var result = new XElement(XmlMeta);
            Save(result);
            return result;
        }
        /// <summary>
        /// Writes into the caller's element. X and Y are written as a pair, as are Width and
        /// Height. A value left at its default is skipped without removing any attribute the
        /// element already carries, so stale values from an earlier save can remain.
        /// </summary>
        public void Save(XElement element) {
            if(!Pos.IsEmpty) {
                SetAttributeValue(element, XmlX, Pos.X);
                SetAttributeValue(element, XmlY, Pos.Y);
            }
            if(!Size.Equals(DefaultSize)) {
                SetAttributeValue(element, XmlWidth, Size.Width);
                SetAttributeValue(element, XmlHeight, Size.Height);
            }
            if(!string.IsNullOrEmpty(UserData))
                SetAttributeValue(element, XmlUserData, UserData);
        }
    }
}

/*
 * Sorts ListView rows by the text of one column. It tries to read both cells as dates, then as
 * decimals, and finally compares them as strings, flipping the result when Order is Descending.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace DalviVo.Utils
{
    public class ItemComparer : IComparer
    {
        public int Column { get; set; }
        public SortOrder Order { get; set; }
        public ItemComparer(int colIndex)
        {
            Column = colIndex;
            Order = SortOrder.None;
        }
        public int Compare(object a, object b)
        {
            var returnVal = -1;
            var itemA = a as ListViewItem;
            var itemB = b as ListViewItem;

            if (itemA == null && itemB == null)
                returnVal = 0;
            else if (itemA == null)
                returnVal = -1;
            else if (itemB == null)
                returnVal = 1;
            if (ReferenceEquals(itemA, itemB))
                returnVal = 0;

            // Text that cannot be parsed becomes MinValue, which marks that cell as not a date; if
            // either cell is not a date, the numeric comparison below replaces the date result.
            DateTime date1;
            if (!DateTime.TryParse(itemA.SubItems[Column].Text, out date1))
            {
                date1 = DateTime.MinValue;
            }

            DateTime date2;
            if (!DateTime.TryParse(itemB.SubItems[Column].Text, out date2))
            {
                date2 = DateTime.MinValue;
            }

            returnVal = DateTime.Compare(date1, date2);

            if (date1 == DateTime.MinValue || date2 == DateTime.MinValue)
            {
                decimal number1;
                if (!decimal.TryParse(itemA.SubItems[Column].Text, out number1))
                {
                    number1 = decimal.MinValue;
                }

                decimal number2;
                if (!decimal.TryParse(itemB.SubItems[Column].Text, out number2))
                {
                    number2 = decimal.MinValue;
                }

                returnVal = decimal.Compare(number1, number2);

                // The numeric order stands only when both cells parse as numbers, so 9 sorts
                // before 10; otherwise string.Compare orders them as text, where "10" comes before
                // "9".
                if (number1 == decimal.MinValue || number2 == decimal.MinValue)
                {
                    returnVal = string.Compare(itemA.SubItems[Column].Text, itemB.SubItems[Column].Text);
                }
            }

            // SortOrder.None and Ascending both keep the ascending result.
            if (Order == SortOrder.Descending)
            {
                returnVal *= -1;
            }

            return returnVal;
        }
    }
}

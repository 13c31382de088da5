using System.Collections;
using CoreFormModel;

namespace WinSkattConversionManager
{
    /// <summary>
    /// Orders the fields of a page's field list by field number.
    /// </summary>
    public class FieldNoListSorter : IComparer
    {
        public int Compare(object x, object y)
        {
            return ((Field)x).FieldNo.CompareTo(((Field)y).FieldNo);
        }
    }
}

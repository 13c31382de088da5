/*
 * Records, for one formNo and multNo pair, the last focused fieldNo of each page as PageField
 * entries. The constructor seeds the list with the first page and field, and EventManager later
 * updates entries or appends new ones.
 */
using System.Collections.Generic;

namespace CoreEventManager
{
    public class FormLastFocusedElement
    {
        public long formNo;
        public long multNo;
        public List<PageField> fieldNos = new List<PageField>();
        public class PageField
        {
            public long fieldNo;
            public long pageNo;
        }
        public FormLastFocusedElement(long FormNo, long MultNo, long PageNo, long FieldNo)
        {
            this.formNo = FormNo;
            this.multNo = MultNo;
            PageField pageField = new PageField();
            pageField.fieldNo = FieldNo;
            pageField.pageNo = PageNo;
            this.fieldNos.Add(pageField);
        }
    }
}

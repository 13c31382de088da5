/*
 * Models a form made of numbered pages plus a comma-separated string of links to other forms, each
 * written as formNo-enclNoInternal. Pages come from the main window's resources through
 * CreatePages, which the full constructor runs, or are added one at a time with CreateStaticPage.
 * They are walked in page-number order with GetFirstPageNo and GetNextPageNo. GetAsSaveList uses
 * that walk to nest each page's own save list inside the form's list, and FromSaveList rebuilds
 * pages from such nested lists. NoOfPages is a separate counter that the page-creating and
 * page-deleting methods keep in step with the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using static CoreFileSerializer.FileSerializer;

namespace CoreFormModel
{
    [Serializable()]
    [System.Xml.Serialization.XmlInclude(typeof(Page))]
    public class Form
    {
        private long formNo;
        private long multNo;
        private long enclNoInternal;
        private long enclNoExternal;
        /// <summary>
        /// Comma-separated "formNo-enclNoInternal" entries; the empty string means no links.
        /// </summary>
        private string link;
        private long serieNo;
        private long type;
        private bool finished;
        /// <summary>
        /// A counter kept next to pageList, not computed from it; FromSaveList and the NoOfPages
        /// setter assign it directly.
        /// </summary>
        private long noOfPages;
        /// <summary>
        /// An untyped list whose items are cast to Page on every read. Page navigation assumes the
        /// pages are stored in ascending PageNo order.
        /// </summary>
        private ArrayList pageList;

        private bool status;
        private bool isFormUpdated;
        /// <summary>
        /// Starts with no pages and serieNo 1; status and isFormUpdated keep their default of
        /// false.
        /// </summary>
        public Form()
        {
            formNo = 0;
            multNo = 0;
            enclNoInternal = 0;
            enclNoExternal = 0;
            link = "";
            serieNo = 1;
            noOfPages = 0;
            type = 0;
            finished = false;
            pageList = new ArrayList();
        }

        /// <summary>
        /// Builds pages at once through CreatePages, so the application's main window and its
        /// resources must already be available.
        /// </summary>
        public Form(long aFormNo, long aMultNo, long aEnclNoI, long aEnclNoE, string aLink, long aSerieNo, long aType)
        {
            formNo = aFormNo;
            multNo = aMultNo;
            enclNoInternal = aEnclNoI;
            enclNoExternal = aEnclNoE;
            link = aLink;
            serieNo = aSerieNo;
            type = aType;
            noOfPages = 0;
            finished = false;
            pageList = new ArrayList();

            CreatePages(formNo);
        }

        /// <summary>
        /// Shares the source's page list instead of copying it, so adding or removing pages through
        /// either form affects both. Status and IsFormUpdated are not copied and start as false.
        /// </summary>
        public Form(Form aForm)
        {
            formNo = aForm.FormNo;
            multNo = aForm.MultNo;
            enclNoInternal = aForm.EnclNoInternal;
            enclNoExternal = aForm.EnclNoExternal;
            link = aForm.Link;
            serieNo = aForm.SerieNo;
            type = aForm.Type;
            pageList = aForm.PageList;
            finished = aForm.finished;
            noOfPages = aForm.NoOfPages;
        }

        /// <summary>
        /// Output: "~&lt;~", eleven scalar fields as strings (booleans through
        /// Constants.BoolToString), a nested "~&lt;~", one list holding every page's save list, and
        /// two closing "~&gt;~" markers.
        /// </summary>
        public List<object> GetAsSaveList()
        {
            List<object> formList = new List<object>();
            formList.Add("~<~");
            formList.Add(EnclNoExternal.ToString());
            formList.Add(EnclNoInternal.ToString());
            formList.Add(CoreFileSerializer.FileSerializer.Constants.BoolToString(Finished));
            formList.Add(FormNo.ToString());
            formList.Add(CoreFileSerializer.FileSerializer.Constants.BoolToString(IsFormUpdated));
            formList.Add(Link);
            formList.Add(MultNo.ToString());
            formList.Add(NoOfPages.ToString());
            formList.Add(SerieNo.ToString());
            formList.Add(CoreFileSerializer.FileSerializer.Constants.BoolToString(Status));
            formList.Add(Type.ToString());
            // Both GetFirstPageNo and GetNextPageNo return 0 to signal that no page is left, so
            // the pages are saved in ascending number order and a page numbered 0 would end the
            // walk.
            long currentPageNo = GetFirstPageNo();
            List<object> pageSaveList = new List<object>();
            while (currentPageNo != 0)
            {
                Page currentPage = GetPage(currentPageNo);
                if (currentPage != null)
                {
                    pageSaveList.Add(currentPage.GetAsSaveList());
                }
                currentPageNo = GetNextPageNo(currentPageNo);
            }
            formList.Add("~<~");
            formList.Add(pageSaveList);
            formList.Add("~>~");
            formList.Add("~>~");
            return formList;
        }

        /// <summary>
        /// Reads eleven scalars from positions 0 to 10 and expects position 11 to be the nested
        /// list of page save lists. The marker strings written by GetAsSaveList must therefore be
        /// removed before the list reaches this method. Rebuilt pages are added to the existing
        /// PageList without clearing it first, and NoOfPages is taken from the data, not counted.
        /// </summary>
        public void FromSaveList(List<object> saveList)
        {
            int idx = 0;
            EnclNoExternal = Int64.Parse((string)saveList[idx++]);
            EnclNoInternal = Int64.Parse((string)saveList[idx++]);
            Finished = CoreFileSerializer.FileSerializer.Constants.StringToBool((string)saveList[idx++]);
            FormNo = Int64.Parse((string)saveList[idx++]);
            IsFormUpdated = CoreFileSerializer.FileSerializer.Constants.StringToBool((string)saveList[idx++]);
            Link = (string)saveList[idx++];
            MultNo = Int64.Parse((string)saveList[idx++]);
            NoOfPages = Int64.Parse((string)saveList[idx++]);
            SerieNo = Int64.Parse((string)saveList[idx++]);
            Status = CoreFileSerializer.FileSerializer.Constants.StringToBool((string)saveList[idx++]);
            Type = Int64.Parse((string)saveList[idx++]);
            List<object> pageSaveList = (List<object>)saveList[idx++];
            for (int i = 0; i < pageSaveList.Count; i++)
            {
                List<object> pageListItem = (List<object>)pageSaveList[i];
                Page newPage = new Page();
                newPage.FromSaveList(pageListItem);
                PageList.Add(newPage);
            }
        }

        /// <summary>
        /// Adds the page at the end of the list whatever number it is given, and increases the page
        /// counter.
        /// </summary>
        public void CreateStaticPage(long aPageNo, long aType)
        {
            Page newPage = new Page(aPageNo, aType);
            if (newPage != null && pageList != null)
            {
                noOfPages++;
            }
            pageList.Add(newPage);
        }

        /// <summary>
        /// Counts page templates by looking up the keys wsName_1, wsName_2 and so on in the main
        /// window's resources until FindResource throws ResourceReferenceKeyNotFoundException. Each
        /// page then gets formNo * 1000 + i * 5 as its second constructor argument; for example,
        /// form 12 with three templates yields 12000, 12005 and 12010.
        /// </summary>
        public void CreatePages(long formNo)
        {
            System.Windows.Window rw = CoreSharedResources.ApplicationRoot.MainWindow;
            string wsName = CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(formNo);
            bool loop = true;
            long nopages = 0;
            long pageIndex = 0;
            do
            {
                pageIndex++;
                string tmpWsName = wsName + "_" + pageIndex;
                try
                {
                    if ((System.Windows.FrameworkTemplate)rw.FindResource(tmpWsName) != null)
                    {
                        loop = true;
                    }
                }
                catch (System.Windows.ResourceReferenceKeyNotFoundException)
                {
                    // The first missing index ends the search, so a missing index 1 gives zero
                    // pages.
                    nopages = pageIndex - 1;
                    loop = false;
                }
            } while (loop);

            for (int i = 0; i < nopages; i++)
            {
                pageList.Add(new Page(formNo, formNo * 1000 + i * 5, 1));
                noOfPages++;
            }
        }

        /// <summary>
        /// Resets the counter together with the list, so NoOfPages matches the empty list.
        /// </summary>
        public void DeletePages()
        {
            if (pageList != null)
            {
                pageList.Clear();
            }
            noOfPages = 0;
        }
        public void ClearPages()
        {
        }
        /// <summary>
        /// Linear search that returns the first page with the given number, or null when none
        /// matches or the list is null.
        /// </summary>
        public Page GetPage(long pageNo)
        {
            for (int i = 0; pageList != null && i < pageList.Count; i++)
            {
                Page tPage = (Page)pageList[i];
                if (tPage.PageNo == pageNo)
                {
                    return tPage;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the number of the first stored page, not the smallest number; 0 stands for an
        /// empty or null list.
        /// </summary>
        public long GetFirstPageNo()
        {
            if (pageList != null && pageList.Count > 0)
            {
                return ((Page)pageList[0]).PageNo;
            }
            return 0;
        }

        public long GetLastPageNo()
        {
            if (pageList != null && pageList.Count > 0)
            {
                return ((Page)pageList[pageList.Count - 1]).PageNo;
            }
            return 0;
        }

        /// <summary>
        /// Returns the largest page number below pageNo, starting from the first stored page's
        /// number; 0 means there is no previous page. Example: with pages 12000, 12005 and 12010
        /// and pageNo 12010, first starts at 12000, 12005 qualifies, and the result is 12005.
        /// </summary>
        public long GetPrevPageNo(long pageNo)
        {
            if (pageList != null && pageList.Count > 0)
            {
                long first = ((Page)(pageList[0])).PageNo;
                if (pageNo <= first)
                {
                    return 0;
                }
                for (int i = 0; i < pageList.Count; i++)
                {
                    long tNo = ((Page)(pageList[i])).PageNo;
                    if (first < tNo && tNo < pageNo)
                    {
                        first = tNo;
                    }
                }
                return first;
            }
            return 0;
        }

        /// <summary>
        /// Returns the smallest page number above pageNo, limited by the last stored page's number,
        /// or 0 when pageNo is at or past the last page. Example: with pages 12000, 12005 and 12010
        /// and pageNo 12000, last starts at 12010, 12005 lies between them, and the result is
        /// 12005.
        /// </summary>
        public long GetNextPageNo(long pageNo)
        {
            if (pageList != null && pageList.Count > 0)
            {
                long last = ((Page)(pageList[pageList.Count - 1])).PageNo;
                if (pageNo >= last)
                {
                    return 0;
                }
                for (int i = 0; i < pageList.Count; i++)
                {
                    long tNo = ((Page)(pageList[i])).PageNo;
                    if (pageNo < tNo && tNo < last)
                    {
                        last = tNo;
                    }
                }
                return last;
            }
            return 0;
        }

        /*	
            Returns true if the form has at least one linked form
            Returns false if the form has no linked forms
        */

        public bool HasLink()
        {
            if (Link == "")
            {
                return false;
            }
            return true;
        }

        /*
            Return an array with all linked forms in the following format
                                    formNo-enclNoInternal
        */
        public string[] GetLinks()
        {
            // An empty Link gives an array with one empty entry, not an empty array.
            return Link.Split(',');
        }

        /*	
            Empty the link string
        */
        public void RemoveAllLinks()
        {
            Link = "";
        }

        /*
            Removes link with formNo = form.FormNo and enclNoInternal = form.EnclNoInternal
        */
        public void RemoveLink(Form form)
        {
            // Builds the same formNo-enclNoInternal key that AddLink(Form) writes, so the two
            // methods match.
            RemoveLink(form.FormNo.ToString() + "-" + form.EnclNoInternal);
        }

        /*
        Removes the link _link from the link string, and sets the linkstring to the new link string
          where the _link is removed. A link is another form that has been connected to this form.
        */
        public void RemoveLink(string _link)
        {
            // Does nothing unless that exact entry is present. A Link with no comma must then
            // equal _link, so it is cleared outright.
            if (Link != "" && IsLinkedTo(_link))
            {
                if (!Link.Contains(","))
                {
                    Link = "";
                    return;
                }
                string[] links = Link.Split(',');
                for (int i = 0; i < links.Length; i++)
                {
                    // Only the first matching entry is removed and the rest are joined again with
                    // commas; for example, "5-1,7-2,9-3" without "7-2" becomes "5-1,9-3". Later
                    // duplicates of the same entry stay.
                    if (links[i] == _link)
                    {
                        Link = "";
                        for (int j = 0; j < links.Length; j++)
                        {
                            if (j != i)
                            {
                                if (Link != "")
                                {
                                    Link += ",";
                                }
                                Link += links[j];
                            }
                        }
                        return;
                    }
                }
            }
        }

        /*
            Adds the specified link to the existing links of this form
        */
        public void AddLink(string _link)
        {
            // Adds the entry without checking for duplicates.
            if (Link != "")
            {
                Link = Link + "," + _link;
                return;
            }
            Link = _link;
        }

        /*
            Adds the specified link to the existing links of this form, as a link from another form (as _link)
        */
        public void AddLink(Form form)
        {
            string _link = form.FormNo.ToString() + "-" + form.EnclNoInternal;
            AddLink(_link);
        }

        /*
            Checks if the input form is one of the connected  forms in the link string, and returns true if found
            Otherwise returns false.
        */
        public bool IsLinkedTo(long formNo)
        {
            // Compares only the text before the first '-' of each entry, so a link to any
            // enclosure of that form number matches. An entry whose text there is not a number
            // makes Int64.Parse throw.
            if (Link == "") { return false; }

            if (Link.Contains(","))
            {
                string[] linksArray = Link.Split(',');
                foreach (string linkElt in linksArray)
                {
                    if (Int64.Parse(linkElt.Split('-')[0]) == formNo)
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (Int64.Parse(Link.Split('-')[0]) == formNo)
                {
                    return true;
                }
            }
            return false;
        }

        /*
         * Returns true if the form is linked to the input (to)
         */
        public bool IsLinkedTo(Form form)
        {
            string to = form.FormNo.ToString() + "-" + form.EnclNoInternal;
            return IsLinkedTo(to);
        }

        public bool IsLinkedTo(string to)
        {
            // Compares whole entries exactly, so a partial key such as the form number alone does
            // not match.
            if (Link == "")
            {
                return false;
            }
            if (Link.Contains(","))
            {
                string[] linksArray = Link.Split(',');
                foreach (string linkElt in linksArray)
                {
                    if (linkElt == to)
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (Link == to)
                {
                    return true;
                }
            }
            return false;
        }

        public long FormNo
        {
            get
            {
                return formNo;
            }
            set
            {
                formNo = value;
            }
        }

        public long MultNo
        {
            get
            {
                return multNo;
            }
            set
            {
                multNo = value;
            }
        }

        public long EnclNoInternal
        {
            get
            {
                return enclNoInternal;
            }
            set
            {
                enclNoInternal = value;
            }
        }

        public long EnclNoExternal
        {
            get
            {
                return enclNoExternal;
            }
            set
            {
                enclNoExternal = value;
            }
        }

        public string Link
        {
            get
            {
                return link;
            }
            set
            {
                link = value;
            }
        }

        public long SerieNo
        {
            get
            {
                return serieNo;
            }
            set
            {
                serieNo = value;
            }
        }

        public long Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public bool Finished
        {
            get
            {
                return finished;
            }
            set
            {
                finished = value;
            }
        }

        public long NoOfPages
        {
            get
            {
                return noOfPages;
            }
            set
            {
                noOfPages = value;
            }
        }

        /// <summary>
        /// Replacing the list does not update NoOfPages.
        /// </summary>
        public ArrayList PageList
        {
            get
            {
                return pageList;
            }
            set
            {
                pageList = value;
            }
        }

        public bool Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        public bool IsFormUpdated
        {
            get
            {
                return isFormUpdated;
            }
            set
            {
                isFormUpdated = value;
            }
        }

    }
}

/*
 * Base class of overridable form and control event hooks: every virtual method here does nothing,
 * returning 0 from the int hooks, null from the popup-menu hook and nothing from the void ones, so
 * a subclass overrides only the events it handles. Two long values, PageNo and MultNo, are its
 * only state; they are set by the two-argument constructor or the properties and are not read by
 * any method here.
 */
using System;
using System.Windows;
using CoreInfo;

namespace CoreMainForm
{
    public class FormControlEvent
    {
        private long pageNo;
        private long multNo;

        /// <summary>
        /// Leaves PageNo and MultNo at their default of zero.
        /// </summary>
        public FormControlEvent()
        {
        }

        public FormControlEvent(long aPageNo, long aMultNo)
        {
            this.pageNo = aPageNo;
            this.multNo = aMultNo;
        }

        #region Properties
        public long PageNo
        {
            get { return pageNo; }
            set { pageNo = value; }
        }

        public long MultNo
        {
            get { return multNo; }
            set { multNo = value; }
        }
        #endregion

        public virtual int PreProcessForm()
        {
            return 0;
        }

        public virtual int PostProcessForm()
        {
            return 0;
        }

        public virtual int PrePreProcessForm()
        {
            return 0;
        }

        public virtual int PrePostProcessForm()
        {
            return 0;
        }

        public virtual int ProcessControl(long controlNo)
        {
            return 0;
        }

        public virtual int PreProcessControl(long controlNo)
        {
            return 0;
        }

        public virtual void ProcessSpecific(object info)
        {
        }

        public virtual int ProcessButtonClicked(long controlNo)
        {
            return 0;
        }

        public virtual int ProcessLeftMouseButtonDown(long controlNo)
        {
            return 0;
        }

        /// <summary>
        /// Unlike the other mouse hooks, this one also receives a choice value alongside the
        /// control number; the base ignores both.
        /// </summary>
        public virtual int ProcessRightMouseButtonDown(long controlNo, long choice)
        {
            return 0;
        }

        public virtual int ProcessLeftButtonClicked(long controlNo)
        {
            return 0;
        }

        public virtual int ProcessRightButtonClicked(long controlNo)
        {
            return 0;
        }

        public virtual int ProcessMouseEnter(Object sender, RoutedEventArgs e)
        {
            return 0;
        }

        /// <summary>
        /// The base returns null, not an empty array, so any caller reading the items must handle
        /// null.
        /// </summary>
        public virtual string[] ProcessDynamicContextPopUpMenuItems(long controlNo)
        {
            return null;
        }

        public virtual int ProcessFocusTab(string focusTab)
        {
            return 0;
        }

        public virtual void SumAll()
        {
        }

        public virtual void UpdateCtrls()
        {
        }
    }
}

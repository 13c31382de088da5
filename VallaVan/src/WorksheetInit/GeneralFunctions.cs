/*
 * Static helpers called from worksheet page Loaded and Unloaded handlers to tie a WinSkattForm to
 * its page controls and release it again. OnLoaded makes the form the main instance's active form,
 * records its form, page and multiple numbers, initializes its controls and queues a FormToUnload
 * entry holding the Loaded sender. OnUnloaded looks up that entry by form and page number, points
 * the form's Canvas at the stored element while unload processing runs, then restores the Canvas
 * and drops the entry. LastFormOnLoaded lets a repeated load of the same form, page and multiple
 * return at once. The dialog and K4 variants skip this bookkeeping.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using WinSkattMainClass;
using CommonWinSkattFunctions;
using CoreFormModel;

namespace WorksheetInit
{
    public class GeneralFunctions
    {
        /// <summary>
        /// Shared by all callers; OnLoaded adds one entry per load that passes its repeat check,
        /// and OnUnloaded removes the first entry that matches.
        /// </summary>
        private static List<FormToUnload> FormsToUnload = new List<FormToUnload>();
        private class FormToUnload
        {
            /// <summary>
            /// FormNo and PageNo form the lookup key; RootUIElement is the sender passed to
            /// OnLoaded.
            /// </summary>
            public long FormNo, PageNo;
            public Object RootUIElement;
            public FormToUnload(long formNo, long pageNo, Object rootUIElement)
            {
                FormNo = formNo;
                PageNo = pageNo;
                RootUIElement = rootUIElement;
            }
        }
        /// <summary>
        /// Set by OnLoaded and compared by both OnLoaded and OnLoadedCreateInstance to detect a
        /// repeated load.
        /// </summary>
        public static WinSkattForm LastFormOnLoaded = null;

        public static WinSkattFormWorksheet K4_OnLoaded(long pageNo, long multNo, long fieldNo, WinSkattFormWorksheet activeForm, Object sender, RoutedEventArgs e)
        {
            // The incoming activeForm is replaced by a form from CreateTemplateForm; controls are
            // initialized only when that form is not yet Initialized.
            activeForm = WinSkattMainClass.WinSkattMain.Instance.CreateTemplateForm(pageNo, multNo) as WinSkattFormWorksheet;
            if (!activeForm.Initialized)
            {
                activeForm.InitControls(sender, e, fieldNo);
            }
            Mouse.SetCursor(Cursors.Arrow);
            return activeForm;
        }

        public static WinSkattFormWorksheet K4_UnLoaded(ref long fieldNo, WinSkattFormWorksheet activeForm)
        {
            // The result is null on both paths, so a caller that assigns it drops its reference to
            // the form.
            if (activeForm == null)
                return null;

            // Control events are removed before PostProcessForm runs.
            activeForm.RemoveCtrlEvents();
            activeForm.PostProcessForm();
            activeForm = null;
            return activeForm;
        }

        public static WinSkattForm OnLoadedCreateInstance(long pageNo, long multNo, WinSkattForm activeForm, Object sender)
        {
            // A form matching the last loaded form, page and multNo is returned unchanged;
            // otherwise a false ProcessLoaded gives null before any form is created.
            if (LastFormOnLoaded != null && activeForm != null && LastFormOnLoaded.FormNo == activeForm.FormNo &&
                LastFormOnLoaded.MultNo == multNo && LastFormOnLoaded.PageNo == activeForm.PageNo)
                return activeForm;
            if (!WinSkattMainClass.WinSkattMain.Instance.ProcessLoaded(sender))
                return null;
            activeForm = WinSkattMainClass.WinSkattMain.Instance.CreateTemplateForm(pageNo, multNo);
            return activeForm;
        }

        public static WinSkattForm OnLoaded(long pageNo, long multNo, long fieldNo, WinSkattForm activeForm, Object sender, RoutedEventArgs e)
        {
            // Repeat guard: if the last loaded form had FormNo 3, PageNo 3001, MultNo 1 and the
            // same values arrive again, the form returns without InitControls and without queuing
            // another unload entry.
            if (LastFormOnLoaded != null && LastFormOnLoaded.FormNo == activeForm.FormNo &&
                LastFormOnLoaded.MultNo == multNo && LastFormOnLoaded.PageNo == activeForm.PageNo)
                return activeForm;
            Mouse.SetCursor(Cursors.Wait);
            LastFormOnLoaded = activeForm;
            // Stored as form number, a dash and multNo, for example "5-2" for form 5 and multiple
            // 2.
            WinSkattMainClass.WinSkattMain.Instance.AppData.LastWorksheet = CoreMainForm.MainForm.PageNoToFormNo(pageNo).ToString() + "-" + multNo.ToString();
            WinSkattMainClass.WinSkattMain.Instance.ActiveForm = activeForm;
            // Integer division, so pageNo 12003 gives FormNo 12.
            WinSkattMainClass.WinSkattMain.Instance.FormNo = pageNo / 1000;
            WinSkattMainClass.WinSkattMain.Instance.PageNo = pageNo;
            WinSkattMainClass.WinSkattMain.Instance.MultNo = multNo;
            // A pending FieldNo on the main instance overrides the fieldNo argument and is reset
            // to 0, so it affects only this one load.
            if (WinSkattMainClass.WinSkattMain.Instance.FieldNo != 0)
            {
                fieldNo = WinSkattMainClass.WinSkattMain.Instance.FieldNo;
            }
            WinSkattMainClass.WinSkattMain.Instance.FieldNo = 0;
            WinSkattMainClass.WinSkattMain.Instance.UpdateGUI(pageNo / 1000, multNo);
            WinSkattMainClass.WinSkattMain.Instance.OnFormLoaded(WinSkattMainClass.WinSkattMain.Instance.ActiveForm.FormNo, WinSkattMainClass.WinSkattMain.Instance.ActiveForm.MultNo);
            activeForm.InitControls(sender, e, fieldNo);
            Mouse.SetCursor(Cursors.Arrow);

            // Queued after initialization, with the Loaded sender kept as the root element that
            // OnUnloaded needs later.
            FormsToUnload.Add(new FormToUnload(activeForm.FormNo, activeForm.PageNo, sender));
            return activeForm;
        }

        public static WinSkattForm OnUnloaded(WinSkattForm activeForm)
        {
            if (activeForm == null)
                return null;
            // Linear search matching only FormNo and PageNo; MultNo is not compared, and only the
            // first match is handled.
            for (int i = 0; i < FormsToUnload.Count; i++)
            {
                if (activeForm.FormNo == FormsToUnload[i].FormNo &&
                    activeForm.PageNo == FormsToUnload[i].PageNo)
                {
                    var prevCanvas = activeForm.Canvas;
                    // The stored sender is cast with as, so an element that is not a Canvas leaves
                    // Canvas null during unload.
                    activeForm.Canvas = FormsToUnload[i].RootUIElement as Canvas;
                    WinSkattMainClass.WinSkattMain.Instance.OnFormUnloaded(activeForm.FormNo, activeForm.MultNo, activeForm.Canvas);
                    // Form values are post-processed only while a file is open.
                    if (CoreMain.MainCore.IsInFile)
                        activeForm.PostProcessForm();
                    // tag bort eventerna i programmatiskt skapta textboxar innan
                    // access av textbox.Text etc är förlorad i och med att konstruktorn för objektet kallas igen!
                    activeForm.RemoveCtrlEvents();
                    activeForm.Canvas = prevCanvas;
                    // Removing and then breaking at once avoids stepping over shifted list
                    // indexes.
                    FormsToUnload.RemoveAt(i);
                    break;
                }
            }
            // With no matching entry the form is returned without any unload processing.
            return activeForm;
        }

        public static WinSkattForm OnLoadedDialog(FormModel model, long pageNo, long multNo, long fieldNo, WinSkattForm activeForm, Object sender, RoutedEventArgs e)
        {
            // A template form is created only when the caller has none; an existing one is reused.
            if (activeForm == null)
                activeForm = WinSkattMainClass.WinSkattMain.Instance.CreateTemplateForm(pageNo, multNo);
            WinSkattMainClass.WinSkattMain.Instance.ActiveFormDialog = activeForm;
            activeForm.InitControls(sender, e, fieldNo);
            return activeForm;
        }

        public static WinSkattForm OnUnloadedDialog(WinSkattForm activeForm)
        {
            // Cleared before the form's events are removed and its values post-processed.
            WinSkattMainClass.WinSkattMain.Instance.ActiveFormDialog = null;
            activeForm.RemoveCtrlEvents();
            activeForm.PostProcessForm();
            return activeForm;
        }
  
    }
}

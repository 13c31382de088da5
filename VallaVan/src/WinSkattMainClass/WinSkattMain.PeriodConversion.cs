/*
 * Moves forms to new form numbers when the period changes to or from P4.
 * HandleConversionBetweenPeriods picks the direction from the old and new period strings. For each
 * source form present, it calls Copyform to create the target form and copy field properties and
 * calculation helpers page by page. It then calls ReplaceLinkBetweenPeriods to point linking forms
 * at the copy, and deletes the source. With no FormModel passed it works on the live instance: it
 * sets the period, removes tabs, adjusts the declaration type around some copies and recalculates
 * at the end; with a FormModel those live-only steps are skipped. GetPeriod derives the period
 * string from a year string and a person number.
 */
using System;
using System.Windows.Controls;
using System.Reflection;

using CoreMain;
using CoreInfo;
using CoreFormModel;
using CoreTableModel;

using CoreEventManager;

using CoreWarningManager;

using CommonWinSkattFunctions;

using WinSkattInfo;
using System.Printing.IndexedProperties;

namespace WinSkattMainClass
{
    public partial class WinSkattMain : MainCore
    {
        /// <summary>
        /// Creates each instance of newForm that oldForm has but newForm lacks, then copies field
        /// properties and calculation helpers from every page of the old form to the matching page
        /// of the new one. With model null the form is built in the live model together with its
        /// GUI tab; with a model it is created only in that model. When tables is given, helpers
        /// are read from and saved to its Berakningshjalp table; otherwise null is passed to the
        /// helper calls.
        /// </summary>
        private void Copyform(long oldForm, long newForm, FormModel model = null, TableModel tables = null)
        {
            // innerModel is the model every read and write below goes through: the live FormModel
            // unless a model is passed.
            var innerModel = WinSkattMain.Instance.FormModel;
            if (model != null)
            {
                innerModel = model;
            }

            // The page count is read from the live instance even when a separate model is passed,
            // and it is taken from the old form; the same count is used when addressing pages of
            // the new form.
            var noOfPages = WinSkattMain.Instance.GetFormNoOfPages(oldForm);

            // Walks the instances (mult) of the old form. A 0 from GetFirstMultNo or GetNextMultNo
            // ends the loop, so an old form with no instances copies nothing and creates nothing.
            var mult = innerModel.GetFirstMultNo(oldForm);
            while (mult != 0)
            {
                // An existing target instance is reused rather than created again, so a second
                // call does not add a duplicate; its fields still receive the copy below.
                if (innerModel.GetForm(newForm, mult) == null)
                {
                    if (model == null)
                    {
                        // The tab position is worked out from the old form's worksheet and visual
                        // name inside the form_tab control, before the new form exists, and is
                        // passed as the index to CreateGUIForm.
                        int ind = GetTabItemIndexPos(oldForm, mult, CoreInfo.ApplicationInfo.FormInfo.GetVisualFormName(CoreInfo.ApplicationInfo.FormInfo.GetWorksheetName(oldForm)), ((System.Windows.FrameworkElement)this.MainWindow).FindName("form_tab") as TabControl);

                        // The live path creates the form in the model first, then its GUI form at
                        // position ind, then calls ConnectForm with no model, so the GUI form is
                        // built for a form that already exists in the model.
                        CreateForm(newForm, mult, false);
                        WinSkattMain.Instance.CreateGUIForm(newForm, 0, 0, mult, ind);
                        ConnectForm(newForm, mult, null);
                    }
                    else
                    {
                        // Without a GUI, the form is created straight in innerModel using
                        // GetLastEnclNoInternal and GetLastEnclNoExternal of the new form's
                        // series, an empty string, that series and the model's Type, and is then
                        // connected within the same model.
                        innerModel.CreateForm(newForm, mult, innerModel.GetLastEnclNoInternal(CoreInfo.ApplicationInfo.FormInfo.GetSerie(newForm)), innerModel.GetLastEnclNoExternal(CoreInfo.ApplicationInfo.FormInfo.GetSerie(newForm)), "", CoreInfo.ApplicationInfo.FormInfo.GetSerie(newForm), innerModel.Type);
                        ConnectForm(newForm, mult, innerModel);
                    }
                }

                // Pages are counted from 1. Page i of a form is numbered form*1000 + 5*(i-1); for
                // form 135 with three pages that gives 135000, 135005 and 135010, and the new
                // form's pages use the same offsets.
                for (int i = 1; i <= noOfPages; i++)
                {
                    var oldPageno = oldForm * 1000 + 5 * ((long)i - 1);
                    var newPageno = newForm * 1000 + 5 * ((long)i - 1);

                    // Field numbers on a page run from page*1000+1 to page*1000+999; page 135005
                    // holds 135005001 to 135005999. fieldno2 walks the old page upward to
                    // fieldno1, and fieldno3 walks the new page alongside it.
                    var fieldno1 = oldPageno * 1000 + 999;
                    var fieldno2 = oldPageno * 1000 + 1;
                    var fieldno3 = newPageno * 1000 + 1;

                    // The forms and pages are looked up afresh for every page of every instance;
                    // page1 or page2 stays null when its form is missing.
                    Form form1 = innerModel.GetForm(oldForm, mult);
                    CoreFormModel.Page page1 = null;
                    if (form1 != null) page1 = form1.GetPage(oldPageno);

                    Form form2 = innerModel.GetForm(newForm, mult);
                    CoreFormModel.Page page2 = null;
                    if (form2 != null)
                    {
                        page2 = form2.GetPage(newPageno);
                    }

                    int fieldIndex = 0;
                    // The helper table starts as the live TableModel's table and is replaced by
                    // the given TableModel's table when one is passed; it reaches the helper calls
                    // only in that second case.
                    var berakningshjalpDataTable = WinSkattMain.Instance.TableModel.GetTable("Berakningshjalp");
                    if (tables != null)
                    {
                        berakningshjalpDataTable = tables.GetTable("Berakningshjalp");
                    }
                    // Visits 999 source positions per page, with fieldIndex counting them from 1
                    // to 999.
                    for (; fieldno2 <= fieldno1; fieldno2++)
                    {
                        fieldIndex++;
                        // Position 799 of each page is skipped entirely and fieldno3 does not
                        // advance for it. From there on each source field lands one number lower
                        // on the new page: fieldIndex 800, source page*1000+800, is copied to new
                        // page*1000+799, and source 999 goes to 998. The helper lookup still uses
                        // the source fieldIndex.
                        if (fieldIndex != 799)
                        {
                            // Properties are copied only when both the target number and the
                            // source number are valid fields for this instance in innerModel.
                            // fieldno3 advances whether or not the copy happened, which keeps the
                            // two numberings in step.
                            if (WinSkattMain.Instance.AnyForm.GetIsFieldValid(fieldno3, mult, innerModel) && WinSkattMain.Instance.AnyForm.GetIsFieldValid(fieldno2, mult, innerModel))
                            {
                                // field1 is the field on the old page and field2 the field at the
                                // aligned position on the new page; CopyFieldProperties takes the
                                // source first and the target second.
                                var field1 = page1.GetField(fieldno2);
                                var field2 = page2.GetField(fieldno3);
                                CopyFieldProperties(field1, field2);

                                // A calculation helper is keyed by form, instance, page and field
                                // index. Only the form and page numbers are rewritten before
                                // saving. The instance and field index stay the same, so the
                                // helper attaches to the same position on the new form.
                                // With a given TableModel, existence is decided by looking the helper
                                // up in its own table rather than in the live one.
                                if (tables != null || MainCore.BerakningshjalpObject.BerakningshjalpExist(oldForm, mult, oldPageno, fieldIndex))
                                {
                                    MainCore.BerakningshjalpObject beraknignshjalp = null;
                                    if (tables == null)
                                    {
                                        beraknignshjalp = MainCore.BerakningshjalpObject.GetBerakningshjalp(oldForm, mult, oldPageno, fieldIndex, null);
                                    }
                                    else
                                    {
                                        beraknignshjalp = MainCore.BerakningshjalpObject.GetBerakningshjalp(oldForm, mult, oldPageno, fieldIndex, berakningshjalpDataTable);
                                    }

                                    // A null result means no helper was found for this position,
                                    // and nothing is saved.
                                    if (beraknignshjalp != null)
                                    {
                                        beraknignshjalp.FormNo = newForm;
                                        beraknignshjalp.PageNo = newPageno;
                                        if (tables == null)
                                        {
                                            MainCore.BerakningshjalpObject.SaveBerakningshjalp(beraknignshjalp, null);
                                        }
                                        else
                                        {
                                            MainCore.BerakningshjalpObject.SaveBerakningshjalp(beraknignshjalp, berakningshjalpDataTable);
                                        }
                                    }
                                }
                            }
                            fieldno3++;
                        }
                    }
                }
                // Moves to the next instance of the old form; the inner page loops run again for
                // that instance.
                mult = innerModel.GetNextMultNo(oldForm, mult);
            }
        }

        /// <summary>
        /// Redirects links after a form has been copied. Every series-1 form in innerModel that is
        /// linked to oldForm drops that link and gains one to newForm, and forms in other series
        /// are left as they are. Callers run it after Copyform and before DeleteForm, so both Form
        /// arguments can still be found with GetForm.
        /// </summary>
        private void ReplaceLinkBetweenPeriods(Form oldForm, Form newForm, FormModel model = null)
        {
            var innerModel = WinSkattMain.Instance.FormModel;
            if (model != null)
            {
                innerModel = model;
            }

            for (int i = 0; i < innerModel.Formlist.Count; i++)
            {
                Form form = innerModel.Formlist[i] as Form;

                // The swap happens only when the link exists, so a form that was not linked to
                // oldForm gains no link to newForm.
                if (form.SerieNo == 1 && form.IsLinkedTo(oldForm))
                {
                    form.RemoveLink(oldForm);
                    form.AddLink(newForm);
                }
            }
        }

        /// <summary>
        /// Converts forms when the period crosses the P4 boundary. Entering P4 from any other value
        /// maps each earlier-period form to its P4 counterpart, and leaving P4 maps each one back.
        /// When both periods are P4, or neither is, no form is touched, but in the live case the
        /// period is still set and the recalculation at the end still runs.
        /// </summary>
        public static void HandleConversionBetweenPeriods(string oldPeriod, string newPeriod, FormModel model = null, TableModel tables = null)
        {
            // A null model selects the live application: Instance.Period, tabs and the declaration
            // type are updated and a recalculation follows. A non-null model takes the form
            // changes, and tables is passed along for the helpers.
            var innerModel = WinSkattMain.Instance.FormModel;
            if (model != null)
            {
                innerModel = model;
            }

            if (model == null)
            {
                // The period is set before any conversion, so any code that reads Instance.Period
                // during the copies and recalculation sees the new value.
                Instance.Period = newPeriod;
            }

            // Each block below follows the same order for one form pair: copy the old form to the
            // new one, move links from old to new, delete the old form, then remove its tab in the
            // live case. Relinking has to come before DeleteForm because it finds the old form
            // through GetForm. A block runs only when the old form exists at instance 1.
            if (oldPeriod != "P4" && newPeriod == "P4")
            {
                // For this pair, in the live case, the declaration type is set to DBET before the
                // copy and to DBET__INDU_ after it.
                if (innerModel.GetForm(135, 1) != null)
                {
                    if (model == null)
                    {
                        ((WinSkattAppData)Instance.AppData).TypeOfDeclaration = (int)WinSkattTypeOfDeclaration.DBET;
                    }

                    if (model != null)
                    {
                        // The given TableModel travels with the model, so the helpers are read
                        // from and saved to its table rather than the live one.
                        Instance.Copyform(135, 182, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(135, 182);
                    }

                    if (model == null)
                    {
                        ((WinSkattAppData)Instance.AppData).TypeOfDeclaration = (int)WinSkattTypeOfDeclaration.DBET__INDU_;
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(135, 1), innerModel.GetForm(182, 1), innerModel);
                    // Copyform copied every instance of 135, but only instance 1 is relinked,
                    // deleted and removed from the tabs here; the same holds for each
                    // single-instance block.
                    innerModel.DeleteForm(135, 1);

                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(135, 1);
                    }
                }

                // This pair and the ones up to 204 change no declaration type; they only copy,
                // relink and delete.
                if (innerModel.GetForm(137, 1) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(137, 216, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(137, 216);
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(137, 1), innerModel.GetForm(216, 1), innerModel);
                    innerModel.DeleteForm(137, 1);

                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(137, 1);
                    }
                }

                if (innerModel.GetForm(136, 1) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(136, 183, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(136, 183);
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(136, 1), innerModel.GetForm(183, 1), innerModel);
                    innerModel.DeleteForm(136, 1);

                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(136, 1);
                    }
                }

                // Same pattern as the 135 block, with DBET set before the copy, but here the type
                // ends as DBER__INDU_.
                if (innerModel.GetForm(190, 1) != null)
                {
                    if (model == null)
                    {
                        ((WinSkattAppData)Instance.AppData).TypeOfDeclaration = (int)WinSkattTypeOfDeclaration.DBET;
                    }

                    if (model != null)
                    {
                        Instance.Copyform(190, 214, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(190, 214);
                    }

                    if (model == null)
                    {
                        ((WinSkattAppData)Instance.AppData).TypeOfDeclaration = (int)WinSkattTypeOfDeclaration.DBER__INDU_;
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(190, 1), innerModel.GetForm(214, 1), innerModel);
                    innerModel.DeleteForm(190, 1);

                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(190, 1);
                    }
                }

                if (innerModel.GetForm(202, 1) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(202, 212, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(202, 212);
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(202, 1), innerModel.GetForm(212, 1), innerModel);
                    innerModel.DeleteForm(202, 1);
                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(202, 1);
                    }
                }

                if (innerModel.GetForm(191, 1) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(191, 194, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(191, 194);
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(191, 1), innerModel.GetForm(194, 1), innerModel);
                    innerModel.DeleteForm(191, 1);
                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(191, 1);
                    }
                }
                if (innerModel.GetForm(203, 1) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(203, 213, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(203, 213);
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(203, 1), innerModel.GetForm(213, 1), innerModel);
                    innerModel.DeleteForm(203, 1);
                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(203, 1);
                    }
                }
                if (innerModel.GetForm(204, 1) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(204, 215, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(204, 215);
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(204, 1), innerModel.GetForm(215, 1), innerModel);
                    innerModel.DeleteForm(204, 1);
                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(204, 1);
                    }
                }

                // Same pattern again, with the type ending as DBC__INDU_ after the copy.
                if (innerModel.GetForm(140, 1) != null)
                {
                    if (model == null)
                    {
                        ((WinSkattAppData)Instance.AppData).TypeOfDeclaration = (int)WinSkattTypeOfDeclaration.DBET;
                    }

                    if (model != null)
                    {
                        Instance.Copyform(140, 217, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(140, 217);
                    }

                    if (model == null)
                    {
                        ((WinSkattAppData)Instance.AppData).TypeOfDeclaration = (int)WinSkattTypeOfDeclaration.DBC__INDU_;
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(140, 1), innerModel.GetForm(217, 1), innerModel);
                    innerModel.DeleteForm(140, 1);

                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(140, 1);
                    }
                }
                if (innerModel.GetForm(209, 1) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(209, 218, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(209, 218);
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(209, 1), innerModel.GetForm(218, 1), innerModel);
                    innerModel.DeleteForm(209, 1);
                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(209, 1);
                    }
                }
                if (innerModel.GetForm(141, 1) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(141, 219, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(141, 219);
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(141, 1), innerModel.GetForm(219, 1), innerModel);
                    innerModel.DeleteForm(141, 1);
                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(141, 1);
                    }
                }

                // From here on, forms can have several instances. Presence is checked at the first
                // instance number; Copyform copies all instances in one call, and the loop then
                // relinks, deletes and removes the tab of each old instance in turn.
                var mult = innerModel.GetFirstMultNo(145);

                if (innerModel.GetForm(145, mult) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(145, 221, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(145, 221);
                    }

                    while (mult != 0)
                    {
                        // Instance mult of the old form is relinked to the same instance number of
                        // the new form, which Copyform created with that number.
                        Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(145, mult), innerModel.GetForm(221, mult), innerModel);
                        innerModel.DeleteForm(145, mult);
                        if (model == null)
                        {
                            Instance.DeleteTabItemToWorksheet(145, mult);
                        }

                        mult = innerModel.GetNextMultNo(145, mult);
                    }
                }

                // Each multi-instance block below repeats the 145 pattern with its own pair of
                // form numbers.
                mult = innerModel.GetFirstMultNo(197);

                if (innerModel.GetForm(197, mult) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(197, 241, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(197, 241);
                    }

                    while (mult != 0)
                    {
                        Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(197, mult), innerModel.GetForm(241, mult), innerModel);
                        innerModel.DeleteForm(197, mult);
                        if (model == null)
                        {
                            Instance.DeleteTabItemToWorksheet(197, mult);
                        }

                        mult = innerModel.GetNextMultNo(197, mult);
                    }
                }

                // In this pair the P4 number, 242, is lower than its source, 250; the block works
                // the same way.
                mult = innerModel.GetFirstMultNo(250);

                if (innerModel.GetForm(250, mult) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(250, 242, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(250, 242);
                    }

                    while (mult != 0)
                    {
                        Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(250, mult), innerModel.GetForm(242, mult), innerModel);
                        innerModel.DeleteForm(250, mult);
                        if (model == null)
                        {
                            Instance.DeleteTabItemToWorksheet(250, mult);
                        }

                        mult = innerModel.GetNextMultNo(250, mult);
                    }
                }

                mult = innerModel.GetFirstMultNo(186);

                if (innerModel.GetForm(186, mult) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(186, 222, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(186, 222);
                    }

                    while (mult != 0)
                    {
                        Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(186, mult), innerModel.GetForm(222, mult), innerModel);
                        innerModel.DeleteForm(186, mult);
                        if (model == null)
                        {
                            Instance.DeleteTabItemToWorksheet(186, mult);
                        }

                        mult = innerModel.GetNextMultNo(186, mult);
                    }
                }

                mult = innerModel.GetFirstMultNo(189);

                if (innerModel.GetForm(189, mult) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(189, 223, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(189, 223);
                    }

                    while (mult != 0)
                    {
                        Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(189, mult), innerModel.GetForm(223, mult), innerModel);
                        innerModel.DeleteForm(189, mult);
                        if (model == null)
                        {
                            Instance.DeleteTabItemToWorksheet(189, mult);
                        }

                        mult = innerModel.GetNextMultNo(189, mult);
                    }
                }

            }
            else if (oldPeriod == "P4" && newPeriod != "P4")
            {
                // Leaving P4 reverses every mapping above in the same order, with the same
                // declaration-type changes: 182 goes back to 135, with DBET set before the copy
                // and DBET__INDU_ after it.
                if (innerModel.GetForm(182, 1) != null)
                {
                    if (model == null)
                    {
                        ((WinSkattAppData)Instance.AppData).TypeOfDeclaration = (int)WinSkattTypeOfDeclaration.DBET;
                    }

                    if (model != null)
                    {
                        Instance.Copyform(182, 135, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(182, 135);
                    }

                    if (model == null)
                    {
                        ((WinSkattAppData)Instance.AppData).TypeOfDeclaration = (int)WinSkattTypeOfDeclaration.DBET__INDU_;
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(182, 1), innerModel.GetForm(135, 1), innerModel);
                    innerModel.DeleteForm(182, 1);

                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(182, 1);
                    }
                }

                if (innerModel.GetForm(216, 1) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(216, 137, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(216, 137);
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(216, 1), innerModel.GetForm(137, 1), innerModel);
                    innerModel.DeleteForm(216, 1);

                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(216, 1);
                    }
                }

                if (innerModel.GetForm(183, 1) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(183, 136, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(183, 136);
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(183, 1), innerModel.GetForm(136, 1), innerModel);
                    innerModel.DeleteForm(183, 1);

                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(183, 1);
                    }
                }

                // Reverse of the 190 to 214 block; DBET is set before the copy and the type ends
                // as DBER__INDU_.
                if (innerModel.GetForm(214, 1) != null)
                {
                    if (model == null)
                    {
                        ((WinSkattAppData)Instance.AppData).TypeOfDeclaration = (int)WinSkattTypeOfDeclaration.DBET;
                    }

                    if (model != null)
                    {
                        Instance.Copyform(214, 190, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(214, 190);
                    }

                    if (model == null)
                    {
                        ((WinSkattAppData)Instance.AppData).TypeOfDeclaration = (int)WinSkattTypeOfDeclaration.DBER__INDU_;
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(214, 1), innerModel.GetForm(190, 1), innerModel);
                    innerModel.DeleteForm(214, 1);

                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(214, 1);
                    }
                }

                if (innerModel.GetForm(212, 1) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(212, 202, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(212, 202);
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(212, 1), innerModel.GetForm(202, 1), innerModel);
                    innerModel.DeleteForm(212, 1);
                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(212, 1);
                    }
                }

                if (innerModel.GetForm(194, 1) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(194, 191, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(194, 191);
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(194, 1), innerModel.GetForm(191, 1), innerModel);
                    innerModel.DeleteForm(194, 1);
                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(194, 1);
                    }
                }
                if (innerModel.GetForm(213, 1) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(213, 203, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(213, 203);
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(213, 1), innerModel.GetForm(203, 1), innerModel);
                    innerModel.DeleteForm(213, 1);
                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(213, 1);
                    }
                }
                if (innerModel.GetForm(215, 1) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(215, 204, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(215, 204);
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(215, 1), innerModel.GetForm(204, 1), innerModel);
                    innerModel.DeleteForm(215, 1);
                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(215, 1);
                    }
                }

                // Reverse of the 140 to 217 block; DBET is set before the copy and the type ends
                // as DBC__INDU_.
                if (innerModel.GetForm(217, 1) != null)
                {
                    if (model == null)
                    {
                        ((WinSkattAppData)Instance.AppData).TypeOfDeclaration = (int)WinSkattTypeOfDeclaration.DBET;
                    }

                    if (model != null)
                    {
                        Instance.Copyform(217, 140, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(217, 140);
                    }

                    if (model == null)
                    {
                        ((WinSkattAppData)Instance.AppData).TypeOfDeclaration = (int)WinSkattTypeOfDeclaration.DBC__INDU_;
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(217, 1), innerModel.GetForm(140, 1), innerModel);
                    innerModel.DeleteForm(217, 1);

                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(217, 1);
                    }
                }

                if (innerModel.GetForm(218, 1) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(218, 209, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(218, 209);
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(218, 1), innerModel.GetForm(209, 1), innerModel);
                    innerModel.DeleteForm(218, 1);
                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(218, 1);
                    }
                }
                if (innerModel.GetForm(219, 1) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(219, 141, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(219, 141);
                    }
                    Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(219, 1), innerModel.GetForm(141, 1), innerModel);
                    innerModel.DeleteForm(219, 1);
                    if (model == null)
                    {
                        Instance.DeleteTabItemToWorksheet(219, 1);
                    }
                }

                // Multi-instance reverse pairs: all instances are copied back in one call, then
                // each P4 instance is relinked to its counterpart and deleted.
                var mult = innerModel.GetFirstMultNo(221);

                if (innerModel.GetForm(221, mult) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(221, 145, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(221, 145);
                    }

                    while (mult != 0)
                    {
                        Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(221, mult), innerModel.GetForm(145, mult), innerModel);
                        innerModel.DeleteForm(221, mult);
                        if (model == null)
                        {
                            Instance.DeleteTabItemToWorksheet(221, mult);
                        }

                        mult = innerModel.GetNextMultNo(221, mult);
                    }
                }

                mult = innerModel.GetFirstMultNo(241);

                if (innerModel.GetForm(241, mult) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(241, 197, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(241, 197);
                    }

                    while (mult != 0)
                    {
                        Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(241, mult), innerModel.GetForm(197, mult), innerModel);
                        innerModel.DeleteForm(241, mult);
                        if (model == null)
                        {
                            Instance.DeleteTabItemToWorksheet(241, mult);
                        }

                        mult = innerModel.GetNextMultNo(241, mult);
                    }
                }

                mult = innerModel.GetFirstMultNo(242);

                if (innerModel.GetForm(242, mult) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(242, 250, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(242, 250);
                    }

                    while (mult != 0)
                    {
                        Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(242, mult), innerModel.GetForm(250, mult), innerModel);
                        innerModel.DeleteForm(242, mult);
                        if (model == null)
                        {
                            Instance.DeleteTabItemToWorksheet(242, mult);
                        }

                        mult = innerModel.GetNextMultNo(242, mult);
                    }
                }

                mult = innerModel.GetFirstMultNo(222);

                if (innerModel.GetForm(222, mult) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(222, 186, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(222, 186);
                    }

                    while (mult != 0)
                    {
                        Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(222, mult), innerModel.GetForm(186, mult), innerModel);
                        innerModel.DeleteForm(222, mult);
                        if (model == null)
                        {
                            Instance.DeleteTabItemToWorksheet(222, mult);
                        }

                        mult = innerModel.GetNextMultNo(222, mult);
                    }
                }

                mult = innerModel.GetFirstMultNo(223);

                if (innerModel.GetForm(223, mult) != null)
                {
                    if (model != null)
                    {
                        Instance.Copyform(223, 189, innerModel, tables);
                    }
                    else
                    {
                        Instance.Copyform(223, 189);
                    }

                    while (mult != 0)
                    {
                        Instance.ReplaceLinkBetweenPeriods(innerModel.GetForm(223, mult), innerModel.GetForm(189, mult), innerModel);
                        innerModel.DeleteForm(223, mult);
                        if (model == null)
                        {
                            Instance.DeleteTabItemToWorksheet(223, mult);
                        }

                        mult = innerModel.GetNextMultNo(223, mult);
                    }
                }
            }

            // In the live case every series-1 form in the model is recalculated after the
            // conversion, whether or not any form was moved.
            if (model == null)
            {
                for (int i = 0; i < innerModel.Formlist.Count; i++)
                {
                    Form form = innerModel.Formlist[i] as Form;

                    if (form.SerieNo == 1)
                    {
                        // A template worksheet is built from the form's first page number and
                        // instance number, and its preprocessing runs before the sum over all of
                        // its fields.
                        var anyform = (WinSkattFormWorksheet)Instance.CreateTemplateForm(form.GetFirstPageNo(), form.MultNo);
                        anyform.FarPreProcessForm();
                        anyform.FarSumAll();

                    }
                }
            }

            // When the main form is not 102, the Skatteberakning result is refreshed: if its
            // dialog is open, only the UpdateBerakning flag is set; otherwise SumAll(false) runs
            // at once.
            if (model == null)
            {
                if (anyForm.GetMainForm() != 102)
                {
                    if (Instance.SkatteberakningDialogOpen)
                    {
                        SkatteberakningMain.Skatteberakning.UpdateBerakning = true;
                    }
                    else
                    {
                        SkatteberakningMain.Skatteberakning.SumAll(false);
                    }
                }
            }
        }

        // PeriodP1 130101-130430
        // PeriodP2 130501-130630
        // PeriodP3 130701-130831
        // PeriodP4 130901-131231

        public static string GetPeriod(string rakenAr = "", string personNo = "", bool useParams = false)
        {
            // startDate stays 0 unless a date is parsed from the year string, and 0 falls in none
            // of the ranges below.
            int startDate = 0;

            // The year string and person number come from the live app data and basic info. When
            // useParams is true, the two arguments replace both, even when they are empty.
            string aRakenAr = WinSkattMain.Instance.AppData.RakenAr;
            string aPersonNo = WinSkattMain.Instance.BasInfo.PersonNo;

            if (useParams)
            {
                aRakenAr = rakenAr;
                aPersonNo = personNo;
            }

            // P4 is returned before any date is read in two cases: when the main form is 102,
            // which is checked only when useParams is false, and, in either mode, when
            // GetIsFysiker is true for the chosen person number.
            if ((!useParams && anyForm.GetMainForm() == 102) || WinSkattMain.Instance.GetIsFysiker(aPersonNo))
            {
                return "P4";
            }
            // When the year string contains a '-', the part after the first dash is read as
            // a yyyyMMdd integer. For example, "20120901-20130831" gives 20130831, which falls in
            // P3. If that part does not parse, the value stays 0 and the result is P4.
            if (aRakenAr.Contains("-"))
            {
                int.TryParse(aRakenAr.Split('-')[1], out startDate);
            }

            // Dates as yyyyMMdd integers sort in calendar order, so plain range checks work. P1
            // ends on or before 30 April, P2 by 30 June, P3 by 31 August, and P4 by 31 December.
            // Any date outside 2013, or a year string without '-', also gives P4.
            if ((startDate >= 20130101) && (startDate <= 20130430))
            {
                return "P1";
            }
            if ((startDate >= 20130501) && (startDate <= 20130630))
            {
                return "P2";
            }
            if ((startDate >= 20130701) && (startDate <= 20130831))
            {
                return "P3";
            }
            // This check and the final return give the same result, so P4 also covers every input
            // that matched no earlier range.
            if ((startDate >= 20130901) && (startDate <= 20131231))
            {
                return "P4";
            }
            return "P4";
        }
    }
}

/*
 * Keeps one undo/redo history per form, a back/forward list of the forms entered and the last
 * focused field for each form, multNo and page. Navigation, undo and redo only move list indices
 * and then call the empty virtual Handle* hooks, so a subclass has to override those hooks to make
 * anything visible happen. The busy flag is shared state. It is set around undo and redo so that
 * Add records nothing, and it also makes SetCurrentForm leave the navigation list alone. Most
 * lookups match forms by FormNo plus EnclNoInternal, but UpdateRemoveSameForms and the FindIndex
 * in RemoveFromFormEntered compare object references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreFormModel;

namespace CoreEventManager
{
    /// <summary>
    /// The aliases share values with the first five names: SetField and Action equal SET_FIELD,
    /// TreeChange and Tree_Change equal FORM_TREE_CHANGE, and TreeDelete and Tree_Delete equal
    /// FORM_TREE_DELETE. So there are only five distinct values.
    /// </summary>
    public enum ActionType
    {
        SET_FIELD,
        NOTE_TREE_CHANGE,
        NOTE_TREE_DELETE,
        FORM_TREE_CHANGE,
        FORM_TREE_DELETE,
        SetField = SET_FIELD,
        Action = SET_FIELD,
        TreeChange = FORM_TREE_CHANGE,
        Tree_Change = FORM_TREE_CHANGE,
        TreeDelete = FORM_TREE_DELETE,
        Tree_Delete = FORM_TREE_DELETE
    }
    public class EventManager
    {
        /// <summary>
        /// Instance only reads this field and nothing in this class assigns it, so a subclass must
        /// set it before Instance is used, otherwise Instance returns null.
        /// </summary>
        protected static EventManager instance;
        /// <summary>
        /// Holds one form's undo history. currentAction counts the applied actions and runs from 0
        /// to actions.Count; entries at or after that index are undone and can be redone.
        /// </summary>
        public class FormAction
        {
            public int currentAction;
            public Form form;
            public List<Action> actions = new List<Action>();
        }
        /* Holder styr på hvordan brugeren har taget en blanket igennem */
        public List<FormLastFocusedElement> formLastFocusedElements = new List<FormLastFocusedElement>();
        /* Holder styr på alle de forske actions for alle forms */
        public List<FormAction> formActions = new List<FormAction>();
        /* Holder styr på alle former som der er blevet enteret i rækkefølge */
        public List<Form> formsEntered = new List<Form>();
        /* Holder styr på hvilken form i rækkefølgen som der aktuelt er aktiv */
        public int currentFormInFormsEntered;
        /* Holder styr på hvilke FormAction som der er aktiv (formActions) */
        protected int currentFormAction;
        /* På grund af multithreading har vi brug for en mutex til at spærre en form når der checkes er valid */
        protected bool busy;
        /* Protected constructor */
        protected EventManager() { }
        /* Singleton operator */
        public static EventManager Instance
        {
            get
            {
                return instance;
            }
        }
        /// <summary>
        /// Empties every history, the navigation list and the focus records, and resets both
        /// indices to 0. It does not reset busy.
        /// </summary>
        public void Initialize()
        {
            this.currentFormAction = 0;
            for (int i = 0; i < this.formActions.Count; i++)
            {
                this.formActions[i].actions.Clear();
            }
            this.formActions.Clear();
            this.formsEntered.Clear();
            this.formLastFocusedElements.Clear();
            this.currentFormInFormsEntered = 0;
            HandleInitialize();
        }

        /* Will go back and remove the last form too */
        public void ForceGoToPreviousForm()
        {
            // Drops the last entry of formsEntered whatever the current index is, so the list must
            // not be empty. If the index was already 0, it is clamped back and no hook runs.
            this.currentFormInFormsEntered--;
            this.formsEntered.RemoveAt(this.formsEntered.Count - 1);
            if (this.currentFormInFormsEntered < 0)
            {
                this.currentFormInFormsEntered = 0;
            }
            else
            {
                HandlePreviousForm();
            }
        }

        /* Behandle formsEntered hvis der trykkes på tilbage-knappen. Det nemmeste vil her være stadig at have en currentForm index nummer
         * som så lavest er 0 og højest er formsEntered.Count-1, hvor index'et vil være aktuelt i formsEntered. */
        public void PreviousForm()
        {
            // The hook runs only on a real move. For example, index 2 becomes 1 and
            // HandlePreviousForm is called, but index 0 becomes -1, is clamped to 0, and nothing
            // is called.
            this.currentFormInFormsEntered--;
            if (currentFormInFormsEntered < 0)
            {
                currentFormInFormsEntered = 0;
            }
            else
            {
                HandlePreviousForm();
            }
        }

        /* Samme som for tilbage-knappen; behandling af formsEntered */
        public void NextForm()
        {
            // With 3 entries, index 1 moves to 2 and calls HandleNextForm, while index 2 becomes
            // 3, is clamped to 2, and calls nothing. On an empty list the index ends at -1.
            this.currentFormInFormsEntered++;
            if (currentFormInFormsEntered > formsEntered.Count - 1)
            {
                currentFormInFormsEntered = formsEntered.Count - 1;
            }
            else
            {
                HandleNextForm();
            }
        }

        /// <summary>
        /// Returns the form that NextForm would move to, without changing any state, or null when
        /// the current form is the last one.
        /// </summary>
        public Form Preview_NextForm()
        {
            if (currentFormInFormsEntered + 1 > this.formsEntered.Count - 1)
            {
                return null;
            }
            else
            {
                return this.formsEntered[this.currentFormInFormsEntered + 1];
            }
        }

        public Form Preview_PreviousForm()
        {
            // The second test also returns null when the current index lies past the end of the
            // list.
            if (currentFormInFormsEntered - 1 < 0 || currentFormInFormsEntered - 1 >= this.formsEntered.Count)
            {
                return null;
            }
            else
            {
                return this.formsEntered[this.currentFormInFormsEntered - 1];
            }
        }

        /// <summary>
        /// Only the first matching history is cleared. Its FormAction entry stays in formActions,
        /// so the stored currentFormAction index still points at a valid slot.
        /// </summary>
        public void RemoveAllActionsOfForm(Form form)
        {
            if (form == null) { return; }
            for (int i = 0; i < this.formActions.Count; i++)
            {
                if (formActions[i].form.FormNo == form.FormNo && formActions[i].form.EnclNoInternal == form.EnclNoInternal)
                {
                    this.formActions[i].actions.Clear();
                    break;
                }
            }
        }

        /// <summary>
        /// Clears only the navigation list; the undo histories of the forms are kept.
        /// </summary>
        public void RemoveFormsEntered()
        {
            this.formsEntered.Clear();
            this.currentFormInFormsEntered = 0;
            HandleSetCurrentForm();
        }

        /// <summary>
        /// Does nothing unless the form has a FormAction. It then clears that history and removes
        /// the form's entries from formsEntered.
        /// </summary>
        public void RemoveFromFormEntered(Form form)
        {
            if (form == null) { return; }
            for (int i = 0; i < this.formActions.Count; i++)
            {
                if (this.formActions[i].form.FormNo == form.FormNo && this.formActions[i].form.EnclNoInternal == form.EnclNoInternal)
                {
                    this.RemoveAllActionsOfForm(form);
                    for (int j = 0; j < this.formsEntered.Count; j++)
                    {
                        if (this.formsEntered[j].FormNo == form.FormNo && this.formsEntered[j].EnclNoInternal == form.EnclNoInternal)
                        {
                            this.formsEntered.RemoveAt(j);
                            // After a removal, navigation lands on the most recently entered form
                            // that is left.
                            this.currentFormInFormsEntered = this.formsEntered.Count - 1;
                            // Points undo and redo at the FormAction of the new current form, or at
                            // the first one.
                            if (this.formsEntered.Count > 0) { this.currentFormAction = Math.Max(0, this.formActions.FindIndex(fa => fa.form == this.formsEntered[this.formsEntered.Count - 1])); } else { this.currentFormAction = 0; }
                            j = 0;
                        }
                    }
                    break;
                }
            }
            // A removal can make two entries of the same form neighbours. For example, [A,B,A]
            // with B removed becomes [A,A], and this call collapses it to [A].
            this.UpdateRemoveSameForms();
            HandleInitialize();
        }

        /* Hvis der skiftes blanket */
        public void SetCurrentForm(Form form)
        {
            if (form == null) { return; }
            // Finds the form's existing history, or else creates one, so every form passed in gets
            // its own undo cursor.
            bool found = false;
            for (int i = 0; i < this.formActions.Count; i++)
            {
                if (formActions[i].form.FormNo == form.FormNo && formActions[i].form.EnclNoInternal == form.EnclNoInternal)
                {
                    found = true;
                    this.currentFormAction = i;
                    break;
                }
            }
            if (found == false)
            {
                FormAction formAction = new FormAction();
                formAction.form = form;
                this.formActions.Add(formAction);
                this.currentFormAction = this.formActions.Count - 1;
            }
            /* Hvis vi er i forhold, skal alle former der er efter at blive slettet */
            if (!busy)
            {
                // Like browser history, this drops the forward entries after the current index
                // before the form is appended. For example, with 5 entries and index 1, i runs 3,
                // 2, 1, and index 2 is removed three times, which leaves 2 entries. After the
                // append and the clean-up below, the index is 2.
                for (int i = (this.formsEntered.Count - ((this.currentFormInFormsEntered + 1))); i > 0; i--)
                {
                    this.formsEntered.RemoveAt(this.currentFormInFormsEntered + 1);
                }
                // Appends the Form object stored in the history, not necessarily the argument, so
                // that the reference comparisons in UpdateRemoveSameForms see one object per form.
                this.formsEntered.Add(formActions[currentFormAction].form);
                this.UpdateRemoveSameForms();
                this.currentFormInFormsEntered = this.formsEntered.Count - 1;
            }
            // Clears busy on every call, including a busy flag that a caller set before switching
            // forms.
            SetBusy(false);
            HandleSetCurrentForm();
        }

        /// <summary>
        /// Removes consecutive duplicates by reference, so [A,A,B,A] becomes [A,B,A]; only adjacent
        /// repeats go. After each removal the current index is moved to the last entry.
        /// </summary>
        public void UpdateRemoveSameForms()
        {
            Form foundForm = null;
            for (int i = 0; i < this.formsEntered.Count; i++)
            {
                if (foundForm != null)
                {
                    if (foundForm == this.formsEntered[i])
                    {
                        // The post-decrement keeps i on the element that slid into the freed slot.
                        this.formsEntered.RemoveAt(i--);
                        this.currentFormInFormsEntered = this.formsEntered.Count - 1;
                    }
                }
                foundForm = this.formsEntered[i];
            }
        }

        /* Tilføjer en action til rækkefølgen */
        public void Add(Action action)
        {
            // Records nothing while busy, so changes that the undo/redo hooks make are not added
            // as new actions. It also records nothing before any form has been set current.
            if (!busy && this.formActions.Count > 0)
            {
                if (formActions[currentFormAction].actions.Count > 0)
                {
                    if (formActions[currentFormAction].currentAction != formActions[currentFormAction].actions.Count)
                    {
                        // Before appending, this discards the redo tail. For example, with 5
                        // actions and cursor 3, actions 3 and 4 are removed; after the append
                        // there are 4 actions and the cursor is 4.
                        if (formActions[currentFormAction].currentAction < formActions[currentFormAction].actions.Count)
                        {
                            /* First remove the obsolete actions */
                            formActions[currentFormAction].actions.RemoveRange(formActions[currentFormAction].currentAction,
                                formActions[currentFormAction].actions.Count - formActions[currentFormAction].currentAction);
                        }
                    }
                }
                formActions[currentFormAction].actions.Add(action);
                formActions[currentFormAction].currentAction = (Math.Max(0, Math.Min(formActions[currentFormAction].actions.Count,
                    formActions[currentFormAction].currentAction + 1)));
                HandleAdd();
            }
        }

        public void Undo()
        {
            if (this.formActions.Count == 0) { return; }
            if (this.formActions[this.currentFormAction].actions.Count == 0) { return; }
            /* Hvis der ikke er mere at gå tilbage til */
            if (this.formActions[this.currentFormAction].currentAction == 0) { return; }
            // Busy stays set while the hook runs, so any Add it triggers is ignored.
            this.busy = true;
            // The cursor moves back before HandleUndo, so the action to reverse is
            // actions[currentAction]. For example, 3 actions with cursor 3 becomes cursor 2, and
            // actions[2] is undone.
            this.formActions[currentFormAction].currentAction = (Math.Max(0, Math.Min(formActions[currentFormAction].actions.Count,
                formActions[currentFormAction].currentAction - 1)));
            HandleUndo();
            this.busy = false;
        }

        public void Redo()
        {
            if (this.formActions.Count == 0) { return; }
            if (this.formActions[this.currentFormAction].actions.Count == 0) { return; }
            /* Hvis der ikke er mere at gå frem til */
            if (this.formActions[this.currentFormAction].currentAction == this.formActions[this.currentFormAction].actions.Count) { return; }
            this.busy = true;
            // Unlike Undo, the hook runs before the cursor advances, so the action to reapply is
            // actions[currentAction]. For example, cursor 2 of 3 applies actions[2] and then the
            // cursor becomes 3.
            HandleRedo();
            this.formActions[currentFormAction].currentAction = (Math.Max(0, Math.Min(formActions[currentFormAction].actions.Count,
                formActions[currentFormAction].currentAction + 1)));
            this.busy = false;
        }

        /* For at forhindre at vores current form ikke smider noget medens den checker, skal den spec. deaktivere den */
        public void SetBusy(bool _busy)
        {
            this.busy = _busy;
        }

        /* Alle events */
        public virtual void HandleUndo() { }
        /// <summary>
        /// These hooks are empty here. Each is called after its index change, except HandleRedo,
        /// which is called before the cursor moves.
        /// </summary>
        public virtual void HandleRedo() { }
        public virtual void HandleAdd() { }
        public virtual void HandleInitialize() { }
        public virtual void HandleSetCurrentForm() { }
        public virtual void HandlePreviousForm() { }
        public virtual void HandleNextForm() { }
        public virtual void UpdateUndoRedoButtons() { }

        /// <summary>
        /// Keeps one record per formNo and multNo pair, and inside it one PageField per pageNo. An
        /// existing entry is overwritten; otherwise a page or record is appended.
        /// </summary>
        public void SetLastFocusedElement(long formNo, long multNo, long pageNo, long fieldNo)
        {
            for (int i = 0; i < this.formLastFocusedElements.Count; i++)
            {
                if (this.formLastFocusedElements[i].formNo == formNo && this.formLastFocusedElements[i].multNo == multNo)
                {
                    bool found = false;
                    for (int j = 0; j < this.formLastFocusedElements[i].fieldNos.Count; j++)
                    {
                        if (formLastFocusedElements[i].fieldNos[j].pageNo == pageNo)
                        {
                            this.formLastFocusedElements[i].fieldNos[j].fieldNo = fieldNo;
                            found = true;
                            break;
                        }
                    }
                    if (found == false)
                    {
                        FormLastFocusedElement.PageField pageField = new FormLastFocusedElement.PageField();
                        pageField.pageNo = pageNo;
                        pageField.fieldNo = fieldNo;
                        this.formLastFocusedElements[i].fieldNos.Add(pageField);
                    }
                    return;
                }
            }
            FormLastFocusedElement formLastFocusedElement = new FormLastFocusedElement(formNo, multNo, pageNo, fieldNo);
            this.formLastFocusedElements.Add(formLastFocusedElement);
        }

        public long GetLastFocusedElement(long formNo, long multNo, long pageNo)
        {
            for (int i = 0; i < this.formLastFocusedElements.Count; i++)
            {
                if (this.formLastFocusedElements[i].formNo == formNo && this.formLastFocusedElements[i].multNo == multNo)
                {
                    for (int j = 0; j < this.formLastFocusedElements[i].fieldNos.Count; j++)
                    {
                        if (this.formLastFocusedElements[i].fieldNos[j].pageNo == pageNo)
                        {
                            return this.formLastFocusedElements[i].fieldNos[j].fieldNo;
                        }
                    }
                }
            }
            // 0 means nothing was recorded, which cannot be told apart from a stored field number
            // of 0.
            return 0;
        }
    }
}

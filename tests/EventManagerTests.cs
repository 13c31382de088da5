/*
 * Drives the event manager through a subclass that records what reaches its undo, redo and
 * previous-form hooks. Each form has its own list of actions with a current position: Add writes
 * after that position, while Undo and Redo move it and call the hooks. SetCurrentForm switches the
 * active list and also appends to the history of visited forms that PreviousForm and NextForm
 * walk. The tests read the manager's lists and indices directly to check that they stay consistent
 * after undo, new changes, navigation and removal of a form.
 */
using System.Collections.Generic;
using CoreEventManager;
using CoreFormModel;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The undo, redo and navigation bookkeeping of the event manager, as the program's event
    /// manager reacts to it.
    /// </summary>
    public class EventManagerTests
    {
        /// <summary>
        /// A program's event manager: it records the action each undo and redo hands it and the
        /// navigation calls.
        /// </summary>
        private class RecordingEventManager : EventManager
        {
            /// <summary>
            /// Each list holds the current action's value at the time of a hook call, in call
            /// order.
            /// </summary>
            public readonly List<object> Undone = new List<object>();
            public readonly List<object> Redone = new List<object>();
            public int PreviousCalls;
            /// <summary>
            /// When set, HandleUndo passes it to Add, to show that an action added while an undo
            /// runs is not kept.
            /// </summary>
            public CoreEventManager.Action AddDuringUndo;

            /// <summary>
            /// Looks up the action at the current position of the active form's list; the hooks
            /// record it, so the tests see where the position points during each call.
            /// </summary>
            private object Current()
            {
                FormAction formAction = formActions[currentFormAction];
                return formAction.actions[formAction.currentAction].value;
            }

            /// <summary>
            /// The recorded order "b", "a" shows that the position sits on the action being undone
            /// when this hook runs.
            /// </summary>
            public override void HandleUndo()
            {
                Undone.Add(Current());
                if (AddDuringUndo != null)
                {
                    Add(AddDuringUndo);
                }
            }

            public override void HandleRedo()
            {
                Redone.Add(Current());
            }

            public override void HandlePreviousForm()
            {
                PreviousCalls++;
            }

            public List<object> Values()
            {
                List<object> values = new List<object>();
                // Gives every action of the active form, before and after the current position, so
                // a dropped redo tail shows up as missing.
                foreach (CoreEventManager.Action action in formActions[currentFormAction].actions)
                {
                    values.Add(action.value);
                }
                return values;
            }
        }

        /// <summary>
        /// Separate objects with equal numbers let the removal tests show that forms are matched by
        /// value, not by reference.
        /// </summary>
        private static Form MakeForm(long formNo, long enclNoInternal)
        {
            Form form = new Form();
            form.FormNo = formNo;
            form.MultNo = 1;
            form.EnclNoInternal = enclNoInternal;
            return form;
        }

        private static CoreEventManager.Action Change(string value)
        {
            return new CoreEventManager.Action(ActionType.SetField, value);
        }

        [Fact]
        public void UndoTakesBackTheLastChangeAndRedoAppliesItAgain()
        {
            RecordingEventManager manager = new RecordingEventManager();
            manager.SetCurrentForm(MakeForm(102, 1));
            manager.Add(Change("a"));
            manager.Add(Change("b"));

            // Three undos for two actions: the third finds nothing and calls no hook, so Undone
            // holds "b" then "a", and the redo reapplies "a".
            manager.Undo();
            manager.Undo();
            manager.Undo();
            manager.Redo();

            Assert.Equal(new object[] { "b", "a" }, manager.Undone);
            Assert.Equal(new object[] { "a" }, manager.Redone);
        }

        [Fact]
        public void NewChangeAfterUndoDropsTheRedoList()
        {
            RecordingEventManager manager = new RecordingEventManager();
            manager.SetCurrentForm(MakeForm(102, 1));
            manager.Add(Change("a"));
            manager.Add(Change("b"));
            manager.Undo();

            // Adding after an undo replaces "b" with "c", giving a, c, so the following Redo has
            // nothing to apply.
            manager.Add(Change("c"));
            manager.Redo();

            Assert.Equal(new object[] { "a", "c" }, manager.Values());
            Assert.Empty(manager.Redone);
            // Undone then gains "c": the undo takes back the newest action.
            manager.Undo();
            Assert.Equal(new object[] { "b", "c" }, manager.Undone);
        }

        [Fact]
        public void ChangesMadeByAnUndoAreNotRecorded()
        {
            RecordingEventManager manager = new RecordingEventManager();
            manager.SetCurrentForm(MakeForm(102, 1));
            manager.Add(Change("a"));
            manager.AddDuringUndo = Change("undo");

            // The action added inside HandleUndo is not kept; Values still holds only "a".
            manager.Undo();

            Assert.Equal(new object[] { "a" }, manager.Values());
        }

        [Fact]
        public void EachFormHasItsOwnUndoList()
        {
            RecordingEventManager manager = new RecordingEventManager();
            Form first = MakeForm(102, 1);
            manager.SetCurrentForm(first);
            manager.Add(Change("a"));
            // The second form starts with an empty list, so undo there reaches no action; back on
            // the first form, its "a" can still be undone.
            manager.SetCurrentForm(MakeForm(135, 2));

            manager.Undo();
            Assert.Empty(manager.Undone);

            manager.SetCurrentForm(first);
            manager.Undo();
            Assert.Equal(new object[] { "a" }, manager.Undone);
        }

        [Fact]
        public void PreviousAndNextFormWalkTheVisitedForms()
        {
            RecordingEventManager manager = new RecordingEventManager();
            Form a = MakeForm(102, 1);
            Form b = MakeForm(135, 2);
            Form c = MakeForm(182, 3);
            manager.SetCurrentForm(a);
            manager.SetCurrentForm(b);
            manager.SetCurrentForm(c);

            // History is a, b, c with the index on c. One step back lands on b, where the previews
            // give a and c; two more steps stop at index 0, the last step is refused and the hook
            // has run only twice.
            manager.PreviousForm();
            Assert.Same(a, manager.Preview_PreviousForm());
            Assert.Same(c, manager.Preview_NextForm());
            manager.PreviousForm();
            manager.PreviousForm();
            Assert.Equal(0, manager.currentFormInFormsEntered);
            Assert.Equal(2, manager.PreviousCalls);
            Assert.Null(manager.Preview_PreviousForm());

            // From index 0, NextForm moves on to b.
            manager.NextForm();
            Assert.Same(b, manager.formsEntered[manager.currentFormInFormsEntered]);
        }

        [Fact]
        public void VisitingAFormAfterGoingBackCutsTheForwardHistory()
        {
            RecordingEventManager manager = new RecordingEventManager();
            Form a = MakeForm(102, 1);
            Form b = MakeForm(135, 2);
            Form c = MakeForm(182, 3);
            Form d = MakeForm(187, 4);
            manager.SetCurrentForm(a);
            manager.SetCurrentForm(b);
            manager.SetCurrentForm(c);
            manager.PreviousForm();

            // Visiting d while on b drops the forward entry c, so d follows b and there is no next
            // form.
            manager.SetCurrentForm(d);

            Assert.Equal(new[] { a, b, d }, manager.formsEntered);
            Assert.Null(manager.Preview_NextForm());
        }

        [Fact]
        public void RemovedFormLeavesTheHistoryAndEqualNeighboursMerge()
        {
            RecordingEventManager manager = new RecordingEventManager();
            Form a = MakeForm(102, 1);
            Form b = MakeForm(135, 2);
            Form c = MakeForm(182, 3);
            manager.SetCurrentForm(a);
            manager.SetCurrentForm(b);
            manager.SetCurrentForm(a);
            manager.SetCurrentForm(c);

            // Removing b leaves a, a, c; the two adjacent a entries merge, giving a, c, and the
            // current index follows c from 3 to 1.
            manager.RemoveFromFormEntered(MakeForm(135, 2));

            Assert.Equal(new[] { a, c }, manager.formsEntered);
            Assert.Equal(1, manager.currentFormInFormsEntered);
        }

        [Fact]
        public void AfterARemovalUndoTakesBackTheChangeOfTheCurrentForm()
        {
            RecordingEventManager manager = new RecordingEventManager();
            Form a = MakeForm(102, 1);
            Form c = MakeForm(182, 3);
            manager.SetCurrentForm(a);
            manager.Add(Change("a"));
            manager.SetCurrentForm(MakeForm(135, 2));
            manager.SetCurrentForm(c);
            manager.Add(Change("c"));

            // After b leaves the history the current form is still c, so the undo takes back "c",
            // not "a".
            manager.RemoveFromFormEntered(MakeForm(135, 2));
            manager.Undo();

            Assert.Equal(new object[] { "c" }, manager.Undone);
        }
    }
}

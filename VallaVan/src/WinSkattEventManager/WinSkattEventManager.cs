/*
 * Replays undo and redo steps for form editing and keeps the ribbon's undo, redo, next and
 * previous buttons in step with the history. Undo and redo read the step at
 * formActions[currentFormAction].actions[currentAction] and apply its old or new value. A step
 * either sets one field, changes the form tree, or deletes a form from the tree. Tree steps then
 * rebuild whichever P_BILAGEHANTERARE page is active while keeping its scroll position.
 * P_BILAGEHANTERARE.CanDeleteHistory is false while a step is being replayed, and each handler
 * ends by refreshing the button states from the history indexes.
 */
using System.Collections.Generic;
using System.Linq;
using CoreEventManager;
using CoreFormModel;
using CoreInfo;
using CoreMainForm;
using CoreWarningManager;
using WinSkattMainClass;

using Forms;

namespace WinSkattEventManager
{
   /// <summary>
   /// Singleton subclass of EventManager, reached through Instance. The history lists and indexes
   /// it reads (formActions, currentFormAction, formsEntered, currentFormInFormsEntered) are
   /// inherited fields.
   /// </summary>
   public class WinSkattEventManager : EventManager
   {
      public WinSkattEventManager()
      {
      }

		/// <summary>
		/// Applies the previous values of the current step. This method never changes
		/// currentAction; it only reads the step at that index.
		/// </summary>
		public override void HandleUndo()
		{
			// Ingen historik skall raderas under en historikuppdatering
			P_BILAGEHANTERARE.CanDeleteHistory = false;

         // Every case reads the same step, formActions[currentFormAction].actions[currentAction],
         // and casts its value to the type that matches its ActionType.
         switch ( formActions[currentFormAction].actions[formActions[currentFormAction].currentAction].type )
         {
            case ActionType.SetField:
               SetField_Value tmpSetField_Value = ( formActions[currentFormAction].actions[formActions[currentFormAction].currentAction].value as SetField_Value );
               // The multiplicity number is looked up again from enclNoInternal, serieNo and the
               // form number taken from controlNo. It is not stored in the step, so the value
               // lands in whichever form instance now holds that internal enclosure number.
               WinSkattMain.Instance.ActiveForm.SetField( tmpSetField_Value.controlNo, tmpSetField_Value.previous_value, WinSkattMain.Instance.FormModel.GetFormEnclNoInternal( tmpSetField_Value.enclNoInternal, tmpSetField_Value.serieNo, MainForm.ControlNoToFormNo( tmpSetField_Value.controlNo ) ).MultNo );
               // ProcessControl and UpdateCtrls run after the value is written, so that dependent
               // controls see the restored value before focus returns to the field.
               WinSkattMain.Instance.ActiveForm.ProcessControl( tmpSetField_Value.controlNo );
               WinSkattMain.Instance.ActiveForm.UpdateCtrls();
               WinSkattMain.Instance.ActiveForm.SetFocusOnField( tmpSetField_Value.controlNo );
               break;

            case ActionType.TreeChange:
               FormTreeChange_Value tmpFormTreeChange_Value = ( formActions[currentFormAction].actions[formActions[currentFormAction].currentAction].value as FormTreeChange_Value );

               // previous_value holds a snapshot list of FormTree_Object. Only forms whose series
               // is 1 are compared against it.
               List<FormTree_Object> tmpForms = (List<FormTree_Object>)tmpFormTreeChange_Value.previous_value;
               for ( int i2 = 0; i2 < WinSkattMain.Instance.FormModel.Formlist.Count; i2++ )
               {
                  Form tmpForm = WinSkattMain.Instance.FormModel.Formlist[i2] as Form;
                  if ( ApplicationInfo.FormInfo.GetSerie( tmpForm.FormNo ) == 1 )
                  {
                     for ( int j2 = 0; j2 < tmpForms.Count; j2++ )
                     {
                        // A form matches on the pair (multNo, formNo). The break after the first
                        // match means a duplicate pair later in the snapshot is ignored.
                        if ( tmpForms[j2].multNo == tmpForm.MultNo && tmpForms[j2].formNo == tmpForm.FormNo )
                        {
                           tmpForm.Finished = tmpForms[j2].finished;
                           tmpForm.MultNo = tmpForms[j2].multNo;
                           tmpForm.Link = tmpForms[j2].link;
                           tmpForm.EnclNoExternal = tmpForms[j2].enlNoExternal;

                           // Control 888 on the form's first page is written as 1 or 0 from
                           // Finished, but only when GetIsFieldValid accepts it for that
                           // multiplicity.
                           if ( WinSkattMain.Instance.AnyForm.GetIsFieldValid( MainForm.MakeControlNo( tmpForm.GetFirstPageNo(), 888 ), tmpForm.MultNo ) )
                              WinSkattMain.Instance.AnyForm.SetField( MainForm.MakeControlNo( tmpForm.GetFirstPageNo(), 888 ), tmpForm.Finished ? 1 : 0, tmpForm.MultNo );

                           // The tab's status and text are refreshed for every form that matched,
                           // so the tab reflects the restored Finished and link values.
                           WinSkattMain.Instance.UpdateTabItemToWorksheetStatus( tmpForm.FormNo, tmpForm.MultNo, "form_tab" );
                           WinSkattMain.Instance.UpdateTabItemToWorksheetText( tmpForm.FormNo, tmpForm.MultNo, "form_tab" );

                           break;
                        }
                     }
                  }
               }
               // PageNo 1000 selects P_BILAGEHANTERARE_1 and any other value selects
               // P_BILAGEHANTERARE_2. The cast uses as, so the active form must be of the selected
               // type.
               if ( WinSkattMain.Instance.ActiveForm.PageNo == 1000 )
               {
                   // The scroll offset is read before PreProcessForm and written to
                   // startupVerticalOffset after it. This keeps the value from before the rebuild.
                   double tmpVerticalOffset = P_BILAGEHANTERARE_1.MainScreen_Scroller.VerticalOffset;
                   (WinSkattMain.Instance.ActiveForm as P_BILAGEHANTERARE_1).PreProcessForm();
                   P_BILAGEHANTERARE_1.startupVerticalOffset = tmpVerticalOffset;
               }
               else
               {
                   double tmpVerticalOffset = P_BILAGEHANTERARE_2.MainScreen_Scroller.VerticalOffset;
                   (WinSkattMain.Instance.ActiveForm as P_BILAGEHANTERARE_2).PreProcessForm();
                   P_BILAGEHANTERARE_2.startupVerticalOffset = tmpVerticalOffset;
               }
               break;

            case ActionType.TreeDelete:
               TreeDelete_Value tmpTreeDelete_Value = ( formActions[currentFormAction].actions[formActions[currentFormAction].currentAction].value as TreeDelete_Value );
               // previous_object describes the deleted form, and previous_values holds its saved
               // pages with their fields.
               FormTree_Object forms_Object = tmpTreeDelete_Value.previous_object as FormTree_Object;
               List<SavedPageOfForm> values = tmpTreeDelete_Value.previous_values as List<SavedPageOfForm>;

               // The form is recreated under the first free multiplicity number, not its old one.
               // Writing the number back into the stored object matters, because redo later
               // deletes forms_Object.multNo, and this is now the recreated instance.
               forms_Object.multNo = WinSkattMain.Instance.ActiveForm.GetFirstFreeMultNoInForm( forms_Object.formNo );
               Form tmpNewForm = WinSkattMain.Instance.CreateForm( forms_Object.formNo, forms_Object.multNo, forms_Object.enlNoInternal, forms_Object.enlNoExternal, forms_Object.link, 1, WinSkattMain.Instance.FormModel.Type );
               // The form is created, initialized and given a worksheet tab before its pages are
               // filled, so the pages walked below exist.
               WinSkattMain.Instance.InitializeNewlyCreatedForm( tmpNewForm.FormNo, tmpNewForm.MultNo, false );
               WinSkattMain.Instance.CreateTabItemToWorksheet( tmpNewForm.FormNo, tmpNewForm.MultNo );

               long tmpPageNo = tmpNewForm.GetFirstPageNo();
               // Walks the pages through GetNextPageNo until it returns 0. Each page's FieldList
               // is cleared and then refilled with the fields of every saved entry with the same
               // pageNo. For example, saved pages 1 and 3 with a new form of pages 1, 2 and 3
               // leave page 2 empty. If the same pageNo is saved twice, both entries' fields are
               // added.
               while ( tmpPageNo != 0 )
               {
                  Page tmpPage = tmpNewForm.GetPage( tmpPageNo );
                  tmpPage.FieldList.Clear();
                  for ( int i3 = 0; i3 < values.Count; i3++ )
                  {
                     if ( values[i3].pageNo == tmpPage.PageNo )
                     {
                        for ( int l2 = 0; l2 < values[i3].fields.Count; l2++ )
                        {
                           tmpPage.FieldList.Add( values[i3].fields[l2] );
                        }
                     }
                  }
                  tmpPageNo = tmpNewForm.GetNextPageNo( tmpPageNo );
               }

               // Same scroll-preserving rebuild as in the tree-change case.
               if ( WinSkattMain.Instance.ActiveForm.PageNo == 1000 )
               {
                   double tmpVerticalOffset = P_BILAGEHANTERARE_1.MainScreen_Scroller.VerticalOffset;
                   (WinSkattMain.Instance.ActiveForm as P_BILAGEHANTERARE_1).PreProcessForm();
                   P_BILAGEHANTERARE_1.startupVerticalOffset = tmpVerticalOffset;
               }
               else
               {
                   double tmpVerticalOffset = P_BILAGEHANTERARE_2.MainScreen_Scroller.VerticalOffset;
                   (WinSkattMain.Instance.ActiveForm as P_BILAGEHANTERARE_2).PreProcessForm();
                   P_BILAGEHANTERARE_2.startupVerticalOffset = tmpVerticalOffset;
               }
               break;
         }

         // Computed from the unchanged currentAction.
         UpdateUndoRedoButtons();

		   // Nu kan historik återigen raderas - en historikuppdatering är klar
		   P_BILAGEHANTERARE.CanDeleteHistory = true;
		}

		/// <summary>
		/// Applies the new values of the current step. The TreeDelete case repeats the deletion
		/// instead of using a stored new value.
		/// </summary>
		public override void HandleRedo()
		{
			// Ingen historik skall raderas under en historikuppdatering
			P_BILAGEHANTERARE.CanDeleteHistory = false;

         switch ( formActions[currentFormAction].actions[formActions[currentFormAction].currentAction].type )
         {
            case ActionType.SetField:
               SetField_Value tmpSetField_Value = ( formActions[currentFormAction].actions[formActions[currentFormAction].currentAction].value as SetField_Value );
               // The write uses new_value, and the multiplicity is resolved the same way as in
               // undo.
               WinSkattMain.Instance.ActiveForm.SetField( tmpSetField_Value.controlNo, tmpSetField_Value.new_value, WinSkattMain.Instance.FormModel.GetFormEnclNoInternal( tmpSetField_Value.enclNoInternal, tmpSetField_Value.serieNo, MainForm.ControlNoToFormNo( tmpSetField_Value.controlNo ) ).MultNo );
               WinSkattMain.Instance.ActiveForm.ProcessControl( tmpSetField_Value.controlNo );
               WinSkattMain.Instance.ActiveForm.UpdateCtrls();

               // The return value is discarded. Among the handlers here, only redo makes this
               // call.
               WinSkattMain.Instance.ActiveForm.GetControlObject( tmpSetField_Value.controlNo, null );
               WinSkattMain.Instance.ActiveForm.SetFocusOnField( tmpSetField_Value.controlNo );
               break;

            case ActionType.TreeChange:
               FormTreeChange_Value tmpFormTreeChange_Value = ( formActions[currentFormAction].actions[formActions[currentFormAction].currentAction].value as FormTreeChange_Value );

               // new_value holds the tree snapshot after the change. It is applied with the same
               // matching rules as in undo.
               List<FormTree_Object> tmpForms = (List<FormTree_Object>)tmpFormTreeChange_Value.new_value;
               for ( int i2 = 0; i2 < WinSkattMain.Instance.FormModel.Formlist.Count; i2++ )
               {
                  Form tmpForm = WinSkattMain.Instance.FormModel.Formlist[i2] as Form;
                  if ( ApplicationInfo.FormInfo.GetSerie( tmpForm.FormNo ) == 1 )
                  {
                     for ( int j2 = 0; j2 < tmpForms.Count; j2++ )
                     {
                        if ( tmpForms[j2].multNo == tmpForm.MultNo && tmpForms[j2].formNo == tmpForm.FormNo )
                        {
                           tmpForm.Finished = tmpForms[j2].finished;
                           tmpForm.MultNo = tmpForms[j2].multNo;
                           tmpForm.Link = tmpForms[j2].link;
                           tmpForm.EnclNoExternal = tmpForms[j2].enlNoExternal;

                           if ( WinSkattMain.Instance.AnyForm.GetIsFieldValid( MainForm.MakeControlNo( tmpForm.GetFirstPageNo(), 888 ), tmpForm.MultNo ) )
                              WinSkattMain.Instance.AnyForm.SetField( MainForm.MakeControlNo( tmpForm.GetFirstPageNo(), 888 ), tmpForm.Finished ? 1 : 0, tmpForm.MultNo );

                           WinSkattMain.Instance.UpdateTabItemToWorksheetStatus( tmpForm.FormNo, tmpForm.MultNo, "form_tab" );
                           WinSkattMain.Instance.UpdateTabItemToWorksheetText( tmpForm.FormNo, tmpForm.MultNo, "form_tab" );

                           break;
                        }
                     }
                  }
               }

               // Same scroll-preserving rebuild as above.
               if ( WinSkattMain.Instance.ActiveForm.PageNo == 1000 )
               {
                   double tmpVerticalOffset = P_BILAGEHANTERARE_1.MainScreen_Scroller.VerticalOffset;
                   (WinSkattMain.Instance.ActiveForm as P_BILAGEHANTERARE_1).PreProcessForm();
                   P_BILAGEHANTERARE_1.startupVerticalOffset = tmpVerticalOffset;
               }
               else
               {
                   double tmpVerticalOffset = P_BILAGEHANTERARE_2.MainScreen_Scroller.VerticalOffset;
                   (WinSkattMain.Instance.ActiveForm as P_BILAGEHANTERARE_2).PreProcessForm();
                   P_BILAGEHANTERARE_2.startupVerticalOffset = tmpVerticalOffset;
               }
               break;

            case ActionType.TreeDelete:
               TreeDelete_Value tmpTreeDelete_Value = (formActions[currentFormAction].actions[formActions[currentFormAction].currentAction].value as TreeDelete_Value);
               // forms_Object.multNo is the number the last undo assigned when it recreated the
               // form.
               FormTree_Object forms_Object = tmpTreeDelete_Value.previous_object as FormTree_Object;

               // The worksheet tab is removed only when the first and last multiplicity numbers of
               // this form number are equal. This check has to run before DeleteForm, while the
               // model still contains the form.
               if (WinSkattMain.Instance.FormModel.GetFirstMultNo(forms_Object.formNo) == WinSkattMain.Instance.FormModel.GetLastMultNo(forms_Object.formNo))
               {
                  WinSkattMain.Instance.DeleteTabItemToWorksheet(forms_Object.formNo, forms_Object.multNo);
               }

               WinSkattMain.Instance.DeleteForm(forms_Object.formNo, forms_Object.multNo, false);

               // Same scroll-preserving rebuild after the deletion.
               if ( WinSkattMain.Instance.ActiveForm.PageNo == 1000 )
               {
                   double tmpVerticalOffset = P_BILAGEHANTERARE_1.MainScreen_Scroller.VerticalOffset;
                   (WinSkattMain.Instance.ActiveForm as P_BILAGEHANTERARE_1).PreProcessForm();
                   P_BILAGEHANTERARE_1.startupVerticalOffset = tmpVerticalOffset;
               }
               else
               {
                   double tmpVerticalOffset = P_BILAGEHANTERARE_2.MainScreen_Scroller.VerticalOffset;
                   (WinSkattMain.Instance.ActiveForm as P_BILAGEHANTERARE_2).PreProcessForm();
                   P_BILAGEHANTERARE_2.startupVerticalOffset = tmpVerticalOffset;
               }
               break;
         }

         // currentAction is raised only around the button update and then restored, so the buttons
         // are computed as if the redone step were already done. For example, with 3 steps and
         // currentAction 2, the redo button is judged at 3 and becomes disabled. The stored index
         // itself ends where it started.
         formActions[currentFormAction].currentAction++;
         UpdateUndoRedoButtons();
         formActions[currentFormAction].currentAction--;

		   // Nu kan historik återigen raderas - en historikuppdatering är klar
		   P_BILAGEHANTERARE.CanDeleteHistory = true;
		}

      /// <summary>
      /// Refreshes both button pairs from the inherited history state.
      /// </summary>
      public override void HandleInitialize()
      {
         UpdateUndoRedoButtons();
         UpdateNextPreviousButtons();
      }

      /// <summary>
      /// Only the undo and redo buttons depend on the added step.
      /// </summary>
      public override void HandleAdd()
      {
         UpdateUndoRedoButtons();
      }

      /// <summary>
      /// Refreshes both button pairs for the newly current form.
      /// </summary>
      public override void HandleSetCurrentForm()
      {
         UpdateUndoRedoButtons();
         UpdateNextPreviousButtons();
      }

      /// <summary>
      /// Shows the entry at currentFormInFormsEntered in the list of entered forms, then refreshes
      /// the navigation buttons.
      /// </summary>
      public override void HandlePreviousForm()
      {
         SetBusy( true );

         Form tmpEnteredForm = formsEntered[currentFormInFormsEntered];
         System.Windows.Controls.TabItem tmpFormTab = (WinSkattMain.Instance.MainWindow).FindName("FORM") as System.Windows.Controls.TabItem;
         int tmpTabIndex = (tmpFormTab.Parent as System.Windows.Controls.TabControl).Items.IndexOf( tmpFormTab );
         // The FORM tab is identified by long.MaxValue minus its index in the parent TabControl.
         // At index 2, an entry with FormNo long.MaxValue - 2 focuses that tab instead of opening
         // a form.
         long tmpTabFormNo = long.MaxValue - tmpTabIndex;
         bool tmpShown = true;

         if ( tmpEnteredForm.FormNo == tmpTabFormNo )
         {
            tmpFormTab.Focus();
         }
         else
         {
            // The form is looked up again by internal enclosure number, series and form number. A
            // found form is shown with its current MultNo, and an entry with no match falls back
            // to its recorded MultNo.
            Form tmpForm = WinSkattMain.Instance.FormModel.GetFormEnclNoInternal( formsEntered[currentFormInFormsEntered].EnclNoInternal, formsEntered[currentFormInFormsEntered].SerieNo, formsEntered[currentFormInFormsEntered].FormNo );
            if ( tmpForm != null )
               tmpShown = WinSkattMain.Instance.ShowForm( formsEntered[currentFormInFormsEntered].FormNo, tmpForm.MultNo );
            else
               tmpShown = WinSkattMain.Instance.ShowForm( formsEntered[currentFormInFormsEntered].FormNo, formsEntered[currentFormInFormsEntered].MultNo );
         }

         // When ShowForm returns false, the index is incremented here. In HandleNextForm it is
         // decremented instead. The button update then uses the adjusted index.
         if ( !tmpShown )
            currentFormInFormsEntered++;

         UpdateNextPreviousButtons();
      }

      /// <summary>
      /// Same flow as HandlePreviousForm, but a failed ShowForm moves the index down by one.
      /// </summary>
      public override void HandleNextForm()
      {
         SetBusy( true );

         Form tmpEnteredForm = formsEntered[currentFormInFormsEntered];
         System.Windows.Controls.TabItem tmpFormTab = (WinSkattMain.Instance.MainWindow).FindName("FORM") as System.Windows.Controls.TabItem;
         int tmpTabIndex = (tmpFormTab.Parent as System.Windows.Controls.TabControl).Items.IndexOf( tmpFormTab );
         long tmpTabFormNo = long.MaxValue - tmpTabIndex;
         bool tmpShown = true;

         if ( tmpEnteredForm.FormNo == tmpTabFormNo )
         {
            tmpFormTab.Focus();
         }
         else
         {
            Form tmpForm = WinSkattMain.Instance.FormModel.GetFormEnclNoInternal( formsEntered[currentFormInFormsEntered].EnclNoInternal, formsEntered[currentFormInFormsEntered].SerieNo, formsEntered[currentFormInFormsEntered].FormNo );
            if ( tmpForm != null )
               tmpShown = WinSkattMain.Instance.ShowForm( formsEntered[currentFormInFormsEntered].FormNo, tmpForm.MultNo );
            else
               tmpShown = WinSkattMain.Instance.ShowForm( formsEntered[currentFormInFormsEntered].FormNo, formsEntered[currentFormInFormsEntered].MultNo );
         }

         if ( !tmpShown )
            currentFormInFormsEntered--;

         UpdateNextPreviousButtons();
      }

		/// <summary>
		/// Enables each navigation button only when its preview method returns a form. A disabled
		/// button is dimmed to s_notAvailableButtonOpacity and cannot take focus.
		/// </summary>
		public void UpdateNextPreviousButtons()
        {
            // The buttons are found by name in the main window, and both must exist there.
            ActiproSoftware.Windows.Controls.Ribbon.Controls.Button rbPrevious = (WinSkattMain.Instance.MainWindow).FindName("rbPrevious") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
            ActiproSoftware.Windows.Controls.Ribbon.Controls.Button rbNext = (WinSkattMain.Instance.MainWindow).FindName("rbNext") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;

			if (Preview_NextForm() == null)
            {
                rbNext.Opacity = s_notAvailableButtonOpacity;
                rbNext.Focusable = false;
                rbNext.IsEnabled = false;
            }
            else
            {
                rbNext.Opacity = 1.0;
                rbNext.Focusable = true;
                rbNext.IsEnabled = true;
            }

            if (Preview_PreviousForm() == null)
            {
                rbPrevious.Opacity = s_notAvailableButtonOpacity;
                rbPrevious.Focusable = false;
                rbPrevious.IsEnabled = false;
            }
            else
            {
                rbPrevious.Opacity = 1.0;
                rbPrevious.Focusable = true;
                rbPrevious.IsEnabled = true;
            }
        }

		/// <summary>
		/// Sets the undo and redo buttons from currentAction of the current form's step list.
		/// </summary>
		public override void UpdateUndoRedoButtons()
        {
            // These buttons come from the context panel, not from FindName on the main window.
            ActiproSoftware.Windows.Controls.Ribbon.Controls.Button rbUndo = WinSkattMain.Instance.GetContextPanelItem("rbAngra...") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
            ActiproSoftware.Windows.Controls.Ribbon.Controls.Button rbRedo = WinSkattMain.Instance.GetContextPanelItem("rbGorOm...") as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;

            // Vi har inga rbUndo och rbRedo längre eftersom denna ska vara borttagen. Därför avbryter vi här
            if (rbUndo == null && rbRedo == null)
               return;

            // The short-circuit checks guard the index: an empty list or an out-of-range
            // currentFormAction disables undo before the list is read. With 3 steps, undo is off
            // at currentAction 0 and on at 1 through 3.
            if (formActions.Count == 0 || currentFormAction >= formActions.Count || formActions[currentFormAction].currentAction == 0)
            {
                rbUndo.Opacity = s_notAvailableButtonOpacity;
                rbUndo.Focusable = false;
                rbUndo.IsEnabled = false;
            }
            else
            {
                rbUndo.Opacity = 1.0;
                rbUndo.Focusable = true;
                rbUndo.IsEnabled = true;
            }

            // Redo is disabled once currentAction reaches actions.Count. With 3 steps, it is on at
            // 0 through 2 and off at 3.
            if (formActions.Count == 0 || currentFormAction >= formActions.Count || formActions[currentFormAction].currentAction == formActions[currentFormAction].actions.Count)
            {
                rbRedo.Opacity = s_notAvailableButtonOpacity;
                rbRedo.Focusable = false;
                rbRedo.IsEnabled = false;
            }
            else
            {
                rbRedo.Opacity = 1.0;
                rbRedo.Focusable = true;
                rbRedo.IsEnabled = true;
            }
        }

        /// <summary>
        /// Opacity shared by all four buttons when disabled. Enabled buttons use 1.0.
        /// </summary>
        private static double s_notAvailableButtonOpacity = 0.4;

        /// <summary>
        /// Creates the instance on first access and stores it in the base class field. If that
        /// field is already set, the existing object is returned unchanged, and the property's type
        /// is EventManager.
        /// </summary>
        public static EventManager Instance
        {
			get
			{
				if (EventManager.instance == null)
				{
					EventManager.instance = new WinSkattEventManager();
				}
				return EventManager.instance;
			}
        }
    }
}

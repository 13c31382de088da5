/*
 * Runs the worksheet page for form 182. It fills header fields from application data, imports
 * totals from linked forms 595 and 604, and copies values from form 216, keeping the tax
 * calculation in step. PreProcessForm runs the imports first and SumAll after them, so sums always
 * see imported values. Each handler that changes an amount ends the same way: it either sets
 * Skatteberakning.UpdateBerakning while that dialog is open or calls Skatteberakning.SumAll(false)
 * at once. Fields 182000012 and 182000013 are written by two paths: BPBF totals from 604, and
 * values from 216 in SumAll. Checkbox 182000906 and the links decide which path writes them and
 * whether they stay locked.
 */
using System;
using CommonWinSkattFunctions;
using CoreCommonTypes;
using CoreDataBase;
using CoreFormModel;
using CoreInfo;
using CoreMainForm;
using CoreBotManager;
using CoreWarningManager;
using SkatteberakningMain;
using CoreEventManager;
using CoreSharedResources.Dialogs;
using WinSkattMainClass;

namespace Forms
{
    /// <summary> 
    /// Visar fält i blanketten 2P4_1. 
    /// Activator.CreateInstance ( Type . GetType ( "Forms . P_2P4_1" , true ) , new object []
    /// { < i > PageNo</i > , < i > MultNo</i > } ) as P_2P4_1 ;
    /// </summary> 
    public class P_2P4_1: WinSkattFormWorksheet
    {
        /// <summary>
        /// Only forwards page and instance numbers to WinSkattFormWorksheet; all per-page state
        /// lives in the base class.
        /// </summary>
        public P_2P4_1(long pageNo , long multNo)
          : base(pageNo , multNo)
        {
        }

        /// <summary>
        /// Anropas så snart blanketten visas på skärmen.
        /// </summary>
        public override int PreProcessForm()
        {
            // Anropar underliggande klass.
            base.PreProcessForm();

            // The worksheet bar code for form 182, page "1", is written again on every display.
            SetField( 182000799 , ApplicationInfo.FormInfo.GetWorkSheetBarCode( 182, "1" ) );

            // The telephone number is copied from BasInfo only while the user has not edited
            // 182000106, so a manual entry survives later displays.
            if ( !IsUserChangedField( 182000106 ) )
            {
              SetField( 182000106 , WinSkattMain.Instance.BasInfo.TelephoneNo);
            }

            // RakenAr is split at '-' into 182000007 and 182000008. When RakenAr is empty, both
            // fields keep their values; without a '-' only 182000007 is set.
            if ( WinSkattMain.Instance.AppData.RakenAr.Length > 0 )
            {
              // Parts after the second '-' are ignored; for example "A-B-C" sets 182000007 to "A"
              // and 182000008 to "B".
              string[] arPnr = WinSkattMainClass.WinSkattMain.Instance.AppData.RakenAr.Split( '-' );
              SetField( 182000007 , arPnr[0] );
              if ( arPnr.Length > 1 )
                SetField( 182000008 , arPnr[1] );
            }

            // Locks 182000012 and 182000013 while form 216 instance 1 is linked to this form, and
            // unlocks them otherwise; GetValuesFromBPBF below may lock them again.
            if( FormModel.IsLinkedTo( 216 , 1 , 182 , 1 ) )
            {
              SetReadOnlyOnControls( true , true , 182000012,182000013 );
            }
            else
            {
              SetReadOnlyOnControls( false , false , 182000012,182000013 );
            }


        	  // Order matters: BLS and BPBF values and the BUF form values for form 182 must be in
        	  // place before SumAll computes from them.
        	  GetValuesFromBLS();
        	  GetValuesFromBPBF();
        	  SetValuesFromBUF_Forms( 182 );

        	  
        	  SumAll();

        	  // These texts are read back in ProcessLeftButtonClicked to find which form to open;
        	  // 182000907 and 182000909 both lead to BUFI.
        	  SetHyperlinkText( 182000902 , "BLS" );
            SetHyperlinkText( 182000903 , "BUFS" );
            SetHyperlinkText( 182000904 , "BUFH" );
            SetHyperlinkText( 182000905 , "BUFL" );
            SetHyperlinkText( 182000907 , "BUFI" );
            SetHyperlinkText( 182000909 , "BUFI" );
            SetHyperlinkText( 182000908 , "BPBF" );
        	   

            // Refreshes warnings for this form, page and instance after all fields above have been
            // set.
            WinSkattWarningManager.WinSkattWarningManager.Instance.UpdateCurrentForm( FormNo , MultNo , PageNo ); 

            // While the tax calculation dialog is open, and the process is not a far process, it
            // is told to refresh its combo box items and layout.
            if( WinSkattMain.Instance.SkatteberakningDialogOpen && !IsFarProcess  )
            {
              Skatteberakning.UpdateComboBoxItems = true;
              Skatteberakning.Update_Layout = true;
            }

            // The base result is discarded; display always reports 0.
            return 0;
        }


        /// <summary>
        /// Anropas innan blanketten sparas, skrivs ut eller skickas iväg via internet.
        /// </summary>
        public override int PostProcessForm()
        {
            // Nothing form-specific is needed before save, print or send; the base handles it.
            base.PostProcessForm();

            return 0;
        }

        /// <summary> 
        /// Process anropas innan formulärets information lagras till FormModel, Fält är ej tillgängliga 
        /// </summary>
        public override int PrePostProcessForm()
        {
            // i starts as the base result and becomes 1 if the user declines any of the deletions
            // below, which lets the caller see the refusal.
            int i = base.PrePostProcessForm();

            // Först och främst ska vi titta ifall 216 finns, i så fall ska den gamla R2 tas bort
            if( FormExist( 216 , 0 ) || FormExist( 183, 0))
            {

            	// Either form 216 or 183 triggers the question, but a YES always deletes instance
            	// 1 of both, together with their worksheet tabs.
            	QuickMessage.ReturnValue retValue = QuickMessage.Show( "Du har lagt upp R2 och/eller 2S i din deklaration. Dessa blanketter måste du plocka bort när du deklarerar en äkta bostadsrättsförening.\nVill du ta bort dem nu?" , "" , QuickMessage.Type.YESNO , QuickMessage.Image.WARNING );
              if( retValue == QuickMessage.ReturnValue.YES )
              {
                WinSkattMain.Instance.DeleteForm( 216 , 1 , false );
                WinSkattMain.Instance.DeleteTabItemToWorksheet( 216 , 1 );
                WinSkattMain.Instance.DeleteForm( 183 , 1 , false );
                WinSkattMain.Instance.DeleteTabItemToWorksheet( 183 , 1 );
              }
              else
              {
                i = 1;
              }
            }

            // Form 410 can have several instances; on YES, every instance is deleted, walking from
            // the first instance number until GetNextMultNoInForm returns 0.
            if( FormExist( 410 , 0 ) )
            {
              QuickMessage.ReturnValue retValue = QuickMessage.Show( "Du har lagt upp en 4314 i din deklaration. Dessa blanketter måste du plocka bort när du har en INK2.\nVill du ta bort dem nu?" , "" , QuickMessage.Type.YESNO , QuickMessage.Image.WARNING );
              if( retValue == QuickMessage.ReturnValue.YES )
              {
                long firstFormNo = 410;
                long multNo = GetFirstMultNoInForm( firstFormNo );
                while( multNo != 0 )
                {
                  WinSkattMain.Instance.DeleteForm( 410 , multNo , false );
                  WinSkattMain.Instance.DeleteTabItemToWorksheet( 410 , multNo );
                  multNo = GetNextMultNoInForm( firstFormNo , multNo );
                }
              }
              else
              {
                i = 1;
              }
            }

            return i;
        }

        /// <summary>
        /// Anropas så fort en ruta på blanketten ändrats. Rutans nummer skickas med som inparameter.   
        /// </summary>   
        /// <param name="controlNo">Rutans nummer.</param>
        public override int ProcessControl( long controlNo )
        {
            // The base handler runs first, and this switch adds form-specific checks and
            // recalculation.
            base.ProcessControl( controlNo );

            switch ( controlNo )
            {
              case 182000005:
                CheckPersonNumber( controlNo , 0 );
                  break;
              // Both parts of the split field are flagged as changed by the user whichever one was
              // edited, then the edited one is checked as a date.
              case 182000008:
              case 182000007:
                 SetUserChangedField( 182000007 , true ); 
                 SetUserChangedField( 182000008 , true );
                 CheckDate( controlNo , 0 );
                 break;
              case 182000034:
                CheckDate( controlNo , 0 );
                break;

              // The value is passed through CTMath.PosValue and stored back before the tax
              // calculation is triggered.
              case 182000031:
                SetField( 182000031 , CTMath.PosValue( GetField( 182000031 ) ) );

                if ( WinSkattMain.Instance.SkatteberakningDialogOpen )
                {
                  Skatteberakning.UpdateBerakning = true;
                }
                else
                {
                  Skatteberakning.SumAll( false );
                }

                break;

              // All these amount fields only need the tax calculation refreshed, deferred while
              // the dialog is open or run immediately otherwise.
              case 182000012:
              case 182000013:
              case 182000023:
              case 182000024:
              case 182000052:
              case 182000062:
              case 182000064:
              case 182000065:
              case 182000072:
              case 182000074:
              case 182000077:
              case 182000082:
              case 182000086:
              case 182000088:// Fall-through
                if ( WinSkattMain.Instance.SkatteberakningDialogOpen )
                {
                  Skatteberakning.UpdateBerakning = true;
                }
                else
                {
                  Skatteberakning.SumAll( false );
                }
                break;

                // Toggling 182000906 re-evaluates the lock on 182000012 and 182000013. If the form
                // is linked to 216 and the box is now checked but no 604 form exists, the user is
                // warned and form 604 instance 1 is opened. BPBF values are then pulled again and
                // everything is summed.
                case 182000906:
                    
                    if ( FormModel.IsLinkedTo( 216 , 1 , 182 , 1 ) )
                    {
                      SetReadOnlyOnControls( true , true , 182000012 , 182000013 );
                      if ( IsXSet( controlNo ) && !FormExist( 604 ) )
                      {
                        QuickMessage.Show( "Du har på huvudblankett 2 kryssat för att bolaget är ett äkta privatbostadsföretag. Dessa företag beskattas enligt specialla regler. Använd gärna bilaga BPBF för beräkning av resultatet." , "Beskrivning:" , QuickMessage.Type.OK , QuickMessage.Image.WARNING );
                        WinSkattMain.Instance.ShowForm( 604 , 1 );
                      }
                    }
                    else
                    {
                      SetReadOnlyOnControls( false , false , 182000012 , 182000013 );
                    }


                    GetValuesFromBPBF();
                    SumAll();
                                      
                    break;
                    
                // Besides recalculation, this field also refreshes the warnings for this form
                // instance.
                case 182000021:
                    if ( WinSkattMain.Instance.SkatteberakningDialogOpen )
                    {
                      Skatteberakning.UpdateBerakning = true;
                    }
                    else
                    {
                      Skatteberakning.SumAll( false );
                    }
                    WarningManager.Instance.UpdateCurrentForm( this.FormNo , this.MultNo , this.PageNo );             

                    break;

            }
            return 0;
        }

        /// <summary> 
        /// Process anropas informationen som finns i ruta kontrolleras innan ovh click på afidniungsark utförs
        /// </summary> 
        /// <param name="controlNo">Rutans nummer.</param>
        public override int ProcessLeftButtonClicked( long controlNo )
        {
            // Only the hyperlink fields set in PreProcessForm are handled here; other controls get
            // just the base handling.
            base.ProcessLeftButtonClicked( controlNo );

            switch( controlNo )
            {
                case 182000902:
                case 182000903:
                case 182000904:
                case 182000905:
                case 182000907:
                case 182000908:
                case 182000909:
                    string hyperlinkText = GetHyperlinkText( controlNo );
                    long fieldControlNo = 0;
                    // The target form comes from the hyperlink text, and the default instance is
                    // the first free one, which opens a new instance.
                    long formNo = GetFormNoFromHyperlinkText( hyperlinkText );
                    long multNo = GetFirstFreeMultNoInForm( formNo );
                    Form thisForm = FormModel.GetForm( FormNo , MultNo );
                    bool formExist = FormExist( formNo , 0 );

                    // For an existing non-main form, the instance linked to this form is
                    // preferred. Without such a link, a multi-instance form whose first free
                    // number is above 1 opens its first existing instance instead.
                    if ( formExist && !ApplicationInfo.FormInfo.IsMainForm( formNo ) )
                    {
                      if ( FormModel.GetFirstFormLinkedToForm( formNo , thisForm ) != null )
                      {
                        multNo = FormModel.GetFirstFormLinkedToForm( formNo , thisForm ).MultNo;
                      }
                      else if ( ApplicationInfo.FormInfo.IsMultiple( formNo ) && multNo > 1 )
                      {
                        multNo = GetFirstMultNoInForm( formNo );
                      }
                    }

                    // Maps each hyperlink to a control on the target form, which is converted to a
                    // field number when the form is opened.
                    switch( controlNo )
                    {
                      case 182000902:
                        fieldControlNo = 595000002;
                        break;
                      case 182000903:
                        fieldControlNo = 560000004;
                        break;
                      case 182000904:
                        fieldControlNo = 565000004;
                        break;
                      case 182000905:
                        fieldControlNo = 570000004;
                        break;
                      case 182000907:
                      case 182000909:
                        fieldControlNo = 575000004;
                        break;
                      case 182000908:
                        fieldControlNo = 604;
                        break;
                    }

                    // Form 604 is opened without a target field, so its entry in the mapping above
                    // is not used.
                    if ( formNo == 604 )
                    {
                      WinSkattMain.Instance.ShowForm( formNo , multNo );
                    }
                    else
                    {
                      WinSkattMain.Instance.ShowForm( formNo , 0 , MainForm.ControlNoToFieldNo( fieldControlNo ) , multNo );
                    }
                    break;
            }
          return 0;
        }

        /// <summary>
        /// Process anropas då högerklick i ruta
        /// </summary>
        public override Int32 ProcessRightMouseButtonDown(Int64 controlNo, Int64 choice)
        {
            // The choice argument is ignored; the right-click is handled as a button click on the
            // same control.
            ProcessButtonClicked(controlNo);

            return 0;

        }


        /// <summary>
        /// Hämtar uppgifter från BLS
        /// </summary>
        public void GetValuesFromBLS()
        {
            // When 182 is linked to 595, the four imported fields are locked and overwritten;
            // without the link they are unlocked and keep whatever the user typed.
            if ( IsLinked( 182 , 595 ) )
            {
                SetReadOnlyOnControls( true , true , new long[]
                { 
                  182000021 , 
                  182000023 ,
                  182000024 , 
                  182000031
                }
                );

                double plus = 0d;
                double minus = 0d;
                // Only 595 instances linked to form 182 instance 1 count. Non-negative values of
                // 595000047 add to plus and negative ones add to minus through CTMath.AbsNegValue;
                // for example, values 100 and 25 give plus 125.
                for ( long multNo = GetFirstMultNoInForm( 595 ) ; multNo != 0 ; multNo = GetNextMultNoInForm( 595 , multNo ) )
                {
                  if ( FormModel.IsLinkedTo( 595, multNo, 182, 1 ) )
                  {
                    double dValue = GetField( 595000047, multNo );
                    if ( dValue >= 0 )
                      plus += dValue;
                    else
                      minus += CTMath.AbsNegValue( dValue );
                  }
                }

                double bls55Value = GetLinkValue( 182 , 595 , 595000055 );
                double bls193Value = GetLinkValue( 182 , 595 , 595000193 );

                SetField( 182000021 , plus );
                SetField( 182000031 , minus );
                SetField( 182000023 , bls55Value );
                SetField( 182000024 , bls193Value );
            }
            else
            {
              SetReadOnlyOnControls( false , false , 182000021 , 182000023 , 182000024, 182000031 );
            }
        }

        /// <summary>
        /// Hämtar uppgifter från BPBF
        /// </summary>
        public void GetValuesFromBPBF()
        {
          
            // foundLink records whether any 604 instance is linked to this 182 instance; it drives
            // both whether values are written and whether the fields are unlocked.
            bool foundLink = false ;
            double totaltForandringsLan = 0;
            double totaltForandringSkuld = 0;
            for (long multNo = GetFirstMultNoInForm(604); multNo != 0; multNo = GetNextMultNoInForm(604, multNo))
            {
                if (FormModel.IsLinkedTo(604, multNo, 182, MultNo))
                {
                  foundLink = true;
                  totaltForandringsLan += GetField(604000030, multNo);
                  totaltForandringSkuld += GetField(604000031, multNo);
                }
            }

            // The totals are written and locked when a link was found and either 182000906 is
            // checked or neither 216 nor 183 exists. A total is shown as 0 only when both totals are 0.
            if( ( IsXSet(182000906) || ( !FormExist(216) && !FormExist(183) ) )
              && foundLink )
            {
              if( totaltForandringsLan == 0 && totaltForandringSkuld == 0 )
                SetShowZero( true , 182000012 );
              else
                SetShowZero( false , 182000012 );
              SetField( 182000012 , totaltForandringsLan );
              SetField( 182000013, totaltForandringSkuld);

              SetReadOnlyOnControls(true , true , 182000012 , 182000013 );
            }
            // Did link exist but has now been removed.
            if ( IsXSet(182000906) && !foundLink )
            {
              SetReadOnlyOnControls( false , false , 182000012 , 182000013 );
            }
            
        }

        /// <summary>
        /// Räknar ut alla beräkningar på blanketten.
        /// </summary>
        public override void SumAll()
        {
          // While form 216 instance 1 is linked and 182000906 is unchecked, 182000012 and
          // 182000013 come from 216. For example, dSkatt -5 with dAtt 0 writes 0 to 182000012 with
          // zero display off. Zero display is on only when both source fields are 0.
          if( FormModel.IsLinkedTo( 216 , 1 , 182 , 1 ) )
          {
            double dSkatt = GetField( 216000066 , 1 );
            double dAtt = GetField( 216000067 , 1 );

            if( !IsXSet( 182000906 ) )
            {
              if( dSkatt > 0 )
              {
                SetShowZero( false , 182000012 );
                SetField( 182000012 , dSkatt );
              }
              else if( dSkatt == 0 && dAtt == 0 )
              {
                SetShowZero( true , 182000012 );
                SetField( 182000012 , 0 );
              }
              else
              {
                SetShowZero( false , 182000012 );
                SetField( 182000012 , 0 );
              }
              // 182000013 takes 216000067 unchanged, whatever its sign.
              SetField( 182000013 , GetField( 216000067 , 1 ) );
            }
            
          }

          // This recalculation runs even when the form is not linked to 216, so every SumAll call
          // refreshes the tax calculation.
          if( WinSkattMain.Instance.SkatteberakningDialogOpen )
          {
            Skatteberakning.UpdateBerakning = true;
          }
          else
          {
            Skatteberakning.SumAll( false );
          }
        }

    }
}

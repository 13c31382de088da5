using System.Windows;
using CommonWinSkattFunctions;
using System.Windows.Controls;
using CoreMain;
using CoreMainForm;
using CoreTableModel;
using CoreConversionManager;

namespace Forms
{
   public class P_BJA_19 : P_BJA
   {
      public P_BJA_19(long pageNo, long multNo) : base ( pageNo, multNo)
      { }
      public override int PreProcessForm()
      {
         //Sök första året
         if (!IsFarProcess)
         {
            long StartYear = 0;
            SetStartYear(ref StartYear);
            if(StartYear == PageNo)
            {
               SetCheckBoxStatus(630090009, false);
               EnableControl (630090009, false);
            }
            else
            {
               EnableControl (630090009, true);
            }
         }
         base.PreProcessForm ();
         UpdatePage19();
         return 0;
      }
      public override int PostProcessForm()
      {
         base.PostProcessForm();
         return 0;
      }
      public override int ProcessControl(long controlNo)
      {
         base.ProcessControl(controlNo);

         switch(controlNo)
         {
            case 630090002:
               //Verksamhet 
               UpdateVerksamhet(controlNo);
               break;
            case 630090003:
            case 630090004:
               ToggleCheckBoxStatusX(controlNo, new long[] { 630090003, 630090004 });
               break;
            case 630090009:
               UpdatePage19();
               break;
            case 630090010:
               //Fordonsavdrag 1-4 vid varje k-ruta
               UpdatePage19();
               break;
            case 630090011:
               //Fordonsavdrag 1-4 vid varje k-ruta
               UpdatePage19();
               break;
            case 630090012:
               //Fordonsavdrag 1-4 vid varje k-ruta
               UpdatePage19();
               break;
            case 630090013:
               //Fordonsavdrag 1-4 vid varje k-ruta
               UpdatePage19();
               break;
            case 630090014:
               UpdatePage19();
               break;
            case 630090015:
               //Fordonsavdrag 1-4 vid varje k-ruta
               UpdatePage19();
               break;
            case 630090017:
               //Fordonsavdrag 1-4 vid varje k-ruta
               UpdatePage19();
               break;
            case 630090018:
               //Fordonsavdrag 1-4 vid varje k-ruta
               UpdatePage19();
               break;
            case 630090019:
               //Fordonsavdrag 1-4 vid varje k-ruta
               UpdatePage19();
               break;
            case 630090020:
               //Fordonsavdrag 1-4 vid varje k-ruta
               UpdatePage19();
               break;
            case 630090021:
               //Fordonsavdrag 1-4 vid varje k-ruta
               UpdatePage19();
               break;
            case 630090022:
               UpdatePage19();
               break;
            case 630090023:
               UpdatePage19();
               break;
            case 630090024:
               UpdatePage19();
               break;
            case 630090025:
               UpdatePage19();
               break;
         }
         return 0;
      }
      public override int ProcessRightMouseButtonDown(long controlNo,long choice)
      {
         //Base check
        ProcessButtonClicked(controlNo);

         return 0;
      }
   }
}

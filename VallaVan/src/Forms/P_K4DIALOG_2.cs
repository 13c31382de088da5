/*
 * Handles page 2 of the K4 dialog, a table of 16 rows of seven fields each. The rows sit in two
 * blocks starting at 226005169 and 226005278, and consecutive rows are 7 numbers apart. When a
 * field changes, a first switch handles ditto copies and date checks, and a second switch
 * recomputes that row: an average over its first four fields and a split of a difference into the
 * last two. Every change, handled or not, ends with a refresh of page 1.
 */
using System;
using CommonWinSkattFunctions;
using CoreCommonTypes;
using CoreFileSerializer;
using CoreFormModel;
using CoreInfo;
using CoreMainForm;
using CoreTableModel;
using CoreUtilities;

namespace Forms
{
    /// <summary> 
    /// Visar fält i blanketten K4. <c>Sida 2</c> 
    /// Activator.CreateInstance ( Type . GetType ( "Forms . P_K4DIALOG_2" , true ) , new object []
    /// { < i > PageNo</i > , < i > MultNo</i > } ) as P_K4DIALOG_2 ;
    /// </summary> 
    public class P_K4DIALOG_2 : P_K4DIALOG
    {
        /// <summary>
        /// Only forwards page and instance numbers; all state is held by P_K4DIALOG and its bases.
        /// </summary>
        public P_K4DIALOG_2(long pageNo , long multNo) : base ( pageNo , multNo ) { }

        /// <summary> 
        /// Anropas så snart blanketten visas på skärmen.
        /// </summary> 
        public override Int32 PreProcessForm()
        {
            // Anropar underliggande klass. 
            base.PreProcessForm();

            // The person number from BasInfo is written each time the page is shown.
            SetField(226005010, WinSkattMainClass.WinSkattMain.Instance.BasInfo.PersonNo);
            
            
            // Values are fetched from BAR before UpdatePage2 runs, so the page update works on the
            // fetched data.
            GetValuesFromBARtoPage2();
            UpdatePage2();
    
            return 0;
        }

        /// <summary>
        /// Anropas innan blanketten sparas, skrivs ut eller skickas iväg via internet.
        /// </summary>
        public override Int32 PostProcessForm()
        {
          // Nothing page-specific is needed before save, print or send.
          base.PostProcessForm();

            return 0;
        }

        /// <summary>
        /// Anropas så fort en ruta på blanketten ändrats. Rutans nummer skickas med som inparameter.  
        /// </summary>   
        /// <param name="controlNo">Rutans nummer.</param> 
        public override int ProcessControl( long controlNo )
        {
          base.ProcessControl( controlNo );
      
          switch( controlNo )
          {
            // A ditto mark or "+" in these fields copies the same column from the row above, since
            // controlNo - 7 is the previous row (226005177 takes 226005170). The first row of each
            // block is not listed because it has no row above it in its block.
            case 226005177: case 226005184: case 226005191: case 226005198: case 226005205: case 226005212:
            case 226005219: case 226005286: case 226005293: case 226005300: case 226005307:
            case 226005314: case 226005321: case 226005328:
              if ( GetXField( controlNo , null ) == "\"" || GetXField( controlNo , null ) == "+" )
                SetField( controlNo , GetXField( controlNo - 7 , null ) );
              break;
            
            // The third field of every row is checked as a date.
            case 226005171: case 226005178: case 226005185: case 226005192: case 226005199: case 226005206:
            case 226005213: case 226005220: case 226005280: case 226005287: case 226005294:
            case 226005301: case 226005308: case 226005315: case 226005322: case 226005329:
              CheckDate( controlNo , 0 );        
              break;
          }

          // Runs after the switch above, so a ditto copy or date check is already applied when the
          // row is recomputed.
          switch( controlNo )
          {
              // Kolla input på alla "egna" kolumner
            case 226005169: case 226005170: case 226005171: case 226005172:
              // Editing any of a row's first four fields recomputes its average from those four,
              // then the row's split. Editing fields five to seven redoes only the split.
              GetAverageValue( 226005169 , 226005170 , 226005171 , 226005172 , 0);
              ProcessOneRowPage2IngenSchablon( 226005175);
              break;
            case 226005173: case 226005174: case 226005175:
              ProcessOneRowPage2IngenSchablon( 226005175);
              break;

            case 226005176: case 226005177: case 226005178: case 226005179:
              GetAverageValue( 226005176 , 226005177 , 226005178 , 226005179 , 0);
              ProcessOneRowPage2IngenSchablon( 226005182);
              break;
            case 226005180: case 226005181: case 226005182:
              ProcessOneRowPage2IngenSchablon( 226005182);
              break;

            case 226005183: case 226005184: case 226005185: case 226005186:
              GetAverageValue( 226005183 , 226005184 , 226005185 , 226005186 , 0);
              ProcessOneRowPage2IngenSchablon( 226005189);
              break;
            case 226005187: case 226005188: case 226005189:
              ProcessOneRowPage2IngenSchablon( 226005189);
              break;

            case 226005190: case 226005191: case 226005192: case 226005193:
              GetAverageValue( 226005190 , 226005191 , 226005192 , 226005193 , 0);
              ProcessOneRowPage2IngenSchablon( 226005196);
              break;
            case 226005194: case 226005195: case 226005196:
              ProcessOneRowPage2IngenSchablon( 226005196);
              break;

            case 226005197: case 226005198: case 226005199: case 226005200:
              GetAverageValue( 226005197 , 226005198 , 226005199 , 226005200 , 0);
              ProcessOneRowPage2IngenSchablon( 226005203);
              break;
            case 226005201: case 226005202: case 226005203:
              ProcessOneRowPage2IngenSchablon( 226005203);
              break;

            case 226005204: case 226005205: case 226005206: case 226005207:
              GetAverageValue( 226005204 , 226005205 , 226005206 , 226005207 , 0);
              ProcessOneRowPage2IngenSchablon( 226005210);
              break;
            case 226005208: case 226005209: case 226005210:
              ProcessOneRowPage2IngenSchablon( 226005210);
              break;

            case 226005211: case 226005212: case 226005213: case 226005214:
              GetAverageValue( 226005211 , 226005212 , 226005213 , 226005214 , 0);
              ProcessOneRowPage2IngenSchablon( 226005217);
              break;
            case 226005215: case 226005216: case 226005217:
              ProcessOneRowPage2IngenSchablon( 226005217);
              break;

            case 226005218: case 226005219: case 226005220: case 226005221:
              GetAverageValue( 226005218 , 226005219 , 226005220 , 226005221 , 0);
              ProcessOneRowPage2IngenSchablon( 226005224);
              break;
            case 226005222: case 226005223: case 226005224:
              ProcessOneRowPage2IngenSchablon( 226005224);
              break;

            case 226005278: case 226005279: case 226005280: case 226005281:
              GetAverageValue( 226005278 , 226005279 , 226005280 , 226005281 , 0);
              ProcessOneRowPage2IngenSchablon( 226005284);
              break;
            case 226005282: case 226005283: case 226005284:
              ProcessOneRowPage2IngenSchablon( 226005284);
              break;

            case 226005285: case 226005286: case 226005287: case 226005288:
              GetAverageValue( 226005285 , 226005286 , 226005287 , 226005288 , 0);
              ProcessOneRowPage2IngenSchablon( 226005291);
              break;
            case 226005289: case 226005290: case 226005291:
              ProcessOneRowPage2IngenSchablon( 226005291);
              break;

            case 226005292: case 226005293: case 226005294: case 226005295:
              GetAverageValue( 226005292 , 226005293 , 226005294 , 226005295 , 0);
              ProcessOneRowPage2IngenSchablon( 226005298);
              break;
            case 226005296: case 226005297: case 226005298:
              ProcessOneRowPage2IngenSchablon( 226005298);
              break;

            case 226005299: case 226005300: case 226005301: case 226005302:
              GetAverageValue( 226005299 , 226005300 , 226005301 , 226005302 , 0);
              ProcessOneRowPage2IngenSchablon( 226005305);
              break;
            case 226005303: case 226005304: case 226005305:
              ProcessOneRowPage2IngenSchablon( 226005305);
              break;

            case 226005306: case 226005307: case 226005308: case 226005309:
              GetAverageValue( 226005306 , 226005307 , 226005308 , 226005309 , 0);
              ProcessOneRowPage2IngenSchablon( 226005312);
              break;
            case 226005310: case 226005311: case 226005312:
              ProcessOneRowPage2IngenSchablon( 226005312);
              break;

            case 226005313: case 226005314: case 226005315: case 226005316:
              GetAverageValue( 226005313 , 226005314 , 226005315 , 226005316 , 0);
              ProcessOneRowPage2IngenSchablon( 226005319);
              break;
            case 226005317: case 226005318: case 226005319:
              ProcessOneRowPage2IngenSchablon( 226005319);
              break;

            case 226005320: case 226005321: case 226005322: case 226005323:
              GetAverageValue( 226005320 , 226005321 , 226005322 , 226005323 , 0);
              ProcessOneRowPage2IngenSchablon( 226005326);
              break;
            case 226005324: case 226005325: case 226005326:
              ProcessOneRowPage2IngenSchablon( 226005326);
              break;

            case 226005327: case 226005328: case 226005329: case 226005330:
              GetAverageValue( 226005327 , 226005328 , 226005329 , 226005330 , 0);
              ProcessOneRowPage2IngenSchablon( 226005333); 
              break;
            case 226005331: case 226005332: case 226005333:
              ProcessOneRowPage2IngenSchablon( 226005333); 
              break;
          }
          // Page 1 is refreshed after every field change, including fields handled by neither
          // switch.
          UpdatePage1();

          return 0;
        }

        /// <summary>
        /// Process anropas då högerklich i ruta
        /// </summary>
        public override Int32 ProcessRightMouseButtonDown( Int64 controlNo , Int64 choice )
        {
            // choice is not used; the right-click is handled as a button click on the same
            // control.
            ProcessButtonClicked(controlNo);

            return 0;

         }

      /// <summary>
      /// Räknar ut ingenSchablon, från övrigt per kolumn.
      /// </summary>
      /// <param name="controlNo">Rutans nummer.</param>
      public void ProcessOneRowPage2IngenSchablon( Int64 controlNo )
      {
        // controlNo is the row's last field. The difference of the fields three and two before it
        // is split: CTMath.PosValue goes to the field before controlNo and CTMath.AbsNegValue to
        // controlNo, each passed through CTMath.RoundDown. For example, 226005175 reads 226005172
        // and 226005173 and writes 226005174 and 226005175.
        double dValue = GetField( controlNo - 3 , null ) - GetField( controlNo - 2, null );
        SetField( controlNo - 1 , CTMath.RoundDown( CTMath.PosValue( dValue ) ) );
        SetField( controlNo , CTMath.RoundDown( CTMath.AbsNegValue( dValue ) ) );
      }

   }
}

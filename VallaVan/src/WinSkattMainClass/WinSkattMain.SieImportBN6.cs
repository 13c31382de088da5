/*
 * Imports account balances from an SIE file into the BN6 form (form number 585) for the main
 * WinSkattMain class, and lists accounts that could not be placed on a separate form 802.
 * DoImportToBN6 parses the file into sieImport, checks the organisation number and the current
 * main form, picks a BN6 multiple and asks before overwriting it. It then resets every running
 * total with InitSieDataFields and passes each parsed account to ImportSieToBN6 or
 * ImportSieToBN6EUBAS99, which add its IB and UB into fields named after account-number ranges.
 * Those totals are then written to fixed field ids on the BN6 page. The total fields, _checkSIE
 * and showCHKSIE are shared instance state, so the reset has to happen before the account loop and
 * the write-out has to come after it.
 */
using System;
using System.Data;
using System.Printing;
using System.Printing.Interop;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Ink;
using CommonWinSkattFunctions;
using CoreMain;
using CoreFormModel;
using CoreTableModel;
using WinSkattMainClass;
using CoreConversionManager;
using CorePrintEngine;
using CoreFileSerializer;
using CoreInfo;
using CoreImportExport.SIE;
using CoreSharedResources.Dialogs;

namespace WinSkattMainClass
{
	public partial class WinSkattMain : MainCore
	{
        /// <summary>
        /// Runs the whole import and returns early whenever the user declines a question or the
        /// main form is one of the rejected numbers. multNo is used as passed in only when form 585
        /// has no existing multiple; otherwise it is replaced by a chosen or first existing
        /// multiple. importBas96 chooses both the summing routine and the set of totals written to
        /// the form.
        /// </summary>
        public void DoImportToBN6(String filePath, long multNo, bool importBas96)
        {
            sieImport = new SieKontoImport(); //importera siefilen som tidigare frågats efter

            // The parser is given sieImport to fill, so the kontoList read in the loop further
            // down comes from this Compile call.
            SieKontoParser parser = new SieKontoParser(sieImport, filePath, true);
            parser.Compile(false);
            Konto kToImport = null; //kontodata som importeras en i taget
            bool isAbOrgNo = false;
            bool isHbOrgNo = false;
            WinSkattForm formHelper = new WinSkattForm(0, 0);//öppnar huvudformuläret (orgnr och tf§)          
                
            // The length check guarantees that index 2 exists for the Substring calls below. For
            // example, "556…" gives first digit 5 and third digit 6, which is neither 0 nor 1, so
            // it counts as AB. "916…" gives first digit 9, second digit 1 and third digit 6, so it
            // counts as HB.
            if (SieImport.personNo.Length > 3) //kontrollerar om tf§ och nr har rätt värden
            {
                if (SieImport.personNo.Substring(0, 1) == "5" && SieImport.personNo.Substring(2, 1) != "0" && SieImport.personNo.Substring(2, 1) != "1") //AB orgnr
                {
                    isAbOrgNo = true;
                }
                if (SieImport.personNo.Substring(0, 1) == "9" && SieImport.personNo.Substring(1, 1) != "0" && SieImport.personNo.Substring(2, 1) != "0" && SieImport.personNo.Substring(2, 1) != "1") //HB orgnr
                {
                    isHbOrgNo = true;
                }
            }
            // Each comparison calls GetMainForm again. If the current main form number matches any
            // value in the list, the user is told to switch form and nothing is imported.
            if (formHelper.GetMainForm(null) == 135 || formHelper.GetMainForm(null) == 214 || formHelper.GetMainForm(null) == 190 || formHelper.GetMainForm(null) == 214 || formHelper.GetMainForm(null) == 140 || formHelper.GetMainForm(null) == 217)//om fel deklaration
            {
                QuickMessage.Show("Du måste byta till: Allmän självdeklaration för att importera denna SIE fil.", "BL Skatt 2013.13.106", QuickMessage.Type.Information, QuickMessage.Image.Information, false, "");
                return;//avbryter importen
            }
            //identifiera BN6 etc 

            formHelper = null;//nollar formHelper

            QuickMessage.ReturnValue abAnswer;
            QuickMessage.ReturnValue hbAnswer;
            // The AB question is asked first. The HB question is only reached when AB was not
            // detected. Both flags cannot be true together, because they require different first
            // digits. Answering No to either question stops the import before any form is touched.
            if (SieImport.personNo.Length != 0 && isAbOrgNo != false)   //Sie filens orgnr tyder på att det inte är en BEL fil att importerer
            {
                abAnswer = QuickMessage.Show("Sie filen är sannolikt för ett AB, BL Skatt importerar till BN6. Vill du fortfarande importera filen till BN6?", "BL Skatt 2013.13.106", QuickMessage.Type.YesNo, QuickMessage.Image.Question, false, "");
                if (abAnswer == QuickMessage.ReturnValue.No)//om svar nej .......
                {
                    return;//avbryter funktionen
                }
            }
            else if (SieImport.personNo.Length != 0)
            {
                if (isHbOrgNo)
                {
                    hbAnswer = QuickMessage.Show("Sie filen är sannolikt för ett HB, BL Skatt importerar till BN6. Vill du fortfarande importera filen till BN6?", "BL Skatt 2013.13.106", QuickMessage.Type.YesNo, QuickMessage.Image.Question, false, "");
                    if (hbAnswer == QuickMessage.ReturnValue.No)//om svar nej .......
                    {
                        return;//avbryter funktionen
                    }
                }
            }
            //hämtar in multiple form BN6
            long formNo = 585;
            // Stays 0 when there is no form model or form 585 has no multiple yet. In that case
            // the caller's multNo is used unchanged.
            long firstMultNo = 0;
            // The selection dialog is only shown when a second multiple exists, meaning
            // GetNextMultNo returns non-zero. With a single multiple, that one is used directly.
            // If the dialog is cancelled, firstMultNo keeps the first multiple rather than ending
            // the import.
            if (Instance.FormModel != null && Instance.FormModel.GetFirstMultNo(formNo) != 0)
            {
                firstMultNo = Instance.FormModel.GetFirstMultNo(formNo);
                if (firstMultNo != 0 && Instance.FormModel.GetNextMultNo(formNo, firstMultNo) != 0)
                {
                    WinSkattDialogs.AskForMultiple.Open(formNo, "Importera till befintlig BN6");//Importera till multipel BN6

                    if (!WinSkattDialogs.AskForMultiple.Cancel)
                    {
                        firstMultNo = WinSkattDialogs.AskForMultiple.GetMultNo();
                    }
                }
                multNo = firstMultNo;//sätter multNo=firstMultNo------
            }
            // Prompt user that this will override data Hantering-annat
            if (base.FormModel.GetForm(formNo, multNo) != null)
            {
                // Any answer other than Yes ends the import, so the existing BN6 is left as it
                // was.
                QuickMessage.ReturnValue answer = QuickMessage.Show("Vill du skriva över befintligt BN6? I annat fall avbryts importen.", "BL Skatt 2013.13.106", QuickMessage.Type.YesNo, QuickMessage.Image.Question, false, "");
                if (answer != QuickMessage.ReturnValue.Yes)
                {
                    return;
                }
            }
           // The summing routines add to the current value of each total, so this reset must come
           // before the loop. Without it, a second import in the same session would add on top of
           // the first one's sums. It also clears showCHKSIE.
           InitSieDataFields();

           // CreateCHSKSIE builds its rows from _checkSIE, so emptying it here keeps entries left
           // over from an earlier run out of the list.
           _checkSIE.Clear();


            // Accounts are processed in list order. Because each call only adds to totals, the
            // order does not change the final sums.
            for (int i = 0; i < sieImport.kontoList.Count; i++)//SieImport. har flera uppgifter än kontoList
            {
                kToImport = sieImport.kontoList[i] as Konto;

                if (importBas96)//om Bas96
                {
                    // Note the argument order: UB is passed before IB, matching the parameter
                    // order of the summing routines.
                    ImportSieToBN6(kToImport.kontoNo, kToImport.kontoName, kToImport.UB, kToImport.IB);
                }
                else //Annars EUBAS97 och annat
                {
                    ImportSieToBN6EUBAS99(kToImport.kontoNo, kToImport.kontoName, kToImport.UB, kToImport.IB);
                }
            }

            // Form 102, multiple 1, is created together with its GUI form only when it does not
            // exist yet. An existing one is left untouched.
            if (base.FormModel.GetForm(102, 1) == null)
            {
                CreateForm(102, 1);//skapa EK1
                Instance.CreateGUIForm(102, 0, 0, 1, -1);
            }
            // With multNo 0 nothing is created here. In that case the GetForm check below decides
            // whether any totals are written at all.
            if (multNo > 0)
            {
                CreateForm(formNo, multNo);//skapa BN6
                Instance.CreateGUIForm(formNo, 0, 0, multNo, -1);
            }
  
           

            if (base.FormModel.GetForm(formNo, multNo) != null)
            {
                // Field 585000055 is read before the page is cleared and written back afterwards,
                // so ClearFields does not lose it. A field never written counts as 0.
                Field netto_ = base.FormModel.GetForm(formNo, multNo).GetPage(585000).GetField(585000055);
                // A missing value becomes 0, then "0", then 0.0. This preserved number is written
                // back to the same field in both branches after the clear.
                double _585000055 = double.Parse((netto_.GetCurrent().Value ?? 0).ToString());//sparar ner enskilda bälagans värde i temporär double
                base.FormModel.GetForm(formNo, multNo).GetPage(585000).ClearFields();//Rensar informationen från fälten              
                
                // Both branches write the same field ids and differ only in which totals they
                // read. IB totals go to 585000xxx and UB totals to the matching 585005xxx id. For
                // example, IBkonto1010_1019 goes to 585000005 and UBkonto1010_1019 to 585005005.
                if (importBas96)
                {
                    // The form object is bound to this specific BN6 multiple, so every SetField
                    // below lands in the multiple chosen earlier.
                    WinSkattForm bn6Form = new WinSkattForm(formNo, multNo);//öppnar BN6-formuläret
                    // The same SieImport.name is written to both 585000002 and 585005002, so the
                    // IB and UB sections carry the same name.
                    bn6Form.SetField(585000002, SieImport.name); //hämta siefilens namn
                    bn6Form.SetField(585000005, IBkonto1010_1019);
                    bn6Form.SetField(585000006, IBkonto1020_1099);
                    bn6Form.SetField(585000010, IBkonto1200_1299);
                    bn6Form.SetField(585000011, IBkonto1300_1399);
                    bn6Form.SetField(585000013, IBkonto1400_1469);
                    bn6Form.SetField(585000012, IBkonto1470_1489);
                    bn6Form.SetField(585000015, IBkonto1490_1499);
                    bn6Form.SetField(585000014, IBkonto1500_1599);
                    bn6Form.SetField(585000007, IBkonto1613_1617__1619);
                    bn6Form.SetField(585000017, IBkonto1618);
                    bn6Form.SetField(585000019, IBkonto1620_1639);
                    bn6Form.SetField(585000020, IBkonto1640_1689);
                    bn6Form.SetField(585000023, IBkonto1690_1799__1960_1969__1990_1999);
                    bn6Form.SetField(585000022, IBkonto1800_1899);
                    bn6Form.SetField(585000025, IBkonto2100_2199);
                    bn6Form.SetField(585000027, IBkonto2300_2309__2340_2399);
                    bn6Form.SetField(585000026, IBkonto2310_2339);
                    bn6Form.SetField(585000028, IBkonto2410_2439__2480_2489);
                    bn6Form.SetField(585000031, IBkonto2010_2090__2200_2299__2530_2699);
                    bn6Form.SetField(585000030, IBkonto2510_2529);
                    bn6Form.SetField(585000032, IBkonto2700_2799);
                    bn6Form.SetField(585000033, IBkonto2820_2829);
                    bn6Form.SetField(585000034, IBkonto2830_2839);
                    bn6Form.SetField(585000040, IBkonto2800_2819__2840_2849__2860_2869__2880_2889);
                    bn6Form.SetField(585000055, _585000055);//sätter ursprungsvärdet på 585000055
                    bn6Form.SetField(585005002, SieImport.name); //hämta siefilens namn
                    bn6Form.SetField(585005005, UBkonto1010_1019);
                    bn6Form.SetField(585005006, UBkonto1020_1099);
                    bn6Form.SetField(585005010, UBkonto1200_1299);
                    bn6Form.SetField(585005011, UBkonto1300_1399);
                    bn6Form.SetField(585005013, UBkonto1400_1469);
                    bn6Form.SetField(585005012, UBkonto1470_1489);
                    bn6Form.SetField(585005015, UBkonto1490_1499);
                    bn6Form.SetField(585005014, UBkonto1500_1599);
                    bn6Form.SetField(585005007, UBkonto1613_1617__1619);
                    bn6Form.SetField(585005017, UBkonto1618);
                    bn6Form.SetField(585005019, UBkonto1620_1639);
                    bn6Form.SetField(585005020, UBkonto1640_1689);
                    bn6Form.SetField(585005023, UBkonto1690_1799__1960_1969__1990_1999);
                    bn6Form.SetField(585005022, UBkonto1800_1899);
                    bn6Form.SetField(585005025, UBkonto2100_2199);
                    bn6Form.SetField(585005027, UBkonto2300_2309__2340_2399);
                    bn6Form.SetField(585005026, UBkonto2310_2339);
                    bn6Form.SetField(585005028, UBkonto2410_2439__2480_2489);
                    bn6Form.SetField(585005031, UBkonto2010_2090__2200_2299__2530_2699);
                    bn6Form.SetField(585005030, UBkonto2510_2529);
                    bn6Form.SetField(585005032, UBkonto2700_2799);
                    bn6Form.SetField(585005033, UBkonto2820_2829);
                    bn6Form.SetField(585005034, UBkonto2830_2839);
                    bn6Form.SetField(585005040, UBkonto2800_2819__2840_2849__2860_2869__2880_2889);
                    // Called once after all values are set, so the controls are refreshed from the
                    // finished set of fields rather than after each field.
                    bn6Form.UpdateCtrls();//Uppdaterar                
                    bn6Form = null;
                }
                else
                {
                    // Same BN6 multiple and same field ids as the Bas96 branch, but filled from
                    // the EU99 totals gathered by ImportSieToBN6EUBAS99.
                    WinSkattForm bn6Form = new WinSkattForm(formNo, multNo);//öppnar BN6-formuläret
                    bn6Form.SetField(585000002, SieImport.name); //hämta siefilens namn
                    /*referenser till olika delar av blanketten i eubas*/
                    bn6Form.SetField(585000005, EU99IBkonto1900_1919);
                    bn6Form.SetField(585000006, EU99IBkonto1920_1969);
                    bn6Form.SetField(585000010, EU99IBkonto1500_1599);
                    bn6Form.SetField(585000011, EU99IBkonto1700_1799);
                    bn6Form.SetField(585000013, EU99IBkonto1600_1649__1660_1689);
                    bn6Form.SetField(585000012, EU99IBkonto1650_1659);
                    bn6Form.SetField(585000015, EU99IBkonto1690_1699);
                    bn6Form.SetField(585000014, EU99IBkonto1400_1499);
                    bn6Form.SetField(585000007, EU99IBkonto1974_1979);
                    bn6Form.SetField(585000017, EU99IBkonto1973);
                    bn6Form.SetField(585000019, EU99IBkonto1310_1319__1330_1339__1350_1359);
                    bn6Form.SetField(585000020, EU99IBkonto1320_1329__1340_1349__1380_1399);
                    bn6Form.SetField(585000023, EU99IBkonto1000_1099);
                    bn6Form.SetField(585000022, EU99IBkonto1200_1299);
                    bn6Form.SetField(585000025, EU99IBkonto2400_2499);
                    bn6Form.SetField(585000027, EU99IBkonto2900_2909__2960_2999);
                    bn6Form.SetField(585000026, EU99IBkonto2910_2959);
                    bn6Form.SetField(585000028, EU99IBkonto2600_2659);
                    bn6Form.SetField(585000031, EU99IBkonto2500_2519__2660_2699__2730_2899);
                    bn6Form.SetField(585000030, EU99IBkonto2700_2719);
                    bn6Form.SetField(585000032, EU99IBkonto2300_2399);
                    bn6Form.SetField(585000033, EU99IBkonto2150_2159);
                    bn6Form.SetField(585000034, EU99IBkonto2160_2179);
                    bn6Form.SetField(585000040, EU99IBkonto2180_2196__2199);
                    // Restores the value saved before ClearFields, exactly as in the Bas96 branch.
                    bn6Form.SetField(585000055, _585000055);
                    bn6Form.SetField(585005002, SieImport.name); //hämta siefilens namn                   
                    /*referenser till olika delar av blanketten i eubas*/
                    bn6Form.SetField(585005005, EU99UBkonto1900_1919);
                    bn6Form.SetField(585005006, EU99UBkonto1920_1969);
                    bn6Form.SetField(585005010, EU99UBkonto1500_1599);
                    bn6Form.SetField(585005011, EU99UBkonto1700_1799);
                    bn6Form.SetField(585005013, EU99UBkonto1600_1649__1660_1689);
                    bn6Form.SetField(585005012, EU99UBkonto1650_1659);
                    bn6Form.SetField(585005015, EU99UBkonto1690_1699);
                    bn6Form.SetField(585005014, EU99UBkonto1400_1499);
                    bn6Form.SetField(585005007, EU99UBkonto1974_1979);
                    bn6Form.SetField(585005017, EU99UBkonto1973);
                    bn6Form.SetField(585005019, EU99UBkonto1310_1319__1330_1339__1350_1359);
                    bn6Form.SetField(585005020, EU99UBkonto1320_1329__1340_1349__1380_1399);
                    bn6Form.SetField(585005023, EU99UBkonto1000_1099);
                    bn6Form.SetField(585005022, EU99UBkonto1200_1299);
                    bn6Form.SetField(585005025, EU99UBkonto2400_2499);
                    bn6Form.SetField(585005027, EU99UBkonto2900_2909__2960_2999);
                    bn6Form.SetField(585005026, EU99UBkonto2910_2959);
                    bn6Form.SetField(585005028, EU99UBkonto2600_2659);
                    bn6Form.SetField(585005031, EU99UBkonto2500_2519__2660_2699__2730_2899);
                    bn6Form.SetField(585005030, EU99UBkonto2700_2719);
                    bn6Form.SetField(585005032, EU99UBkonto2300_2399);
                    bn6Form.SetField(585005033, EU99UBkonto2150_2159);
                    bn6Form.SetField(585005034, EU99UBkonto2160_2179);
                    bn6Form.SetField(585005040, EU99UBkonto2180_2196__2199);
                    // Refreshes the controls once, after the whole EU99 set has been written.
                    bn6Form.UpdateCtrls();//Uppdaterar                
                    bn6Form = null;
                }                   
            }//end sätt in information på rad Ub och Ib
            // InitSieDataFields reset this flag to false, so it is true here only if it was set
            // again after that reset during this import.
            if (showCHKSIE)//om flaggan för inlästa kontoNo som inte läggs till är satta
            {                
                // Form 802 is rebuilt before the message is shown, so the form the message points
                // to already holds this import's list.
                CreateCHSKSIE();//öppna blanketten
                QuickMessage.Show("Öppna blanketten CHKSIE för information angående SIE inläsningen.", "BL Skatt 2013.13.106", QuickMessage.Type.Information, QuickMessage.Image.Information, false, "");                
            }

        }//end dolmpimporttillBN6

        /// <summary>
        /// Deletes every existing multiple of form 802, then recreates as many multiples as needed
        /// to list all _checkSIE entries, at 35 entries per multiple.
        /// </summary>
        private void CreateCHSKSIE()
        {
            long multNo;
            // The last multiple is looked up again after each delete, and the loop ends when
            // GetLastMultNoInForm returns 0. Multiples are therefore removed from the highest
            // number downwards.
            for (multNo = Instance.AnyForm.GetLastMultNoInForm(802); multNo != 0; multNo = Instance.AnyForm.GetLastMultNoInForm(802))
            {
                Instance.DeleteForm(802, multNo, false);
                if (multNo > 1)
                {
                    // Don't delete the first tabItem in a multiple form.
                    Instance.DeleteTabItemToWorksheet(802, multNo);
                }
            }
            // Each _checkSIE entry is split on this separator. An entry needs at least four parts,
            // because the row writer reads title[0] to title[3].
            string[] annat = new string[] { "¤" };
            // The page count is ceiling(Count / 35). For example, 70 entries give 2 pages and 71
            // give 3. Any count up to 35, including 0, gives 1 page, so form 802 is always
            // recreated at least once.
            int pval = 1;//ta reda på hur många blankettsidor som behövs 
            if (Instance._checkSIE.Count > 35)
            {
                pval = Instance._checkSIE.Count / 35;
                if ((Instance._checkSIE.Count % 35) != 0)
                {
                    pval++;
                }
            }
            //hantering
            int p;//multiple form 
            // i is declared outside the page loop and never reset, so page 2 continues with entry
            // 35, page 3 with entry 70, and so on.
            int i = 0;
            for (p = 1; p <= pval; p++)
            {
            // Multiples are numbered from 1 upwards, matching p. The GUI form is created right
            // after each one.
            Instance.CreateForm(802, p);//skapa 802
            Instance.CreateGUIForm(802, 0, 0, p, -1);
                // Rows start at 802000015 and step by 5 up to 802000185, which gives (185 − 15) /
                // 5 + 1 = 35 rows. That matches the 35 entries per page. The i < Count check stops
                // the last page early when it is only partly filled.
                for (long iRow = 802000015; iRow <= 802000185 && i < Instance._checkSIE.Count; i++, iRow += 5)
                {
                    string t = Instance._checkSIE[i].ToString();
                    string[] title = t.Split(annat, StringSplitOptions.None);
                    // Each row takes four consecutive field ids, iRow to iRow+3. They are filled
                    // from the four parts of the entry on multiple p.
                    AnyForm.SetField(iRow, title[0], p);
                    AnyForm.SetField(iRow + 1, title[1], p);
                    AnyForm.SetField(iRow + 2, title[2], p);
                    AnyForm.SetField(iRow + 3, title[3], p);
                    
                }
            }
        }//end skapa innehåll i chksie

        /// <summary>
        /// Sets every Bas96 and EU99 IB/UB total to 0 and clears showCHKSIE. Both sets are reset
        /// whichever layout the coming import uses, so totals from either layout never carry over
        /// between imports.
        /// </summary>
        public void InitSieDataFields()//Nollställer varje enskild cell och flaggor
        {
             /*referenser till olika delar av blanketten i bas96*/
            IBkonto1010_1019 = 0;
            IBkonto1020_1099 = 0;
            IBkonto1200_1299 = 0;
            IBkonto1300_1399 = 0;
            IBkonto1400_1469 = 0;
            IBkonto1470_1489 = 0;
            IBkonto1490_1499 = 0;
            IBkonto1500_1599 = 0;
            IBkonto1613_1617__1619 = 0;
            IBkonto1618 = 0;
            IBkonto1620_1639 = 0;
            IBkonto1640_1689 = 0;
            IBkonto1690_1799__1960_1969__1990_1999 = 0;
            IBkonto1800_1899 = 0;
            IBkonto2100_2199 = 0;
            IBkonto2300_2309__2340_2399 = 0;
            IBkonto2310_2339 = 0;
            IBkonto2410_2439__2480_2489 = 0;
            IBkonto2010_2090__2200_2299__2530_2699 = 0;
            IBkonto2510_2529 = 0;
            IBkonto2700_2799 = 0;
            IBkonto2820_2829 = 0;
            IBkonto2830_2839 = 0;
            // IBkonto2870_2879 and UBkonto2870_2879 are reset and summed like the others, even
            // though no SetField call in DoImportToBN6 reads them.
            IBkonto2870_2879 = 0;
            IBkonto2800_2819__2840_2849__2860_2869__2880_2889 = 0;
            
            UBkonto1010_1019 = 0;
            UBkonto1020_1099 = 0;
            UBkonto1200_1299 = 0;
            UBkonto1300_1399 = 0;
            UBkonto1400_1469 = 0;
            UBkonto1470_1489 = 0;
            UBkonto1490_1499 = 0;
            UBkonto1500_1599 = 0;
            UBkonto1613_1617__1619 = 0;
            UBkonto1618 = 0;
            UBkonto1620_1639 = 0;
            UBkonto1640_1689 = 0;
            UBkonto1690_1799__1960_1969__1990_1999 = 0;
            UBkonto1800_1899 = 0;
            UBkonto2100_2199 = 0;
            UBkonto2300_2309__2340_2399 = 0;
            UBkonto2310_2339 = 0;
            UBkonto2410_2439__2480_2489 = 0;
            UBkonto2010_2090__2200_2299__2530_2699 = 0;
            UBkonto2510_2529 = 0;
            UBkonto2700_2799 = 0;
            UBkonto2820_2829 = 0;
            UBkonto2830_2839 = 0;
            UBkonto2870_2879 = 0;
            UBkonto2800_2819__2840_2849__2860_2869__2880_2889 = 0;
            showCHKSIE = false;
            
             /*referenser till olika delar av blanketten i eubas*/
            EU99IBkonto1900_1919 = 0;
            EU99IBkonto1920_1969 = 0;
            EU99IBkonto1500_1599 = 0;
            EU99IBkonto1700_1799 = 0;
            EU99IBkonto1600_1649__1660_1689 = 0;
            EU99IBkonto1650_1659 = 0;
            EU99IBkonto1690_1699 = 0;
            EU99IBkonto1400_1499 = 0;
            EU99IBkonto1974_1979 = 0;
            EU99IBkonto1973 = 0;
            EU99IBkonto1310_1319__1330_1339__1350_1359 = 0;
            EU99IBkonto1320_1329__1340_1349__1380_1399 = 0;
            EU99IBkonto1000_1099 = 0;
            EU99IBkonto1200_1299 = 0;
            EU99IBkonto2400_2499 = 0;
            EU99IBkonto2900_2909__2960_2999 = 0;
            EU99IBkonto2910_2959 = 0;
            EU99IBkonto2600_2659 = 0;
            EU99IBkonto2500_2519__2660_2699__2730_2899 = 0;
            EU99IBkonto2700_2719 = 0;
            EU99IBkonto2300_2399 = 0;
            EU99IBkonto2150_2159 = 0;
            EU99IBkonto2160_2179 = 0;
            // EU99IBkonto2197 and EU99UBkonto2197 are reset here along with the rest of the EU99
            // totals.
            EU99IBkonto2197 = 0;
            EU99IBkonto2180_2196__2199 = 0;
            
            EU99UBkonto1900_1919 = 0;
            EU99UBkonto1920_1969 = 0;
            EU99UBkonto1500_1599 = 0;
            EU99UBkonto1700_1799 = 0;
            EU99UBkonto1600_1649__1660_1689 = 0;
            EU99UBkonto1650_1659 = 0;
            EU99UBkonto1690_1699 = 0;
            EU99UBkonto1400_1499 = 0;
            EU99UBkonto1974_1979 = 0;
            EU99UBkonto1973 = 0;
            EU99UBkonto1310_1319__1330_1339__1350_1359 = 0;
            EU99UBkonto1320_1329__1340_1349__1380_1399 = 0;
            EU99UBkonto1000_1099 = 0;
            EU99UBkonto1200_1299 = 0;
            EU99UBkonto2400_2499 = 0;
            EU99UBkonto2900_2909__2960_2999 = 0;
            EU99UBkonto2910_2959 = 0;
            EU99UBkonto2600_2659 = 0;
            EU99UBkonto2500_2519__2660_2699__2730_2899 = 0;
            EU99UBkonto2700_2719 = 0;
            EU99UBkonto2300_2399 = 0;
            EU99UBkonto2150_2159 = 0;
            EU99UBkonto2160_2179 = 0;
            EU99UBkonto2197 = 0;
            EU99UBkonto2180_2196__2199 = 0;
        }//end initerar ny dataimport
    
        /// <summary>
        /// Adds one account's IB and UB to exactly one pair of totals, chosen by the first branch
        /// whose range contains KontoNo. Bounds are exclusive on both sides, so "&gt; 1009
        /// &amp;&amp; &lt; 1020" means 1010–1019. Accounts outside every listed range, such as 3000
        /// and above, change no total and produce no message.
        /// </summary>
        public void ImportSieToBN6(long KontoNo, String KontoName, double UB, double IB)//kolla och summera ub och ib
        {
            /*referenser till olika delar av blanketten i bas96*/
            if (KontoNo > 1009 && KontoNo < 1020)
            {
                // Accounts in the 1xxx ranges are added with their sign unchanged.
                IBkonto1010_1019 = IBkonto1010_1019 + IB;
                UBkonto1010_1019 = UBkonto1010_1019 + UB;
            }
            else if (KontoNo > 1019 && KontoNo < 1100)
            {
                IBkonto1020_1099 = IBkonto1020_1099 + IB;
                UBkonto1020_1099 = UBkonto1020_1099 + UB;
            }
            else if (KontoNo > 1199 && KontoNo < 1300)
            {
                IBkonto1200_1299 = IBkonto1200_1299 + IB;
                UBkonto1200_1299 = UBkonto1200_1299 + UB;
            }
            else if (KontoNo > 1299 && KontoNo < 1400)
            {
                IBkonto1300_1399 = IBkonto1300_1399 + IB;
                UBkonto1300_1399 = UBkonto1300_1399 + UB;
            }
            else if (KontoNo > 1399 && KontoNo < 1470)
            {
                IBkonto1400_1469 = IBkonto1400_1469 + IB;
                UBkonto1400_1469 = UBkonto1400_1469 + UB;
            }
            else if (KontoNo > 1469 && KontoNo < 1490)
            {
                IBkonto1470_1489 = IBkonto1470_1489 + IB;
                UBkonto1470_1489 = UBkonto1470_1489 + UB;
            }
            else if (KontoNo > 1489 && KontoNo < 1500)
            {
                IBkonto1490_1499 = IBkonto1490_1499 + IB;
                UBkonto1490_1499 = UBkonto1490_1499 + UB;
            }
            else if (KontoNo > 1499 && KontoNo < 1600)
            {
                IBkonto1500_1599 = IBkonto1500_1599 + IB;
                UBkonto1500_1599 = UBkonto1500_1599 + UB;
            }
            else if (KontoNo > 1612 && KontoNo < 1618 || KontoNo == 1619)
            {
                IBkonto1613_1617__1619 = IBkonto1613_1617__1619 + IB;
                UBkonto1613_1617__1619 = UBkonto1613_1617__1619 + UB;
            }
            else if (KontoNo == 1618)
            {
                IBkonto1618 = IBkonto1618 + IB;
                UBkonto1618 = UBkonto1618 + UB;
            }
            else if (KontoNo > 1619 && KontoNo < 1640)
            {
                IBkonto1620_1639 = IBkonto1620_1639 + IB;
                UBkonto1620_1639 = UBkonto1620_1639 + UB;
            }
            else if (KontoNo > 1639 && KontoNo < 1690)
            {
                IBkonto1640_1689 = IBkonto1640_1689 + IB;
                UBkonto1640_1689 = UBkonto1640_1689 + UB;
            }
            else if (KontoNo > 1689 && KontoNo < 1800 || (KontoNo > 1959 && KontoNo < 1970) || (KontoNo > 1989 && KontoNo < 2000))
            {
                IBkonto1690_1799__1960_1969__1990_1999 = IBkonto1690_1799__1960_1969__1990_1999 + IB;
                UBkonto1690_1799__1960_1969__1990_1999 = UBkonto1690_1799__1960_1969__1990_1999 + UB;
            }
            else if (KontoNo > 1799 && KontoNo < 1900)
            {
                IBkonto1800_1899 = IBkonto1800_1899 + IB;
                UBkonto1800_1899 = UBkonto1800_1899 + UB;
            }
            else if (KontoNo > 2099 && KontoNo < 2200)
            {
                // From here on, 2xxx balances are added with their sign flipped. For example,
                // account 2150 with IB −5000 and UB −6000 raises IBkonto2100_2199 by 5000 and
                // UBkonto2100_2199 by 6000.
                IBkonto2100_2199 = IBkonto2100_2199 + (-IB);
                UBkonto2100_2199 = UBkonto2100_2199 + (-UB);
            }
            else if (KontoNo > 2299 && KontoNo < 2310 || (KontoNo > 2339 && KontoNo < 2400))
            {
                IBkonto2300_2309__2340_2399 = IBkonto2300_2309__2340_2399 + (-IB);
                UBkonto2300_2309__2340_2399 = UBkonto2300_2309__2340_2399 + (-UB);
            }
            else if (KontoNo > 2309 && KontoNo < 2340)
            {
                IBkonto2310_2339 = IBkonto2310_2339 + (-IB);
                UBkonto2310_2339 = UBkonto2310_2339 + (-UB);
            }
            else if (KontoNo > 2409 && KontoNo < 2440 || KontoNo > 2479 && KontoNo < 2490)
            {
                IBkonto2410_2439__2480_2489 = IBkonto2410_2439__2480_2489 + (-IB);
                UBkonto2410_2439__2480_2489 = UBkonto2410_2439__2480_2489 + (-UB);
            }
            else if (KontoNo > 2009 && KontoNo < 2091 || (KontoNo > 2199 && KontoNo < 2300) || (KontoNo > 2529 && KontoNo < 2700))
            {
                // The upper bound is < 2091, so 2090 is still included in this group. This branch
                // comes after the 2100–2199 and 2300–2439 branches, but its ranges do not overlap
                // theirs.
                IBkonto2010_2090__2200_2299__2530_2699 = IBkonto2010_2090__2200_2299__2530_2699 + (-IB);
                UBkonto2010_2090__2200_2299__2530_2699 = UBkonto2010_2090__2200_2299__2530_2699 + (-UB);
            }
            else if (KontoNo > 2509 && KontoNo < 2530)
            {
                // 2510–2529 is checked after the combined branch above. That is safe because the
                // combined branch only takes 2530 and up from the 25xx range.
                IBkonto2510_2529 = IBkonto2510_2529 + (-IB);
                UBkonto2510_2529 = UBkonto2510_2529 + (-UB);
            }
            else if (KontoNo > 2699 && KontoNo < 2800)
            {
                IBkonto2700_2799 = IBkonto2700_2799 + (-IB);
                UBkonto2700_2799 = UBkonto2700_2799 + (-UB);
            }
            else if (KontoNo > 2819 && KontoNo < 2830)
            {
                IBkonto2820_2829 = IBkonto2820_2829 + (-IB);
                UBkonto2820_2829 = UBkonto2820_2829 + (-UB);
            }
            else if (KontoNo > 2829 && KontoNo < 2840)
            {
                IBkonto2830_2839 = IBkonto2830_2839 + (-IB);
                UBkonto2830_2839 = UBkonto2830_2839 + (-UB);
            }
            else if (KontoNo > 2869 && KontoNo < 2880)
            {
                // 2870–2879 is tested before the combined 28xx branch below, which covers the
                // neighbouring 2800–2819, 2840–2849, 2860–2869 and 2880–2889.
                IBkonto2870_2879 = IBkonto2870_2879 + (-IB);
                UBkonto2870_2879 = UBkonto2870_2879 + (-UB);
            }
            else if ((KontoNo > 2799 && KontoNo < 2820) || (KontoNo > 2839 && KontoNo < 2850) || (KontoNo > 2859 && KontoNo < 2870) || (KontoNo > 2879 && KontoNo < 2890))
            {
                IBkonto2800_2819__2840_2849__2860_2869__2880_2889 = IBkonto2800_2819__2840_2849__2860_2869__2880_2889 + (-IB);
                UBkonto2800_2819__2840_2849__2860_2869__2880_2889 = UBkonto2800_2819__2840_2849__2860_2869__2880_2889 + (-UB);

            }
            else if ((KontoNo > 999 && KontoNo < 1010) || (KontoNo > 1099 && KontoNo < 1200) || (KontoNo > 1599 && KontoNo < 1610) || (KontoNo > 1899 && KontoNo < 1960) || (KontoNo > 1969 && KontoNo < 1990)
                || (KontoNo > 2090 && KontoNo < 2100) || (KontoNo > 2439 && KontoNo < 2480) || (KontoNo > 2489 && KontoNo < 2509) || (KontoNo > 2849 && KontoNo < 2855) || (KontoNo > 2854 && KontoNo < 2860))
            {
                // Accounts in these ranges are not added to any total. They are passed to
                // WriteMsgToForm only when IB or UB is non-zero. For example, account 1100 with
                // both balances at 0 produces no message.
                if (IB != 0 || UB != 0)//flagga knuten till denna metod
                {
                    WriteMsgToForm(KontoNo, KontoName, UB, IB);
                }
            }


        }//end importera från importSie i bas96

    }//end WinSkattmain          
}

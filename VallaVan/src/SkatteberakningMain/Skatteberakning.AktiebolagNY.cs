/*
 * Recalculates a tax summary kept on form 915 and keeps it in step with form 937, all within
 * AktiebolagNYSummering. The method first makes sure both forms exist and gives 915 starting
 * values on first use. Unless the choice is 2, it then pulls a fixed set of values from 937 into
 * 915. It loads the 915 fields into a fresh Aktiebolag_Indata_New, runs Aktiebolag_New.Compute,
 * and writes the input plus every Aktiebolag_Utdata_New result back to 915. The window's controls
 * are refreshed from the form, the same value pairs are copied from 915 back to 937, and a
 * matching active form 846 is re-processed; form 915 is the state every step reads from.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using CoreMainForm;
using CoreCommonTypes;
using System.Windows.Controls.Primitives;
using CorePrintEngine;
using CoreFormModel;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using CoreMain;
using System.Windows.Resources;
using CommonWinSkattFunctions;
using System.Windows.Markup;
using WinSkattMainClass;

namespace SkatteberakningMain
{
  /// <summary>
  /// Interaction logic for Skatteberakning.xaml
  /// </summary>
  public partial class Skatteberakning : Window
    {
        /// <summary>
        /// aChoice is handed to the calculator as its choice. When it equals 2 the pull from form
        /// 937 is skipped, so the run uses what 915 already holds; any other value, 0 and 1
        /// included, lets 937 overwrite those 915 fields first. Every read and write uses mult
        /// number 1, so only the first instance of each form is touched.
        /// </summary>
        private void AktiebolagNYSummering(long aChoice)
        {
            // A new input, output and calculator set is built on each call and dropped at the end,
            // so nothing carries over between runs except what is stored on the forms. The
            // calculator is given both objects, and results are read from aUtdata after Compute.
            Aktiebolag_Indata_New aIndata = new Aktiebolag_Indata_New();
            Aktiebolag_Utdata_New aUtdata = new Aktiebolag_Utdata_New();
            Aktiebolag_New aActiebolag = new Aktiebolag_New(aIndata, aUtdata);

          
            // Only when form 915 is missing is it created and seeded, so later runs keep whatever
            // earlier runs or edits stored there.
            if (!WinSkattMain.Instance.AnyForm.FormExist(915, 1))
            {
              WinSkattMain.Instance.CreateForm(915, 1);

           
              // Writing 0 here makes the 937 check below see 915010002 == 0, so form 937 is always
              // set up in the same run that creates 915.
              WinSkattMain.Instance.AnyForm.SetField(915010002, 0, 1);               

              // These inputs start at 0 on a new form.
              WinSkattMain.Instance.AnyForm.SetField(915000002, 0, 1);          
              WinSkattMain.Instance.AnyForm.SetField(915000003, 0, 1);
              WinSkattMain.Instance.AnyForm.SetField(915000012, 0, 1);
              WinSkattMain.Instance.AnyForm.SetField(915000020, 0, 1);
              WinSkattMain.Instance.AnyForm.SetField(915000001, 0, 1);

              WinSkattMain.Instance.AnyForm.SetField(915000015, 0, 1);
              WinSkattMain.Instance.AnyForm.SetField(915005118, 0, 1);
              WinSkattMain.Instance.AnyForm.SetField(915000099, 0, 1);
              // The percent is seeded from the default held by the freshly built aIndata object.
              // Later runs read it back from 915010052, so a value stored there replaces this
              // default from then on.
              WinSkattMain.Instance.AnyForm.SetField(915010052, aIndata.BOLAGSSKATT_PROCENT, 1);
              // Storing 1 makes manuelTransfer read as true and checks the Manuellt radio button
              // on the first display.
              WinSkattMain.Instance.AnyForm.SetField(915000026, 1, 1);
              // The recommended attachment is stored only when the combo box already has a
              // selection; otherwise 915010003 is not set here, and the combo box falls back to
              // its first item further down.
              if (ABNYChooseBilaga.SelectedItem != null)
              {
                WinSkattMain.Instance.AnyForm.SetField(915010003, GetRecommendedFromActiveForm(), 1);
              }
            }
            // The || short-circuits: when 937 is missing, 915010002 is not read. Once 937 has been
            // set up here, 915010002 holds 1, so later runs enter only when FormExist reports 937
            // missing.
            if (!WinSkattMain.Instance.AnyForm.FormExist(937, 1) ||
                WinSkattMain.Instance.AnyForm.GetField(915010002, 1) == 0)
            {
              WinSkattMain.Instance.CreateForm(937, 1);

              // Marks 937 as set up, so the check above stops re-entering on later runs.
              WinSkattMain.Instance.AnyForm.SetField(915010002, 1, 1);
              // Both flags are derived from the auto-calculate value before any pull. With
              // 915000099 = 0 this gives 937005111 = 1 and 937005112 = 0; with 1 it gives 0 and 1;
              // any other value leaves both at 0. 937005111 is written only here, and it later
              // decides whether the interest box is enabled.
              WinSkattMain.Instance.AnyForm.SetField(937005111, WinSkattMain.Instance.AnyForm.GetField(915000099, 1) == 0 ? 1 : 0, 1);
              WinSkattMain.Instance.AnyForm.SetField(937005112, WinSkattMain.Instance.AnyForm.GetField(915000099, 1) == 1 ? 1 : 0, 1);
            }

            // Pull from form 937 into 915. Each pair here is mirrored by the copy back to 937 near
            // the end, so a field added on one side needs its partner on the other, or the two
            // forms drift apart.
            if (aChoice != 2)
            {
              // Not every input is pulled. 915000012, 915000018, 915000019, 915000102, 915000185,
              // the name fields, the percent and 915000026 are later read only from what 915
              // itself holds.
              WinSkattMain.Instance.AnyForm.SetField(915000001, WinSkattMain.Instance.AnyForm.GetField(937000007, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000002, WinSkattMain.Instance.AnyForm.GetField(937000015, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000003, WinSkattMain.Instance.AnyForm.GetField(937000017, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000020, WinSkattMain.Instance.AnyForm.GetField(937000034, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000040, WinSkattMain.Instance.AnyForm.GetField(937000002, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000041, WinSkattMain.Instance.AnyForm.GetField(937000009, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000042, WinSkattMain.Instance.AnyForm.GetField(937000003, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000049, WinSkattMain.Instance.AnyForm.GetField(937000014, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000043, WinSkattMain.Instance.AnyForm.GetField(937000004, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000044, WinSkattMain.Instance.AnyForm.GetField(937000005, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000045, WinSkattMain.Instance.AnyForm.GetField(937000016, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000046, WinSkattMain.Instance.AnyForm.GetField(937000006, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000047, WinSkattMain.Instance.AnyForm.GetField(937000008, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000048, WinSkattMain.Instance.AnyForm.GetField(937000012, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000096, WinSkattMain.Instance.AnyForm.GetField(937005002, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000097, WinSkattMain.Instance.AnyForm.GetField(937005004, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000098, WinSkattMain.Instance.AnyForm.GetField(937005007, 1), 1);
              // The auto-calculate flag on 915 follows 937005112, which the setup above derived
              // from this same flag. After Compute it is written back and pushed to 937005112
              // again.
              WinSkattMain.Instance.AnyForm.SetField(915000099, WinSkattMain.Instance.AnyForm.GetField(937005112, 1), 1);          
              // Dates and other text values move through GetXField rather than GetField, and they
              // land in fields read back with GetXField.
              WinSkattMain.Instance.AnyForm.SetField(915000110, WinSkattMain.Instance.AnyForm.GetXField(937005001, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000111, WinSkattMain.Instance.AnyForm.GetXField(937005003, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000112, WinSkattMain.Instance.AnyForm.GetXField(937005005, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000113, WinSkattMain.Instance.AnyForm.GetXField(937005006, 1), 1);
              // typeOfdebitering chooses which block of 937 feeds the eighteen fields 915000114
              // through 915000131. In the next-year block the order is shifted: 915000114 takes
              // 937010020, 915000115 through 915000130 take 937010022 through 937010037, and
              // 915000131 takes 937010021.
              if(typeOfdebitering == DebiteringsForteckning.DebiteringNextYear)
              {
                WinSkattMain.Instance.AnyForm.SetField(915000114, WinSkattMain.Instance.AnyForm.GetField(937010020, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000115, WinSkattMain.Instance.AnyForm.GetField(937010022, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000116, WinSkattMain.Instance.AnyForm.GetField(937010023, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000117, WinSkattMain.Instance.AnyForm.GetField(937010024, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000118, WinSkattMain.Instance.AnyForm.GetField(937010025, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000119, WinSkattMain.Instance.AnyForm.GetField(937010026, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000120, WinSkattMain.Instance.AnyForm.GetField(937010027, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000121, WinSkattMain.Instance.AnyForm.GetField(937010028, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000122, WinSkattMain.Instance.AnyForm.GetField(937010029, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000123, WinSkattMain.Instance.AnyForm.GetField(937010030, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000124, WinSkattMain.Instance.AnyForm.GetField(937010031, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000125, WinSkattMain.Instance.AnyForm.GetField(937010032, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000126, WinSkattMain.Instance.AnyForm.GetField(937010033, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000127, WinSkattMain.Instance.AnyForm.GetField(937010034, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000128, WinSkattMain.Instance.AnyForm.GetField(937010035, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000129, WinSkattMain.Instance.AnyForm.GetField(937010036, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000130, WinSkattMain.Instance.AnyForm.GetField(937010037, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000131, WinSkattMain.Instance.AnyForm.GetField(937010021, 1), 1);
              }
              else
              {
                // Straight mapping: 915000114 + n takes 937010001 + n for n from 0 to 17.
                WinSkattMain.Instance.AnyForm.SetField(915000114, WinSkattMain.Instance.AnyForm.GetField(937010001, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000115, WinSkattMain.Instance.AnyForm.GetField(937010002, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000116, WinSkattMain.Instance.AnyForm.GetField(937010003, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000117, WinSkattMain.Instance.AnyForm.GetField(937010004, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000118, WinSkattMain.Instance.AnyForm.GetField(937010005, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000119, WinSkattMain.Instance.AnyForm.GetField(937010006, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000120, WinSkattMain.Instance.AnyForm.GetField(937010007, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000121, WinSkattMain.Instance.AnyForm.GetField(937010008, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000122, WinSkattMain.Instance.AnyForm.GetField(937010009, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000123, WinSkattMain.Instance.AnyForm.GetField(937010010, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000124, WinSkattMain.Instance.AnyForm.GetField(937010011, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000125, WinSkattMain.Instance.AnyForm.GetField(937010012, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000126, WinSkattMain.Instance.AnyForm.GetField(937010013, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000127, WinSkattMain.Instance.AnyForm.GetField(937010014, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000128, WinSkattMain.Instance.AnyForm.GetField(937010015, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000129, WinSkattMain.Instance.AnyForm.GetField(937010016, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000130, WinSkattMain.Instance.AnyForm.GetField(937010017, 1), 1);
                WinSkattMain.Instance.AnyForm.SetField(915000131, WinSkattMain.Instance.AnyForm.GetField(937010018, 1), 1);
              }
              // Payments, account balance and preliminary tax come from the 937015xxx fields and
              // 937020014. 915000018 has no counterpart here and keeps its own value.
              WinSkattMain.Instance.AnyForm.SetField(915000016, WinSkattMain.Instance.AnyForm.GetField(937015022, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000017, WinSkattMain.Instance.AnyForm.GetField(937015023, 1), 1);              
              WinSkattMain.Instance.AnyForm.SetField(915010050, WinSkattMain.Instance.AnyForm.GetField(937015028, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(915000015, WinSkattMain.Instance.AnyForm.GetField(937020014, 1), 1);
            }

            // From here all calculator input is read from form 915 only, after the optional pull,
            // so the calculation sees the merged state. Numeric fields use GetField and text
            // fields use GetXField.
            aIndata.underlagBolagsSkatt = WinSkattMain.Instance.AnyForm.GetField(915000001, 1);
            aIndata.underlagAvkastningsSkatt270 = WinSkattMain.Instance.AnyForm.GetField(915000002, 1);
            aIndata.underlagAvkastningsSkatt150 = WinSkattMain.Instance.AnyForm.GetField(915000003, 1);
            // 915000012 is never pulled from 937 and holds only what was stored on 915, unlike the
            // other three bases read around it.
            aIndata.underlagPensionskostnader1789 = WinSkattMain.Instance.AnyForm.GetField(915000012, 1);
            aIndata.namn = WinSkattMain.Instance.AnyForm.GetXField(915000013, 1);
            aIndata.pNr = WinSkattMain.Instance.AnyForm.GetXField(915000014, 1);
            aIndata.preliminarSkatt = WinSkattMain.Instance.AnyForm.GetField(915000015, 1);
            aIndata.betaltSenastFeb10 = WinSkattMain.Instance.AnyForm.GetField(915000016, 1);
            aIndata.betaltSenastMaj03 = WinSkattMain.Instance.AnyForm.GetField(915000017, 1);
            aIndata.betaltSenastJun30 = WinSkattMain.Instance.AnyForm.GetField(915000018, 1);
            aIndata.kiRanta = WinSkattMain.Instance.AnyForm.GetField(915000019, 1);
            aIndata.underlagPensionskostnader2426 = WinSkattMain.Instance.AnyForm.GetField(915000020, 1);

            // The account balance arrives here from 937015028 whenever the pull runs.
            aIndata.saldoPaSkattekonto = WinSkattMain.Instance.AnyForm.GetField(915010050, 1);

            aIndata.smahusFullAvgift = WinSkattMain.Instance.AnyForm.GetField(915000040, 1); ;
            aIndata.smahusHalvAvgift = WinSkattMain.Instance.AnyForm.GetField(915000041, 1);
            aIndata.tomtSmahusHusUnderUppforande = WinSkattMain.Instance.AnyForm.GetField(915000042, 1);
            aIndata.tomtHyreshusUnderUppforande = WinSkattMain.Instance.AnyForm.GetField(915000049, 1);
            aIndata.hyreshusFullAvgift = WinSkattMain.Instance.AnyForm.GetField(915000043, 1);
            aIndata.hyreshusHalvAvgift = WinSkattMain.Instance.AnyForm.GetField(915000044, 1);
            aIndata.lokalerNy = WinSkattMain.Instance.AnyForm.GetField(915000045, 1);
            aIndata.industriNy = WinSkattMain.Instance.AnyForm.GetField(915000046, 1);
            aIndata.vattenkraftNy = WinSkattMain.Instance.AnyForm.GetField(915000047, 1);
            aIndata.vindkraftverkNy = WinSkattMain.Instance.AnyForm.GetField(915000048, 1);

            // Only an exact 1 counts as true; 0, 2 or any other stored value gives false. The same
            // rule applies to kiRantaAutoCalculate below.
            aIndata.manuelTransfer = WinSkattMain.Instance.AnyForm.GetField(915000026, 1) == 1 ? true : false;
            aIndata.forseningsAvgift = WinSkattMain.Instance.AnyForm.GetField(915000102, 1);
            // Read back from the form, so a percent stored in 915010052 overrides the seed used
            // when the form was created.
            aIndata.BOLAGSSKATT_PROCENT = WinSkattMain.Instance.AnyForm.GetField(915010052, 1);

            // The base rate, changed rate and calculated interest come from the fields the pull
            // fills from 937005002, 937005004 and 937005007.
            aIndata.kiRantaBasRanta = WinSkattMain.Instance.AnyForm.GetField(915000096, 1);
            aIndata.kiRantaBasRantaAndrat = WinSkattMain.Instance.AnyForm.GetField(915000097, 1);
            aIndata.kiRantaBeraknad = WinSkattMain.Instance.AnyForm.GetField(915000098, 1);
            aIndata.kiRantaAutoCalculate = WinSkattMain.Instance.AnyForm.GetField(915000099, 1) == 1 ? true : false;
            // The interest dates are carried as text. 915000185 is read and written back, but it
            // has no partner on form 937.
            aIndata.kiRantaBasRantaDatum = WinSkattMain.Instance.AnyForm.GetXField(915000110, 1);
            aIndata.kiRantaBasRantaDatumAndrat = WinSkattMain.Instance.AnyForm.GetXField(915000111, 1);
            aIndata.kiRantaBeslutsDatum = WinSkattMain.Instance.AnyForm.GetXField(915000112, 1);
            aIndata.kiRantaBetalningDatum = WinSkattMain.Instance.AnyForm.GetXField(915000113, 1);
            aIndata.kiRantaKomplDatum2 = WinSkattMain.Instance.AnyForm.GetXField(915000185, 1);

            // The eighteen foreign-tax values arrive here after the branch above has chosen their
            // 937 source.
            aIndata.utlSummaSkatt = WinSkattMain.Instance.AnyForm.GetField(915000114, 1);
            aIndata.utlStInkSkatt = WinSkattMain.Instance.AnyForm.GetField(915000115, 1);
            aIndata.utlAvkastskatt = WinSkattMain.Instance.AnyForm.GetField(915000116, 1);
            aIndata.utlSummaStInkSkatt = WinSkattMain.Instance.AnyForm.GetField(915000117, 1);
            aIndata.utlInkomst = WinSkattMain.Instance.AnyForm.GetField(915000118, 1);
            aIndata.utlTotInkomstForeAvdrag = WinSkattMain.Instance.AnyForm.GetField(915000119, 1);
            aIndata.utlSummaSparrbelopp = WinSkattMain.Instance.AnyForm.GetField(915000120, 1);
            aIndata.utlSkattAltSparrBelopp = WinSkattMain.Instance.AnyForm.GetField(915000121, 1);
            aIndata.utlSvenskSkattForeAvdrag = WinSkattMain.Instance.AnyForm.GetField(915000122, 1);
            aIndata.utlSvenskSkattEfterAvdrag = WinSkattMain.Instance.AnyForm.GetField(915000123, 1);
            aIndata.utlAvgarSkatteminskning = WinSkattMain.Instance.AnyForm.GetField(915000124, 1);
            aIndata.utlAterstar = WinSkattMain.Instance.AnyForm.GetField(915000125, 1);
            aIndata.utlSkatt = WinSkattMain.Instance.AnyForm.GetField(915000126, 1);
            aIndata.utlSkattCarryForward = WinSkattMain.Instance.AnyForm.GetField(915000127, 1);
            aIndata.utlSkattInkomstAr = WinSkattMain.Instance.AnyForm.GetField(915000128, 1);
            aIndata.utlSkatteMinskningCarryForward = WinSkattMain.Instance.AnyForm.GetField(915000129, 1);
            aIndata.utlSvenskSkattEfterAvrakning = WinSkattMain.Instance.AnyForm.GetField(915000130, 1);
            aIndata.utlManuellInmatning = WinSkattMain.Instance.AnyForm.GetField(915000131, 1);

            // The choice is passed through unchanged; what the calculator does with it is decided
            // inside Aktiebolag_New.
            aActiebolag.choice = aChoice;

            // Compute must run after every aIndata field is loaded and before anything is copied
            // back, since the lines below store both aIndata and aUtdata on the form.
            aActiebolag.Compute();

            // Save calculated values.
            WinSkattMain.Instance.AnyForm.SetField(915000019, aIndata.kiRanta, 1);

            // Input fields are written back as well as outputs, so any value Compute sets on
            // aIndata reaches form 915. Through the copy at the end, it also reaches form 937.
            WinSkattMain.Instance.AnyForm.SetField(915000096, aIndata.kiRantaBasRanta, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000097, aIndata.kiRantaBasRantaAndrat, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000098, aIndata.kiRantaBeraknad, 1);
            // Stored as 1 or 0, so the == 1 test on the next run reads it back unchanged.
            WinSkattMain.Instance.AnyForm.SetField(915000099, aIndata.kiRantaAutoCalculate ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000110, aIndata.kiRantaBasRantaDatum, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000111, aIndata.kiRantaBasRantaDatumAndrat, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000112, aIndata.kiRantaBeslutsDatum, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000113, aIndata.kiRantaBetalningDatum, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000185, aIndata.kiRantaKomplDatum2, 1);

            // These eighteen values overwrite the same 915 fields they were read from. The push at
            // the end then sends them to whichever 937 block typeOfdebitering selects.
            WinSkattMain.Instance.AnyForm.SetField(915000114, aIndata.utlSummaSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000115, aIndata.utlStInkSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000116, aIndata.utlAvkastskatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000117, aIndata.utlSummaStInkSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000118, aIndata.utlInkomst, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000119, aIndata.utlTotInkomstForeAvdrag, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000120, aIndata.utlSummaSparrbelopp, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000121, aIndata.utlSkattAltSparrBelopp, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000122, aIndata.utlSvenskSkattForeAvdrag, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000123, aIndata.utlSvenskSkattEfterAvdrag, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000124, aIndata.utlAvgarSkatteminskning, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000125, aIndata.utlAterstar, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000126, aIndata.utlSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000127, aIndata.utlSkattCarryForward, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000128, aIndata.utlSkattInkomstAr, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000129, aIndata.utlSkatteMinskningCarryForward, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000130, aIndata.utlSvenskSkattEfterAvrakning, 1);
            WinSkattMain.Instance.AnyForm.SetField(915000131, aIndata.utlManuellInmatning, 1); 

            // Results go to the 915005xxx range, with booleans stored as 1 for true and 0 for
            // false. Each output property maps to one field, so a new property is stored only if a
            // line is added here.
            WinSkattMain.Instance.AnyForm.SetField(915005001, aUtdata.InkomstKap, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005002, aUtdata.SkattepliktigInkomst, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005003, aUtdata.TaxeradInkomst, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005004, aUtdata.TaxeradForvarvsInkomst, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005005, aUtdata.UnderlagGd, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005006, aUtdata.GrundAvdragsTak, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005007, aUtdata.StatligSkattKap, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005008, aUtdata.statligInkomstSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005009, aUtdata.KommunalSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005010, aUtdata.FastighetsSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005011, aUtdata.avkastningsSkatt, 1);
            
            WinSkattMain.Instance.AnyForm.SetField(915005013, aUtdata.expansionsmedelsSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005014, aUtdata.allmanSjukforsakringsavgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005015, aUtdata.pensionsAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005016, aUtdata.pensionsAvgift75Procent, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005017, aUtdata.summaSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005018, aUtdata.slutligSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005019, aUtdata.preliminarSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005020, aUtdata.overskottEllerKvarSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005021, aUtdata.overskottsRantaEllerKvarSkatteAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005022, aUtdata.attBetalaEllerAttAterfa, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005023, aUtdata.summaFyllnadsinbetalningar, 1);
            // Two of these flags choose the labels shown below: 915005024 picks between Kvarskatt
            // and Överskjutande skatt, and 915005026 between Att betala and Att återfå.
            WinSkattMain.Instance.AnyForm.SetField(915005024, aUtdata.kvarSkatt ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005025, aUtdata.kvarSkattAvgift ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005026, aUtdata.attBetala ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005027, aUtdata.sparrBelopp, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005028, aUtdata.avdragNyckelperson, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005029, aUtdata.slutligKommskatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005036, aUtdata.sjukforsakringsAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005037, aUtdata.arbetsSkadeAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005038, aUtdata.arbetsmarknadsAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005039, aUtdata.loneAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005040, aUtdata.egenAvgifter, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005041, aUtdata.loneSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005042, aUtdata.efterlevandeAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005043, aUtdata.aldersAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005044, aUtdata.foraldraForsakringsAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005045, aUtdata.egenAvgiftsProcentAndrat ? 1 : 0, 1);
            // Always 0 after a run, whatever was stored before.
            WinSkattMain.Instance.AnyForm.SetField(915005046, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005047, aUtdata.currentSjukforsakringsProcent, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005048, aUtdata.currentArbetsSkadeProcent, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005049, aUtdata.currentLoneAvgiftsProcent, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005050, aUtdata.currentArbetsmarknadsAvgiftsProcent, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005051, aUtdata.currentEfterlevandeAvgiftProcent, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005052, aUtdata.currentAldersAvgiftProcent, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005053, aUtdata.currentForaldraForsakringsAvgiftProcent, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005054, aUtdata.currentSjukforsakringsAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005055, aUtdata.currentArbetsSkadeAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005056, aUtdata.currentArbetsmarknadsAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005057, aUtdata.currentLoneAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005058, aUtdata.currentEfterlevandeAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005059, aUtdata.currentAldersAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005060, aUtdata.currentForaldraForsakringsAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005061, aUtdata.takReduktion, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005062, aUtdata.maxReduktion, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005063, aUtdata.skatteReduktion, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005064, aUtdata.kvatAttUtnytja, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005065, aUtdata.reduktionKapital, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005066, aUtdata.reduktionRiskKapital, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005068, aUtdata.reduktionFastighetsSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005069, aUtdata.reduktionForvarvsInkomst, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005070, aUtdata.reduktionPensionsAvgift, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005072, aUtdata.grundAvdrag, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005073, aUtdata.sarskiltAvdrag, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005074, aUtdata.nedsattPension, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005075, aUtdata.totaltSarskiltAvdrag, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005076, aUtdata.vanligtGrundAvdragAnvands ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005077, aUtdata.totalInkomstAttFordela, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005078, aUtdata.antalFordelningsAr, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005079, aUtdata.viktadInkomstAttFordela, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005080, aUtdata.beSkattningsbarInkomstEjAttFordela, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005081, aUtdata.genomsnittligInkomst, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005082, aUtdata.skattPaInkomstUtanAckInk, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005083, aUtdata.skattPerArPaAckInk, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005084, aUtdata.skattPaAckInk, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005085, aUtdata.skatteMinskningMedAckInk, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005086, aUtdata.sSkattMedAckInk, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005087, aUtdata.totalStatligSkattPaInkomst, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005088, aUtdata.ackInkAnvands ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005090, aUtdata.statligSkattForeNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005091, aUtdata.kapSkattForeNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005092, aUtdata.summaSkattForeNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005094, aUtdata.maxStatligNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005095, aUtdata.maxKapitalNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005096, aUtdata.summaMaxNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005098, aUtdata.faktiskStatligNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005099, aUtdata.faktiskKapNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005100, aUtdata.summaFaktiskNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005102, aUtdata.statligSkattEfterNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005103, aUtdata.kapSkattEfterNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005104, aUtdata.summaSkattEfterNedS, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005105, aUtdata.miskningSkattBegrRegel, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005106, aUtdata.begransningsRegelnAnvands ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005107, aUtdata.utlStFastSkatt, 1);
            // The foreign-tax outputs go to 915005107 through 915005113, a range separate from the
            // 915000114 to 915000131 inputs written back above.
            WinSkattMain.Instance.AnyForm.SetField(915005108, aUtdata.utlStInkSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005109, aUtdata.utlStKomSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005110, aUtdata.utlStKapSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005111, aUtdata.utlSparrBelopp, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005112, aUtdata.utlExempSkatt, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005113, aUtdata.utlSkattAnvands ? 1 : 0, 1);
            // kiRantaIsIntakt is stored as 1 or 0 like the other flags.
            WinSkattMain.Instance.AnyForm.SetField(915005114, aUtdata.kiRantaIsIntakt ? 1 : 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005117, aUtdata.summaTaxUnderlag, 1);
            // The company tax result lands in 915005118, which is also zeroed when 915 is first
            // created and is what the Bolagsskatt box shows.
            WinSkattMain.Instance.AnyForm.SetField(915005118, aUtdata.bolagsSkatt, 1);
            // Thirteen fields, 915005119 through 915005131, are cleared to 0 on every run, so
            // values stored there earlier do not survive a recalculation.
            WinSkattMain.Instance.AnyForm.SetField(915005119, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005120, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005121, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005122, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005123, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005124, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005125, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005126, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005127, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005128, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005129, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005130, 0, 1);
            WinSkattMain.Instance.AnyForm.SetField(915005131, 0, 1);
            
            // The same sum goes to both 915005023 and 915010051; the Komplettering box reads
            // 915010051.
            WinSkattMain.Instance.AnyForm.SetField(915010051, aUtdata.summaFyllnadsinbetalningar, 1); 
            // Show data

            Aktiebolag_BolagsskattNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(915005118, 1));
            // The boxes read the form back rather than aUtdata, so they show the values as stored.
            Aktiebolag_AvkastningsskattNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(915005011, 1));
            Aktiebolag_LoneskattNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(915005041, 1));
            Aktiebolag_FastighetsskattNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(915005010, 1));
            Aktiebolag_Summa_skatterNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(915005018, 1));
            // Skatteavdrag shows the preliminary tax input 915000015, not the output stored in
            // 915005019.
            Aktiebolag_SkatteavdragNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(915000015, 1));
            Aktiebolag_KompletteringbetalningNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(915010051, 1));
            Aktiebolag_ForseningsavgiftNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(915000102, 1));
            Aktiebolag_OverskjutandeskattNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(915005020, 1));
            // The interest is shown without its sign: a stored -250 and a stored 250 both show as
            // 250, and this box does not reveal which it was.
            Aktiebolag_RantaNY.Text = WinSkattForm.FormatInput(CTMath.AbsValue(WinSkattMain.Instance.AnyForm.GetField(915000019, 1)), true);
            Aktiebolag_ATT_aterfa_betalaNY.Text = WinSkattForm.FormatInput(WinSkattMain.Instance.AnyForm.GetField(915005022, 1), true);
            // Clearing first stops text from earlier runs piling up. The new paragraph holds the
            // text in 915005140, which this method reads but does not write.
            AktiebolagNY_Kommentarer.Document.Blocks.Clear();
            AktiebolagNY_Kommentarer.Document.Blocks.Add(new Paragraph(new Run(WinSkattMain.Instance.AnyForm.GetXField(915005140, 1))));

            // The labels come from the flags written above, since the text boxes only hold
            // amounts.
            Overskjutande_KvarSkattNY.Text = (WinSkattMain.Instance.AnyForm.GetField(915005024, 1)).DoubleToBool() ? "Kvarskatt" : "Överskjutande skatt";
            AttFa_AttBetalaBlockNY.Text = (WinSkattMain.Instance.AnyForm.GetField(915005026, 1)).DoubleToBool() ? "Att betala" : "Att återfå";

            // Only 1 checks Manuellt and only 0 checks Auto; any other stored value leaves both
            // unchecked.
            Aktiebolag_ManuelltNY.IsChecked = (WinSkattMain.Instance.AnyForm.GetField(915000026, 1) == 1 ? true : false);
            Aktiebolag_AutoNY.IsChecked = (WinSkattMain.Instance.AnyForm.GetField(915000026, 1) == 0 ? true : false);

            // Follows 937005111, which is written only when 937 is set up. Later changes to the
            // auto-calculate flag therefore do not change whether this box is enabled.
            Aktiebolag_RantaNY.IsEnabled = (WinSkattMain.Instance.AnyForm.GetField(937005111, 1) == 1 ? true : false);

            // Restores the combo box selection from the attachment name stored on 915.
            string aBilaga = WinSkattMain.Instance.AnyForm.GetXField(915010003, 1);
            bool aFound = false;
            for (int i = 0; i < ABNYChooseBilaga.Items.Count; i++)
            {
                // Each item must be a ComboBoxItem, or the cast throws InvalidCastException. The
                // match is exact and case-sensitive, and the first matching item wins.
                if (aBilaga == ((ComboBoxItem)ABNYChooseBilaga.Items[i]).Content.ToString())
                {
                    ABNYChooseBilaga.SelectedIndex = i;
                    aFound = true;
                    break;
                }
            }

            // With no match the first item is selected; an empty combo box is left as it is.
            if (!aFound && ABNYChooseBilaga.Items.Count > 0)
            {
                ABNYChooseBilaga.SelectedIndex = 0;
            }

            //Skriv till pappersutskriften
            WinSkattMain.Instance.AnyForm.SetField(937000007, WinSkattMain.Instance.AnyForm.GetField(915000001, 1), 1);
            // Mirrors the pull: each 937 field gets back the 915 field it fed, so 937000016 takes
            // 915000045 just as 915000045 took 937000016. This copy runs for every aChoice, so
            // after a run with choice 2, form 937 takes 915's values.
            WinSkattMain.Instance.AnyForm.SetField(937000015, WinSkattMain.Instance.AnyForm.GetField(915000002, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937000017, WinSkattMain.Instance.AnyForm.GetField(915000003, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937000034, WinSkattMain.Instance.AnyForm.GetField(915000020, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937000002, WinSkattMain.Instance.AnyForm.GetField(915000040, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937000009, WinSkattMain.Instance.AnyForm.GetField(915000041, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937000003, WinSkattMain.Instance.AnyForm.GetField(915000042, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937000014, WinSkattMain.Instance.AnyForm.GetField(915000049, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937000004, WinSkattMain.Instance.AnyForm.GetField(915000043, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937000005, WinSkattMain.Instance.AnyForm.GetField(915000044, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937000008, WinSkattMain.Instance.AnyForm.GetField(915000047, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937000016, WinSkattMain.Instance.AnyForm.GetField(915000045, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937000006, WinSkattMain.Instance.AnyForm.GetField(915000046, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937000012, WinSkattMain.Instance.AnyForm.GetField(915000048, 1), 1);
            // Only 937005112 receives the current auto-calculate flag; 937005111 keeps what the
            // setup wrote.
            WinSkattMain.Instance.AnyForm.SetField(937005112, WinSkattMain.Instance.AnyForm.GetField(915000099, 1), 1);          
            WinSkattMain.Instance.AnyForm.SetField(937005001, WinSkattMain.Instance.AnyForm.GetXField(915000110, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937005002, WinSkattMain.Instance.AnyForm.GetField(915000096, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937005003, WinSkattMain.Instance.AnyForm.GetXField(915000111, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937005004, WinSkattMain.Instance.AnyForm.GetField(915000097, 1), 1);
            // The interest dates and amounts go back to the 937005001 through 937005007 fields
            // they were pulled from.
            WinSkattMain.Instance.AnyForm.SetField(937005005, WinSkattMain.Instance.AnyForm.GetXField(915000112, 1), 1);

            WinSkattMain.Instance.AnyForm.SetField(937005006, WinSkattMain.Instance.AnyForm.GetXField(915000113, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937005007, WinSkattMain.Instance.AnyForm.GetField(915000098, 1), 1);

            // Uses the same typeOfdebitering test as the pull, so values return to the block they
            // came from as long as typeOfdebitering has not changed in between.
            if (typeOfdebitering == DebiteringsForteckning.DebiteringNextYear)
            {
              // Next-year block back: 937010020 takes 915000114, 937010022 through 937010037 take
              // 915000115 through 915000130, and 937010021 takes 915000131.
              WinSkattMain.Instance.AnyForm.SetField(937010020, WinSkattMain.Instance.AnyForm.GetField(915000114, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010022, WinSkattMain.Instance.AnyForm.GetField(915000115, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010023, WinSkattMain.Instance.AnyForm.GetField(915000116, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010024, WinSkattMain.Instance.AnyForm.GetField(915000117, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010025, WinSkattMain.Instance.AnyForm.GetField(915000118, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010026, WinSkattMain.Instance.AnyForm.GetField(915000119, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010027, WinSkattMain.Instance.AnyForm.GetField(915000120, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010028, WinSkattMain.Instance.AnyForm.GetField(915000121, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010029, WinSkattMain.Instance.AnyForm.GetField(915000122, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010030, WinSkattMain.Instance.AnyForm.GetField(915000123, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010031, WinSkattMain.Instance.AnyForm.GetField(915000124, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010032, WinSkattMain.Instance.AnyForm.GetField(915000125, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010033, WinSkattMain.Instance.AnyForm.GetField(915000126, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010034, WinSkattMain.Instance.AnyForm.GetField(915000127, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010035, WinSkattMain.Instance.AnyForm.GetField(915000128, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010036, WinSkattMain.Instance.AnyForm.GetField(915000129, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010037, WinSkattMain.Instance.AnyForm.GetField(915000130, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010021, WinSkattMain.Instance.AnyForm.GetField(915000131, 1), 1);
            }
            else
            {
              // Straight mapping back: 937010001 + n takes 915000114 + n.
              WinSkattMain.Instance.AnyForm.SetField(937010001, WinSkattMain.Instance.AnyForm.GetField(915000114, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010002, WinSkattMain.Instance.AnyForm.GetField(915000115, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010003, WinSkattMain.Instance.AnyForm.GetField(915000116, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010004, WinSkattMain.Instance.AnyForm.GetField(915000117, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010005, WinSkattMain.Instance.AnyForm.GetField(915000118, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010006, WinSkattMain.Instance.AnyForm.GetField(915000119, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010007, WinSkattMain.Instance.AnyForm.GetField(915000120, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010008, WinSkattMain.Instance.AnyForm.GetField(915000121, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010009, WinSkattMain.Instance.AnyForm.GetField(915000122, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010010, WinSkattMain.Instance.AnyForm.GetField(915000123, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010011, WinSkattMain.Instance.AnyForm.GetField(915000124, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010012, WinSkattMain.Instance.AnyForm.GetField(915000125, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010013, WinSkattMain.Instance.AnyForm.GetField(915000126, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010014, WinSkattMain.Instance.AnyForm.GetField(915000127, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010015, WinSkattMain.Instance.AnyForm.GetField(915000128, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010016, WinSkattMain.Instance.AnyForm.GetField(915000129, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010017, WinSkattMain.Instance.AnyForm.GetField(915000130, 1), 1);
              WinSkattMain.Instance.AnyForm.SetField(937010018, WinSkattMain.Instance.AnyForm.GetField(915000131, 1), 1);
            }

            // Payments, balance and preliminary tax return to the same four 937 fields the pull
            // read them from.
            WinSkattMain.Instance.AnyForm.SetField(937015022, WinSkattMain.Instance.AnyForm.GetField(915000016, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937015023, WinSkattMain.Instance.AnyForm.GetField(915000017, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937015028, WinSkattMain.Instance.AnyForm.GetField(915010050, 1), 1);
            WinSkattMain.Instance.AnyForm.SetField(937020014, WinSkattMain.Instance.AnyForm.GetField(915000015, 1), 1);

            // Drops the references, leaving the results only on the forms.
            aActiebolag = null;
            aUtdata = null;
            aIndata = null;

            // 915010003 is split on '-', and the second piece is used as the form's mult number.
            // For example "X-3" gives 3, "X-3-1" also gives 3, and text with no '-', or whose
            // second piece is not a whole number (as in "X-"), keeps the default 1.
            string[] aSplitBilaga = WinSkattMain.Instance.AnyForm.GetXField(915010003, 1).Split(new char[] { '-' });
            // Default mult used when the text has no second piece. Split always returns at least
            // one element, so index 0 exists for the check further down.
            long aBilagaMult = 1;
            // long.TryParse writes 0 to its out argument on failure, which is why the reset below
            // is needed to keep the default at 1. When the split yields one piece, the parse is
            // skipped and 1 stays. The default number style accepts surrounding spaces, so "X- 3"
            // also gives 3.
            if (aSplitBilaga.Length > 1 && !long.TryParse(aSplitBilaga[1], out aBilagaMult))
            {
              // Reached only when a second piece exists and fails to parse.
              aBilagaMult = 1;
            }

            // F846
            if (WinSkattMain.Instance.ActiveForm != null &&
                WinSkattMain.Instance.ActiveForm.FormNo == 846 &&
                aBilagaMult == WinSkattMain.Instance.ActiveForm.MultNo &&
                !aSplitBilaga[0].Contains("INK2"))
            {
              // Runs only when form 846 is active, its mult number equals the parsed mult, and the
              // first piece does not contain INK2, a case-sensitive test. For example, "X-2" with
              // form 846 mult 2 active triggers it, while "X-3" does not. PreProcessForm runs
              // before UpdateCtrls, so the controls are refreshed after processing.
              WinSkattMain.Instance.ActiveForm.PreProcessForm();
              WinSkattMain.Instance.ActiveForm.UpdateCtrls();
            }
        }
    }
}

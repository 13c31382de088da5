/*
 * Collects several import and conversion steps of the main WinSkatt class, working on form and
 * account state held in class fields. ImportSieToBN6EUBAS99 adds one account's opening (IB) and
 * closing (UB) balance to a range total. When no total takes the account, it may pass the balance
 * to WriteMsgToForm, which queues a text line in _checkSIE and sets showCHKSIE.
 * CreateFieldMappingHashTable reads a decrypted conversion table into fieldMapping2 and
 * formsToCreateFromGen1. It can check each target through GetIsFieldValidDuringConversion.
 * ImportK4Gen1 lets the user pick a .pg file for LoadImportK4Gen1, which decodes the file,
 * rebuilds form 225 and writes the XML field values into it; UpdateAllForms preprocesses and sums
 * each series-1 form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using CommonWinSkattFunctions;
using CoreCommonTypes;
using CoreFormModel;
using CoreInfo;
using CoreMain;
using CoreMainForm;
using CoreSharedResources.Dialogs;
using CoreUtilities;
using FormInformation;
using Microsoft.Win32;

namespace WinSkattMainClass
{
    public partial class WinSkattMain : MainCore
    {
        /// <summary>
        /// Adds IB and UB to one pair of range totals chosen by KontoNo, then returns. The first
        /// matching test wins, and none of the total ranges overlap, so their order does not change
        /// which total is hit. Every bound is exclusive: (1899 &lt; KontoNo) &amp;&amp; (KontoNo
        /// &lt; 1920) covers 1900 to 1919. Nothing here resets the totals, so each call adds onto
        /// what earlier calls left.
        /// </summary>
        public void ImportSieToBN6EUBAS99(long KontoNo, string KontoName, double UB, double IB)
        {

            // Example: KontoNo 1910 with IB 500 and UB 700 adds 500 to EU99IBkonto1900_1919 and
            // 700 to EU99UBkonto1900_1919, and no later test is reached.
            if ((1899 < KontoNo) && (KontoNo < 1920))
            {
                EU99IBkonto1900_1919 = EU99IBkonto1900_1919 + IB;
                EU99UBkonto1900_1919 = EU99UBkonto1900_1919 + UB;
                return;
            }
            if ((1919 < KontoNo) && (KontoNo < 1970))
            {
                EU99IBkonto1920_1969 = EU99IBkonto1920_1969 + IB;
                EU99UBkonto1920_1969 = EU99UBkonto1920_1969 + UB;
                return;
            }
            if ((1499 < KontoNo) && (KontoNo < 1600))
            {
                EU99IBkonto1500_1599 = EU99IBkonto1500_1599 + IB;
                EU99UBkonto1500_1599 = EU99UBkonto1500_1599 + UB;
                return;
            }
            if ((1699 < KontoNo) && (KontoNo < 1800))
            {
                EU99IBkonto1700_1799 = EU99IBkonto1700_1799 + IB;
                EU99UBkonto1700_1799 = EU99UBkonto1700_1799 + UB;
                return;
            }
            // Two separate ranges share one pair of totals; 1650 to 1659, which lies between them,
            // has its own pair in the next test.
            if (((1599 < KontoNo) && (KontoNo < 1650)) || ((1659 < KontoNo) && (KontoNo < 1690)))
            {
                EU99IBkonto1600_1649__1660_1689 = EU99IBkonto1600_1649__1660_1689 + IB;
                EU99UBkonto1600_1649__1660_1689 = EU99UBkonto1600_1649__1660_1689 + UB;
                return;
            }
            if ((1649 < KontoNo) && (KontoNo < 1660))
            {
                EU99IBkonto1650_1659 = EU99IBkonto1650_1659 + IB;
                EU99UBkonto1650_1659 = EU99UBkonto1650_1659 + UB;
                return;
            }
            if ((1689 < KontoNo) && (KontoNo < 1700))
            {
                EU99IBkonto1690_1699 = EU99IBkonto1690_1699 + IB;
                EU99UBkonto1690_1699 = EU99UBkonto1690_1699 + UB;
                return;
            }
            if ((1399 < KontoNo) && (KontoNo < 1500))
            {
                EU99IBkonto1400_1499 = EU99IBkonto1400_1499 + IB;
                EU99UBkonto1400_1499 = EU99UBkonto1400_1499 + UB;
                return;
            }

            // 1974 to 1979 share a total, while 1973 is matched alone by the single-number test
            // that follows.
            if ((1973 < KontoNo) && (KontoNo < 1980))
            {
                EU99IBkonto1974_1979 = EU99IBkonto1974_1979 + IB;
                EU99UBkonto1974_1979 = EU99UBkonto1974_1979 + UB;
                return;
            }
            if (1973 == KontoNo)
            {
                EU99IBkonto1973 = EU99IBkonto1973 + IB;
                EU99UBkonto1973 = EU99UBkonto1973 + UB;
                return;
            }
            // Three ten-number ranges share one pair of totals; the 1320s, 1340s and 1380 to 1399,
            // which sit between and after them, go to the next pair.
            if (((1309 < KontoNo) && (KontoNo < 1320)) || (((1329 < KontoNo) && (KontoNo < 1340)) || ((1349 < KontoNo) && (KontoNo < 1360))))
            {
                EU99IBkonto1310_1319__1330_1339__1350_1359 = EU99IBkonto1310_1319__1330_1339__1350_1359 + IB;
                EU99UBkonto1310_1319__1330_1339__1350_1359 = EU99UBkonto1310_1319__1330_1339__1350_1359 + UB;
                return;
            }

            if (((1319 < KontoNo) && (KontoNo < 1330)) || (((1339 < KontoNo) && (KontoNo < 1350)) || ((1379 < KontoNo) && (KontoNo < 1400))))
            {
                EU99IBkonto1320_1329__1340_1349__1380_1399 = EU99IBkonto1320_1329__1340_1349__1380_1399 + IB;
                EU99UBkonto1320_1329__1340_1349__1380_1399 = EU99UBkonto1320_1329__1340_1349__1380_1399 + UB;
                return;
            }
            // The 1000s and 1200s each get a plain hundred-number total; 1100 to 1199 has no total
            // here and is left to the final reporting test.
            if ((999 < KontoNo) && (KontoNo < 1100))
            {
                EU99IBkonto1000_1099 = EU99IBkonto1000_1099 + IB;
                EU99UBkonto1000_1099 = EU99UBkonto1000_1099 + UB;
                return;
            }
            if ((1199 < KontoNo) && (KontoNo < 1300))
            {
                EU99IBkonto1200_1299 = EU99IBkonto1200_1299 + IB;
                EU99UBkonto1200_1299 = EU99UBkonto1200_1299 + UB;
                return;
            }

            // From here on the accounts are in the 2000s and their balances are added with the
            // sign flipped. Example: KontoNo 2440 with IB -1000 and UB -1500 raises the 2400 to
            // 2499 totals by 1000 and 1500.
            if ((2399 < KontoNo) && (KontoNo < 2500))
            {
                EU99IBkonto2400_2499 = EU99IBkonto2400_2499 + -IB;
                EU99UBkonto2400_2499 = EU99UBkonto2400_2499 + -UB;
                return;
            }
            if (((2899 < KontoNo) && (KontoNo < 2910)) || ((2959 < KontoNo) && (KontoNo < 3000)))
            {
                EU99IBkonto2900_2909__2960_2999 = EU99IBkonto2900_2909__2960_2999 + -IB;
                EU99UBkonto2900_2909__2960_2999 = EU99UBkonto2900_2909__2960_2999 + -UB;
                return;
            }
            if ((2909 < KontoNo) && (KontoNo < 2960))
            {
                EU99IBkonto2910_2959 = EU99IBkonto2910_2959 + -IB;
                EU99UBkonto2910_2959 = EU99UBkonto2910_2959 + -UB;
                return;
            }
            if ((2599 < KontoNo) && (KontoNo < 2660))
            {
                EU99IBkonto2600_2659 = EU99IBkonto2600_2659 + -IB;
                EU99UBkonto2600_2659 = EU99UBkonto2600_2659 + -UB;
                return;
            }
            // Three ranges share one pair of totals: 2500 to 2519, 2660 to 2699 and 2730 to 2899.
            if (((2499 < KontoNo) && (KontoNo < 2520)) || (((2659 < KontoNo) && (KontoNo < 2700)) || ((2729 < KontoNo) && (KontoNo < 2900))))
            {
                EU99IBkonto2500_2519__2660_2699__2730_2899 = EU99IBkonto2500_2519__2660_2699__2730_2899 + -IB;
                EU99UBkonto2500_2519__2660_2699__2730_2899 = EU99UBkonto2500_2519__2660_2699__2730_2899 + -UB;
                return;
            }
            if ((2699 < KontoNo) && (KontoNo < 2720))
            {
                EU99IBkonto2700_2719 = EU99IBkonto2700_2719 + -IB;
                EU99UBkonto2700_2719 = EU99UBkonto2700_2719 + -UB;
                return;
            }
            // 2300 to 2399 and the 2150 to 2199 ranges below are also stored with the sign
            // flipped, each in its own pair of totals.
            if ((2299 < KontoNo) && (KontoNo < 2400))
            {
                EU99IBkonto2300_2399 = EU99IBkonto2300_2399 + -IB;
                EU99UBkonto2300_2399 = EU99UBkonto2300_2399 + -UB;
                return;
            }
            if ((2149 < KontoNo) && (KontoNo < 2160))
            {
                EU99IBkonto2150_2159 = EU99IBkonto2150_2159 + -IB;
                EU99UBkonto2150_2159 = EU99UBkonto2150_2159 + -UB;
                return;
            }
            if ((2159 < KontoNo) && (KontoNo < 2180))
            {
                EU99IBkonto2160_2179 = EU99IBkonto2160_2179 + -IB;
                EU99UBkonto2160_2179 = EU99UBkonto2160_2179 + -UB;
                return;
            }
            // 2197 has its own totals; 2180 to 2196 together with 2199 share the next pair, and
            // 2198 is left to the reporting test below.
            if (2197 == KontoNo)
            {
                EU99IBkonto2197 = EU99IBkonto2197 + -IB;
                EU99UBkonto2197 = EU99UBkonto2197 + -UB;
                return;
            }
            if (((2179 < KontoNo) && (KontoNo < 2197)) || (2199 == KontoNo))
            {
                EU99IBkonto2180_2196__2199 = EU99IBkonto2180_2196__2199 + -IB;
                EU99UBkonto2180_2196__2199 = EU99UBkonto2180_2196__2199 + -UB;
                return;
            }


            // Reached only when no total above took the account. An account inside these ranges is
            // reported if its balances are nonzero; any other number ends the call with no effect.
            // Parts of this list that an earlier test already claims, such as 2671 to 2698, never
            // get this far.
            if ((((0 < KontoNo) && (KontoNo < 999)) || ((1100 < KontoNo) && (KontoNo < 1199))) || (((1300 < KontoNo) && (KontoNo < 1309)) || (((1360 < KontoNo) && (KontoNo < 1379)) || (((1800 < KontoNo) && (KontoNo < 1899)) || (((1980 < KontoNo) && (KontoNo < 1999)) || (((2100 < KontoNo) && (KontoNo < 2149)) || ((2198 == KontoNo) || (((2200 < KontoNo) && (KontoNo < 2299)) || (((2520 < KontoNo) && (KontoNo < 2599)) || (((2670 < KontoNo) && (KontoNo < 2699)) || ((2720 < KontoNo) && (KontoNo < 2729))))))))))))
            {
                // A pair of zero balances is not reported, so accounts with no balance do not fill
                // the check list.
                if ((IB != 0) || (UB != 0))
                {
                    WriteMsgToForm(KontoNo, KontoName, UB, IB);
                }
            }
        }

        /// <summary>
        /// Records one account for the SIE check list. The text joins number, name, IB and UB with
        /// '¤', with IB before UB even though the parameters come in the other order. KontoNo 2198,
        /// name N, IB 10 and UB 20 give "2198¤N¤10¤20". The doubles use default formatting, so the
        /// current culture decides the decimal sign. showCHKSIE is only set here, never cleared.
        /// </summary>
        public void WriteMsgToForm(long KontoNo, string KontoName, double UB, double IB)
        {
            string sMsg = "";
            sMsg = KontoNo + "¤" + KontoName + "¤" + IB + "¤" + UB;
            _checkSIE.Add(sMsg);
            showCHKSIE = true;
        }

        /// <summary>
        /// Walks every form in the model in list order and acts only on series 1. For each such
        /// form it gets a worksheet object from CreateTemplateForm for the form's first page and
        /// multiple, then calls FarPreProcessForm before FarSumAll on it.
        /// </summary>
        public void UpdateAllForms()
        {
            for (int i = 0; i < Instance.FormModel.Formlist.Count; i++)
            {
                Form theForm = Instance.FormModel.Formlist[i] as Form;
                // The form is cast to int to test for series 1; forms of other series are left
                // untouched.
                if ((int)theForm.SerieNo == 1)
                {
                    // The cast to WinSkattFormWorksheet throws InvalidCastException if
                    // CreateTemplateForm returns any other type for a series-1 form.
                    WinSkattFormWorksheet ws = (WinSkattFormWorksheet)Instance.CreateTemplateForm(theForm.GetFirstPageNo(), theForm.MultNo);
                    ws.FarPreProcessForm();
                    ws.FarSumAll();
                }
            }
        }

        #region General

        /// <summary>
        /// Reads the named conversion table from Resources\Textfiles\Conversions under
        /// ApplicationPath, decrypted by FileUtilities.DecryptFile, and rebuilds three members.
        /// fieldMapping2 gets one (source, target) pair of control-number strings per usable line.
        /// formsToCreateFromGen1 gets a key per target worksheet of plain lines, and fieldMapping
        /// is only reset to an empty Hashtable here. Each line reads source -&gt; target, where a
        /// term has four '_'-separated parts and the second, prefixed with "P_", names a worksheet.
        /// </summary>
        private void CreateFieldMappingHashTable(string fileName)
        {
            fieldMapping = new Hashtable();
            fieldMapping2 = new List<KeyValuePair<string, string>>();
            formsToCreateFromGen1 = new Hashtable();
            string[] head = new[] { "->" };
            string[] segments;
            string fFrom_str = "";
            string fFromC_str = "";
            string fTo_str = "";
            // With checkConversions false, the line count, the progress dialog and the target
            // validation below are all skipped.
            bool checkConversions = false;
            int nLinesToCheck = 0;
            if (checkConversions)
            {
                StreamReader _sr = new StreamReader(FileUtilities.DecryptFile(ApplicationPath + "\\Resources\\Textfiles\\Conversions\\" + fileName));
                nLinesToCheck = FileUtilities.CountLines(_sr);
                _sr.Close();
            }
            // currentLine counts every physical line, blank and comment lines included, so error
            // messages quote the line's real position in the file.
            StreamReader sr = new StreamReader(FileUtilities.DecryptFile(ApplicationPath + "\\Resources\\Textfiles\\Conversions\\" + fileName));
            string line = sr.ReadLine();
            int currentLine = 0;
            if (checkConversions)
            {
                LoadingDlg.Open(nLinesToCheck, false, "Validerar konverteringtabell...");
            }
            while (line != null)
            {
                currentLine++;
                if (checkConversions)
                {
                    LoadingDlg.SetCurrentElement(currentLine);
                    LoadingDlg.SetText("Kontrollerar rad " + currentLine + " av " + nLinesToCheck);
                }
                try
                {
                    // Trimming first means indented "//" comments are recognised and padded lines
                    // are split cleanly.
                    line = line.Trim();
                    if (line.Length > 0)
                    {
                        if (!line.StartsWith("//"))
                        {
                            // A line containing '+' or "- " (a minus followed by a space) is a sum
                            // line; any other line maps one field to one field. A hyphen with no
                            // space after it does not make a sum line.
                            if (!line.Contains("+") && !line.Contains("- "))
                            {
                                segments = line.Split(head, StringSplitOptions.RemoveEmptyEntries);
                                // Exactly two parts are needed. A line without "->", or with extra
                                // "->" parts, is passed over without a message.
                                if (segments.Length == 2)
                                {
                                    //gammal rad
                                    fFrom_str = segments[0].Trim();
                                    // Of the four parts only the second, third and fourth are
                                    // used. A missing part or a non-numeric third or fourth part
                                    // throws, which the catch below reports for that line.
                                    string[] split = fFrom_str.Split(new[] { '_' });
                                    long worksheetNo = (ApplicationInfo.FormInfo).GetWorksheetNo("P_" + split[1]);
                                    // Worked example for a source term a_B_3_7: if
                                    // GetWorksheetNo("P_B") gives 12, controlNo1 = 12*1000 +
                                    // (3-1)*5 = 12010. The variable number 7 is padded to "007"
                                    // and appended as text, so the key becomes "12010007".
                                    long controlNo1 = worksheetNo * 1000 + (long.Parse(split[2]) - 1) * 5;
                                    long varNo1 = long.Parse(split[3]);
                                    fFrom_str = varNo1.ToString();
                                    // Padding to three digits keeps the variable number in a fixed
                                    // slot at the end of the key. A number of 100 or more is used
                                    // as is, and one of 1000 or more makes the key longer.
                                    if (fFrom_str.Length == 1)
                                    {
                                        fFrom_str = "00" + fFrom_str;
                                    }
                                    else if (fFrom_str.Length == 2)
                                    {
                                        fFrom_str = "0" + fFrom_str;
                                    }
                                    fFrom_str = controlNo1 + fFrom_str;


                                    //ny rad
                                    fTo_str = segments[1].Trim();
                                    split = fTo_str.Split(new[] { '_' });
                                    worksheetNo = (ApplicationInfo.FormInfo).GetWorksheetNo("P_" + split[1]);
                                    if (worksheetNo == 201) //Byt ut L3201 till L3202 så att det i GEN1 endast finns L3202
                                    {
                                        // Only the key 200 is recorded for worksheet 201; fTo_str
                                        // below is still built from 201's number.
                                        if (!formsToCreateFromGen1.ContainsKey(200L))
                                        {
                                            formsToCreateFromGen1.Add(200L,1);
                                        }
                                    }
                                    else
                                    {
                                        // Each target worksheet is recorded once with value 1;
                                        // repeats don't change the table.
                                        if (!formsToCreateFromGen1.ContainsKey(worksheetNo))
                                        {
                                            formsToCreateFromGen1.Add(worksheetNo,1);
                                        }
                                    }
                                    // The target term becomes a control number the same way as the
                                    // source term, with the same three-digit padding.
                                    controlNo1 = worksheetNo * 1000 + (long.Parse(split[2]) - 1) * 5;
                                    varNo1 = long.Parse(split[3]);
                                    fTo_str = varNo1.ToString();
                                    if (fTo_str.Length == 1)
                                    {
                                        fTo_str = "00" + fTo_str;
                                    }
                                    else if (fTo_str.Length == 2)
                                    {
                                        fTo_str = "0" + fTo_str;
                                    }
                                    fTo_str = controlNo1 + fTo_str;

                                    // A target found missing is reported, but the pair is still
                                    // added to fieldMapping2.
                                    if (checkConversions && !GetIsFieldValidDuringConversion(long.Parse(fTo_str)))
                                    {
                                        QuickMessage.Show("Fel i konv.tabellen fält saknas, denna rad " + currentLine + ": " + line + " oldfield: " + fFrom_str + " newfield: " + fTo_str, "Fel vid inläsning av konverteringstabell", QuickMessage.Type.ERROR);
                                    }
                                    // Pairs are kept in a list in file order, so a source that
                                    // appears on several lines gives several entries.
                                    fieldMapping2.Add(new KeyValuePair<string, string>(fFrom_str, fTo_str));
                                }
                            }
                            else //ny summeringsrad med + eller -
                            {
                                // Sum lines use the same "->" split. The source side is an
                                // expression of terms joined by '+' and '-'. Each term is replaced
                                // by its control number inside a copy of that text (fFromC_str),
                                // so the stored source keeps its signs. With worksheet 12,
                                // a_B_3_7+a_B_4_1 becomes "12010007+12015001".
                                segments = line.Split(head, StringSplitOptions.RemoveEmptyEntries);
                                if (segments.Length == 2)
                                {
                                    fFrom_str = segments[0].Trim();
                                    fFromC_str = fFrom_str;
                                    string[] split;
                                    long updateWorksheetNo = 0;
                                    long updateControlNo = 0;
                                    long updateVarNo = 0;
                                    string[] newLine = fFrom_str.Split(new[] { '+' });
                                    string[] first = null;
                                    string[] second = null;
                                    // The first and second '+' terms are split on '-' into first
                                    // and second, so each part of a difference can be converted on
                                    // its own.
                                    if (newLine[0].Contains("-"))
                                    {
                                        first = newLine[0].Split(new[] { '-' });
                                    }
                                    if (newLine.Length > 1)
                                    {
                                        if (newLine[1].Contains("-"))
                                        {
                                            second = newLine[1].Split(new[] { '-' });
                                        }
                                    }
                                    // This loop skips every '+' term that contains '-'.
                                    // Such a term's parts are converted by the first/second loops
                                    // instead.
                                    for (int i = 0; newLine != null && i < newLine.Length; i++)
                                    {
                                        if (newLine[i].Contains("-"))
                                        {
                                            continue;
                                        }
                                        split = newLine[i].Split(new[] { '_' });
                                        updateWorksheetNo = (ApplicationInfo.FormInfo).GetWorksheetNo("P_" + split[1]);
                                        updateControlNo = updateWorksheetNo * 1000 + (long.Parse(split[2]) - 1) * 5;
                                        updateVarNo = long.Parse(split[3]);
                                        fFrom_str = updateVarNo.ToString();
                                        if (fFrom_str.Length == 1)
                                        {
                                            fFrom_str = "00" + fFrom_str;
                                        }
                                        else if (fFrom_str.Length == 2)
                                        {
                                            fFrom_str = "0" + fFrom_str;
                                        }
                                        fFromC_str = fFromC_str.Replace(newLine[i], updateControlNo + fFrom_str);
                                    }
                                    // Converts each part of the first term's difference and puts
                                    // its control number into fFromC_str in place of the part's
                                    // text.
                                    for (int i = 0; first != null && i < first.Length && !first[i].Contains("-"); i++)
                                    {
                                        split = first[i].Split(new[] { '_' });
                                        updateWorksheetNo = (ApplicationInfo.FormInfo).GetWorksheetNo("P_" + split[1]);
                                        updateControlNo = updateWorksheetNo * 1000 + (long.Parse(split[2]) - 1) * 5;
                                        updateVarNo = long.Parse(split[3]);
                                        fFrom_str = updateVarNo.ToString();
                                        if (fFrom_str.Length == 1)
                                        {
                                            fFrom_str = "00" + fFrom_str;
                                        }
                                        else if (fFrom_str.Length == 2)
                                        {
                                            fFrom_str = "0" + fFrom_str;
                                        }
                                        fFromC_str = fFromC_str.Replace(first[i], updateControlNo + fFrom_str);
                                    }
                                    // Does the same for the parts of the second term's difference.
                                    for (int i = 0; second != null && i < second.Length && !second[i].Contains("-"); i++)
                                    {
                                        split = second[i].Split(new[] { '_' });
                                        updateWorksheetNo = (ApplicationInfo.FormInfo).GetWorksheetNo("P_" + split[1]);
                                        updateControlNo = updateWorksheetNo * 1000 + (long.Parse(split[2]) - 1) * 5;
                                        updateVarNo = long.Parse(split[3]);
                                        fFrom_str = updateVarNo.ToString();
                                        if (fFrom_str.Length == 1)
                                        {
                                            fFrom_str = "00" + fFrom_str;
                                        }
                                        else if (fFrom_str.Length == 2)
                                        {
                                            fFrom_str = "0" + fFrom_str;
                                        }
                                        fFromC_str = fFromC_str.Replace(second[i], updateControlNo + fFrom_str);
                                    }
                                    // The built expression becomes the source key, and fFromC_str
                                    // is cleared for the next sum line.
                                    fFrom_str = fFromC_str.ToString();
                                    fFromC_str = "";
                                    //ny rad
                                    fTo_str = segments[1].Trim();
                                    split = fTo_str.Split(new[] { '_' });
                                    updateWorksheetNo = (ApplicationInfo.FormInfo).GetWorksheetNo("P_" + split[1]);
                                    updateControlNo = updateWorksheetNo * 1000 + (long.Parse(split[2]) - 1) * 5;
                                    updateVarNo = long.Parse(split[3]);
                                    fTo_str = updateVarNo.ToString();
                                    if (fTo_str.Length == 1)
                                    {
                                        fTo_str = "00" + fTo_str;
                                    }
                                    else if (fTo_str.Length == 2)
                                    {
                                        fTo_str = "0" + fTo_str;
                                    }
                                    fTo_str = updateControlNo + fTo_str;

                                    if (checkConversions && !GetIsFieldValidDuringConversion(long.Parse(fTo_str)))
                                    {
                                        QuickMessage.Show("Fel i konv.tabellen fält saknas, denna rad " + currentLine + ": " + line + " oldfield: " + fFrom_str + " newfield: " + fTo_str, "Fel vid inläsning av konverteringstabell", QuickMessage.Type.ERROR);
                                    }
                                    // Sum pairs share fieldMapping2 with plain pairs; only the '+'
                                    // or '-' in the source text sets them apart.
                                    fieldMapping2.Add(new KeyValuePair<string, string>(fFrom_str, fTo_str));
                                }
                            }
                        }
                    }
                    // The next line is read at the end of the try and again in the catch, so the
                    // loop moves on either way. Without the read in the catch, a bad line would be
                    // parsed again and again.
                    line = sr.ReadLine();
                }
                catch
                {
                    // The message shows the last source and target strings built. Depending on
                    // where the error struck, these can come from the failing line or from an
                    // earlier one.
                    QuickMessage.Show("Fel vid konvertering rad " + currentLine + ": " + line +" oldfield: "+fFrom_str+" newfield: "+fTo_str,"Fel vid inläsning av konverteringstabell", QuickMessage.Type.ERROR);                    
                    line = sr.ReadLine();
                }
            }
            if (checkConversions)
            {
                LoadingDlg.ForceClose();
            }
            sr.Close();
        }

        /// <summary>
        /// Finds the form of controlNo through its page number, and checks the field only when that
        /// form is in series FORMS. In that case the form is created as multiple 1, asked through
        /// AnyForm.GetIsFieldValid, and the form model's DeleteForms is called before the result is
        /// returned. A control number of any other series counts as valid without a check.
        /// </summary>
        private bool GetIsFieldValidDuringConversion(long controlNo)
        {
            bool isValid = true;
            if ((FormInformation.FormInfo.Serie)ApplicationInfo.FormInfo.GetSerie(MainForm.PageNoToFormNo(MainForm.ControlNoToPageNo(controlNo))) == FormInformation.FormInfo.Serie.FORMS)
            {
                CreateForm(MainForm.PageNoToFormNo(MainForm.ControlNoToPageNo(controlNo)), 1, false);
                isValid = Instance.AnyForm.GetIsFieldValid(controlNo, 1);
                Instance.FormModel.DeleteForms();
                return isValid;
            }
            return true;
        }

        /// <summary>
        /// Lets the user pick one .pg file, starting in path when that directory exists, and passes
        /// it to LoadImportK4Gen1. Only a true load result sets IsDirty and returns true.
        /// Cancelling, or a false result, returns false and leaves IsDirty alone.
        /// </summary>
        public bool ImportK4Gen1(string path)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (Directory.Exists(path))
            {
                DirectoryInfo dir = new DirectoryInfo(path);
                dir.GetFiles();
                dlg.InitialDirectory = path;
            }
            dlg.Filter = "PG-importfiler (*.pg)|*.pg";
            dlg.FilterIndex = 1;
            // RestoreDirectory puts the process's current directory back after the dialog closes.
            dlg.RestoreDirectory = true;
            dlg.Title = "Import av WinPortfölj K4";


            // ShowDialog returns a nullable bool, so comparing with true also treats a null result
            // as a cancel.
            if (dlg.ShowDialog() == true)
            {
                if (LoadImportK4Gen1(dlg.FileName))
                {
                    IsDirty = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same dialog flow as ImportK4Gen1 with its own title. The chosen file goes to
        /// LoadImportBFUGen1, and only a true result sets IsDirty and returns true.
        /// </summary>
        public bool ImportBFUGen1(string path)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (Directory.Exists(path))
            {
                DirectoryInfo dir = new DirectoryInfo(path);
                dir.GetFiles();
                dlg.InitialDirectory = path;
            }
            dlg.Filter = "PG-importfiler (*.pg)|*.pg";
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;
            dlg.Title = "Import av WinPortfölj BFU";


            if (dlg.ShowDialog() == true)
            {
                if (LoadImportBFUGen1(dlg.FileName))
                {
                    IsDirty = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads a WinPortfölj .pg file and writes its field values into form 225. The steps run in
        /// order: extension check, character decoding into sb, deletion and recreation of form 225,
        /// then the XML walk. Returns false only when the extension isn't .pg. Callers get true
        /// whenever the extension matched, even after an exception that was logged and shown below.
        /// </summary>
        public bool LoadImportK4Gen1(string path)
        {
            // gen1_FormInformation is set to a new empty list at the start of every load.
            gen1_FormInformation = new List<string>();
            // FileShare.ReadWrite lets the file be opened while another program still has it open
            // for writing. The stream is closed in the finally block on every path.
            Stream fileData = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StringBuilder sb = new StringBuilder(); //Need to decrypt import files
            bool fileLoaded = true;

            try
            {
                // The comparison ignores case, so a .PG extension is accepted too.
                if (!path.EndsWith(".pg", StringComparison.OrdinalIgnoreCase))
                {
                    fileLoaded = false;
                }

                if (fileLoaded)
                {
                    // Reads as UTF-8 with byte-order-mark detection turned off.
                    StreamReader dataReader = new StreamReader(fileData, Encoding.UTF8, false);
                    string keyStr = "k";
                    int keyLen = keyStr.Length;

                    int keyPos = 0;
                    string data_original = dataReader.ReadToEnd();
                    // Each character is XORed with the key character at keyPos, which cycles
                    // through keyStr; with a one-character key, every character uses the same one.
                    // A character equal to 'f' is copied unchanged. A '\r' is dropped, so a CRLF
                    // pair yields only the decoded '\n'.
                    for (int i = 0; i < data_original.Length; i++)
                    {
                        char OrginalSign = data_original[i];
                        char newSign = (char)(data_original[i] ^ keyStr[keyPos]);

                        if (data_original[i] == 'f')
                        {
                            sb.Append(OrginalSign.ToString());
                        }
                        else
                        {
                            if (data_original[i] != '\r')
                            {
                                sb.Append(newSign.ToString());
                            }
                        }
                        // keyPos wraps to 0 when it reaches keyLen.
                        keyPos++;
                        keyPos = keyPos < keyLen ? keyPos : 0;
                    }
                    dataReader.Close();
                }


                long mult = Instance.AnyForm.GetLastMultNoInForm(225); //Ta bort alla K4-blanketter i winskatt, vi importerar allt från winportfölj.
                // Deleting from the last multiple down, until GetLastMultNoInForm reports 0,
                // removes every existing copy of form 225; tab items are removed only for
                // multiples above 1. This runs even when the extension check failed, so a rejected
                // file still leaves form 225 with only a new multiple 1.
                while (mult != 0)
                {
                    Instance.DeleteForm(225, mult, false);
                    if (mult > 1)
                    {
                        Instance.DeleteTabItemToWorksheet(225, mult);
                    }
                    mult = Instance.AnyForm.GetLastMultNoInForm(225);
                }
                mult = 1;
                // Multiple 1 is created here up front; the XML walk only creates multiples above
                // 1.
                Instance.CreateForm(225, mult, false);

                if (fileLoaded)
                {

                    // These values are declared outside all loops, so each keeps its last value
                    // until overwritten. A form or field element that lacks a child reuses the
                    // value from the element before it.
                    long serieNoSerieList = 0, formNoFormList = 0, multNoFormList = 0, pageNo = 0, fieldNo = 0;
                    string type = "", textValue = "";
                    double _realValue = 0;
                    bool isUserChangedField = false;

                    // The decoded text goes through SanitizeXmlString before parsing. A parse
                    // error ends the import in the outer catch, after form 225 has already been
                    // reset.
                    XmlReader reader = XmlReader.Create(new StringReader(CoreCommonTypes.FormatString.SanitizeXmlString(sb.ToString())));

                    XmlDocument doc1 = new XmlDocument();
                    doc1.Load(reader);
                    reader.Close();


                    XmlElement root = doc1.DocumentElement;
                    XmlNodeList nodes = root.ChildNodes;
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes[i];
                        // Only SerieList children of the root are read. Inside each anytype entry,
                        // the first child must be SerieNo and its next sibling FormList, and only
                        // series 1 is imported.
                        if (node.Name == "SerieList")
                        {
                            XmlNodeList items = node.ChildNodes;
                            for (int j = 0; j < items.Count; j++)
                            {
                                if (items[j].Name == "anytype")
                                {
                                    node = items[j].FirstChild;
                                    if (node.Name == "SerieNo")
                                    {
                                        serieNoSerieList = long.Parse(node.FirstChild.Value);
                                        if (serieNoSerieList == 1)
                                        {
                                            node = node.NextSibling;
                                            if (node.Name == "FormList")
                                            {
                                                XmlNodeList items1 = node.ChildNodes;
                                                for (int j2 = 0; j2 < items1.Count; j2++)
                                                {
                                                    node = items1[j2];
                                                    if (node.Name == "anytype")
                                                    {
                                                        // newForm makes a form element create its form and
                                                        // tab item at most once.
                                                        var newForm = true;
                                                        XmlNodeList items2 = node.ChildNodes;
                                                        for (int j3 = 0; j3 < items2.Count; j3++)
                                                        {
                                                            if (items2[j3].Name == "FormNo")
                                                            {
                                                                formNoFormList = long.Parse(items2[j3].InnerText);
                                                                // Form number 710 from the file is imported as 225.
                                                                // Any other form number becomes 0, which makes the
                                                                // MultNo and PageList branches skip that element.
                                                                // This relies on FormNo coming before MultNo and
                                                                // PageList in each form element.
                                                                if (formNoFormList == 710)
                                                                {
                                                                    formNoFormList = 225;
                                                                }
                                                                else
                                                                {
                                                                    formNoFormList = 0;
                                                                }
                                                            }
                                                            else if (items2[j3].Name == "MultNo" && formNoFormList != 0)
                                                            {
                                                                multNoFormList = long.Parse(items2[j3].InnerText);
                                                                // A multiple above 1 is created, with its tab item,
                                                                // only when the form has a nonempty worksheet name;
                                                                // multiple 1 already exists.
                                                                if (newForm && ApplicationInfo.FormInfo.GetWorksheetName(formNoFormList) != "" && multNoFormList > 1)
                                                                {
                                                                    CreateForm(formNoFormList, multNoFormList, false);
                                                                    newForm = false;
                                                                    CreateTabItemToWorksheet(formNoFormList, multNoFormList);
                                                                }
                                                            }
                                                            else if (items2[j3].Name == "SerieNo")
                                                            {
                                                                serieNoSerieList = long.Parse(items2[j3].InnerText);
                                                            }
                                                            else if (items2[j3].Name == "Type")
                                                            {
                                                                type = items2[j3].InnerText;
                                                            }
                                                            else if (items2[j3].Name == "PageList" && formNoFormList != 0)
                                                            {
                                                                XmlNodeList items3 = items2[j3].ChildNodes;
                                                                for (int j4 = 0; j4 < items3.Count; j4++)
                                                                {
                                                                    node = items3[j4];
                                                                    if (node.Name == "anytype")
                                                                    {
                                                                        XmlNodeList items4 = node.ChildNodes;
                                                                        for (int j5 = 0; j5 < items4.Count; j5++)
                                                                        {
                                                                            if (items4[j5].Name == "PageNo")
                                                                            {
                                                                                string pageNoStr = items4[j5].InnerText;
                                                                                // Page numbers of form 710 are renamed to 225 by
                                                                                // text replacement, so "710001" becomes "225001".
                                                                                // Replace swaps every "710" in the text, not only
                                                                                // the leading one.
                                                                                if (pageNoStr.StartsWith("710"))
                                                                                {
                                                                                    pageNoStr = pageNoStr.Replace("710", "225");
                                                                                }
                                                                                pageNo = long.Parse(pageNoStr);
                                                                                MainForm mf = new MainForm(pageNo, multNoFormList);
                                                                                // For series FORMS, a template form is created for
                                                                                // the page and the current multiple before its
                                                                                // fields are written.
                                                                                switch ((FormInformation.FormInfo.Serie)ApplicationInfo.FormInfo.GetSerie(formNoFormList))
                                                                                {
                                                                                    case FormInformation.FormInfo.Serie.FORMS:
                                                                                        {
                                                                                            CreateTemplateForm(pageNo, multNoFormList);
                                                                                            break;
                                                                                        }
                                                                                }
                                                                            }
                                                                            if (items4[j5].Name == "FieldList")
                                                                            {
                                                                                node = items4[j5].FirstChild;
                                                                                // A FieldList is read only if its first child is an
                                                                                // anytype element; then every child is treated as
                                                                                // one field.
                                                                                if (node != null && node.Name == "anytype")
                                                                                {
                                                                                    XmlNodeList items5 = items4[j5].ChildNodes;
                                                                                    for (int j6 = 0; j6 < items5.Count; j6++)
                                                                                    {
                                                                                        XmlNodeList items6 = items5[j6].ChildNodes;
                                                                                        for (int j7 = 0; j7 < items6.Count; j7++)
                                                                                        {
                                                                                            // textValue and _realValue are reset for each child
                                                                                            // element, while type, isUserChangedField and
                                                                                            // fieldNo carry over. So a field's Type, UC and
                                                                                            // FieldNo elements must come before its Value and
                                                                                            // Text.
                                                                                            try
                                                                                            {
                                                                                                textValue = "";
                                                                                                _realValue = 0;
                                                                                                if (items6[j7].Name == "Type")
                                                                                                {
                                                                                                    type = items6[j7].InnerText;

                                                                                                }
                                                                                                if (items6[j7].Name == "UC")
                                                                                                {
                                                                                                    isUserChangedField = bool.Parse(items6[j7].InnerText);
                                                                                                }
                                                                                                if (items6[j7].Name == "FieldNo")
                                                                                                {
                                                                                                    fieldNo = long.Parse(items6[j7].InnerText);
                                                                                                }
                                                                                                if (items6[j7].Name == "Value")
                                                                                                {
                                                                                                    // Types D and F are parsed as double, L as long; any
                                                                                                    // other type leaves _realValue at 0, so its Value
                                                                                                    // element writes nothing.
                                                                                                    if (type == "D" || type == "F")
                                                                                                    {
                                                                                                        // The '.' becomes the current culture's decimal
                                                                                                        // separator, since double.Parse uses the current
                                                                                                        // culture. Example: "1234.50" parses as 1234.5.
                                                                                                        if (items6[j7].InnerText.Contains("."))
                                                                                                        {
                                                                                                            string text2formatted = items6[j7].InnerText.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                                                                                                            _realValue = double.Parse(text2formatted);
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            _realValue = double.Parse(items6[j7].InnerText);
                                                                                                        }
                                                                                                    }
                                                                                                    if (type == "L")
                                                                                                    {
                                                                                                        _realValue = long.Parse(items6[j7].InnerText);
                                                                                                    }
                                                                                                    // A zero value leaves the field as it was. The
                                                                                                    // control number is pageNo*1000 + fieldNo, so page
                                                                                                    // 225001 with field 12 gives 225001012. The value is
                                                                                                    // set and its user-changed flag copied, then
                                                                                                    // FarProcessControl runs for that control.
                                                                                                    if (_realValue != 0)
                                                                                                    {
                                                                                                        string controlno = "";
                                                                                                        controlno = ((pageNo * 1000) + fieldNo).ToString();
                                                                                                        AnyForm.SetField(FormatString.StringToLong(controlno), _realValue, multNoFormList);
                                                                                                        AnyForm.SetUserChangedField(FormatString.StringToLong(controlno), multNoFormList, isUserChangedField);
                                                                                                        AnyForm.FarProcessControl(FormatString.StringToLong(controlno));
                                                                                                        _realValue = 0;
                                                                                                    }
                                                                                                }
                                                                                                if (items6[j7].Name == "Text")
                                                                                                {
                                                                                                    // Text is taken only for non-numeric types. A text
                                                                                                    // naming a .bmp file is cleared, and empty or "0"
                                                                                                    // text is not written.
                                                                                                    if (type != "D" && type != "L" && type != "F")
                                                                                                    {
                                                                                                        textValue = items6[j7].InnerText;
                                                                                                        if (textValue.Contains(".bmp"))
                                                                                                        {
                                                                                                            textValue = "";
                                                                                                        }
                                                                                                    }
                                                                                                    string controlno = "";
                                                                                                    if (textValue.Length != 0 && textValue != "0")
                                                                                                    {
                                                                                                        controlno = ((pageNo * 1000) + fieldNo).ToString();
                                                                                                        // Text is written only when the form with this
                                                                                                        // multiple exists. The field's own type, looked up
                                                                                                        // through form, page and field, then decides how the
                                                                                                        // text is adjusted.
                                                                                                        if (AnyForm.FormExist(formNoFormList, multNoFormList))
                                                                                                        {
                                                                                                            Form form = FormModel.GetForm(formNoFormList, multNoFormList);
                                                                                                            if (form != null)
                                                                                                            {
                                                                                                                Page page = form.GetPage(MainForm.ControlNoToPageNo(long.Parse(controlno)));
                                                                                                                if (page != null)
                                                                                                                {
                                                                                                                    Field field = page.GetField(long.Parse(controlno));
                                                                                                                    if (field != null)
                                                                                                                    {
                                                                                                                        // Checkbox field types C, CS and CN store "1" for an
                                                                                                                        // "X" text and "0" for any other text.
                                                                                                                        if (field.Type == "C" || field.Type == "CS" || field.Type == "CN")
                                                                                                                        {
                                                                                                                            if (textValue == "X")
                                                                                                                            {
                                                                                                                                textValue = "1";
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                textValue = "0";
                                                                                                                            }
                                                                                                                        }
                                                                                                                        // For A and AF fields with source type X, the text
                                                                                                                        // is kept if it is all digits once '-' is removed;
                                                                                                                        // any other text is cleared. A kept text of four
                                                                                                                        // characters gets "-01-01" appended.
                                                                                                                        if (field.Type == "A" || field.Type == "AF")
                                                                                                                        {

                                                                                                                            if (type == "X" && textValue.Length != 0)
                                                                                                                            {
                                                                                                                                string tmpTestDate = textValue.Replace("-", "");
                                                                                                                                int tmpDate = 0;
                                                                                                                                if (int.TryParse(tmpTestDate, out tmpDate))
                                                                                                                                {
                                                                                                                                    if (textValue.Length == 4)
                                                                                                                                    {
                                                                                                                                        textValue = textValue + "-01-01";
                                                                                                                                    }
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    textValue = "";
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                        // For X fields whose text holds both '¤' and "##",
                                                                                                                        // only the part after the last '#' is kept, so
                                                                                                                        // "a¤b##c" becomes "c".
                                                                                                                        if (field.Type == "X" && textValue.Length != 0)
                                                                                                                        {
                                                                                                                            if (textValue.Contains("¤") && textValue.Contains("##"))
                                                                                                                            {
                                                                                                                                textValue = textValue.Substring(textValue.LastIndexOf('#') + 1);
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                            // These three calls also run when the form, page or
                                                                                                            // field lookup above returned null; only the text
                                                                                                            // adjustments depend on that lookup.
                                                                                                            AnyForm.SetField(FormatString.StringToLong(controlno), textValue, multNoFormList);
                                                                                                            AnyForm.SetUserChangedField(FormatString.StringToLong(controlno), multNoFormList, isUserChangedField);
                                                                                                            AnyForm.FarProcessControl(FormatString.StringToLong(controlno));
                                                                                                        }
                                                                                                    }
                                                                                                    textValue = "";
                                                                                                }
                                                                                            }
                                                                                            catch (Exception ex)
                                                                                            {
                                                                                                // A failing child element is logged and reported,
                                                                                                // then the walk moves on to the next element. One
                                                                                                // import can show this message several times.
                                                                                                textValue = "";
                                                                                                _realValue = 0;
                                                                                                LogException(ex);
                                                                                                QuickMessage.Show("Fel vid import av WinPortföljfil, loggfil över felet har skapats. Kontakta programvaruleverantören!", "Fel", QuickMessage.Type.ERROR);
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any other error, such as malformed XML, stops the walk; fields already written
                // stay in the form.
                LogException(e);
                QuickMessage.Show("Fel vid import av WinPortföljfil, loggfil över felet har skapats. Kontakta programvaruleverantören!", "Fel", QuickMessage.Type.ERROR);
            }
            finally
            {
                // Closes the file stream on every path, also after an error.
                if (fileData != null)
                {
                    fileData.Close();
                }
            }
            return fileLoaded;
        }
        #endregion
    }
}

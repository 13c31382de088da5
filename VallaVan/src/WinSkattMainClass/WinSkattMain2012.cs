/*
 * Imports a company's share-holding data from numbered form fields into the active company's FAAB
 * model. ConvertFAAB reads fields from instance.AnyForm under the company's MultNo and first
 * copies the mapped fields. It then rebuilds the acquisition, dividend and taxed-equity tables row
 * by row, and sets a few summary properties. It ends by building _checkFAAB, a list of message
 * lines for the user, and sets showCHKFAAB when that list is not empty. The ref flag
 * anskaffFSGUtanAntal is only ever set to true here, so a caller that passes false can tell
 * whether any imported acquisition row lacks a share count.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Data.OleDb;
using CommonWinSkattFunctions;
using CoreMain;
using CoreMainForm;
using CoreInfo;
using CoreFormModel;
using CoreConversionManager;
using CoreWarningManager;
using CoreFileSerializer;
using System.Windows.Resources;
using System.Reflection;
using CoreMainForm;
using CorePrintEngine;
using System.Windows.Forms;
using CoreSharedResources;
using CoreUtilities;
using System.Windows.Forms.Integration;
using CoreBotManager;
using CoreEventManager;
using System.Windows.Media.Animation;
using CoreCommonTypes;
using CoreTableModel;
using WinSkattFaab;

namespace WinSkattMainClass
{
    public partial class WinSkattMain : MainCore
    {
        #region convertFAAB

        /// <summary>
        /// Returns false and changes nothing when there is no active FAAB company; otherwise it
        /// returns true. A non-empty part also returns true, but does no work. With part empty, the
        /// FaabUttagenUtdelning and FaabBesk93 tables are always cleared and refilled.
        /// FaabForandring is cleared and refilled only when form 779 is absent, so running the
        /// import again replaces those rows instead of appending to them.
        /// </summary>
        public bool ConvertFAAB(ref bool anskaffFSGUtanAntal, string part = "")
        {
            if (instance.ActiveForetagFAAB != null)
            {
                if (part == "")
                {
                    // These working variables are shared by all three table sections, so each
                    // section resets iRowCount, jj and sInkomstar before it fills its own table.
                    DataTable copyTable = null;
                    int iRowCount = 1;
                    int jj = 0;
                    int sInkomstar = 0;
                    // MultNo is the form instance key passed to every GetField, GetXField,
                    // SetField and FormExist call in this method.
                    long form = instance.ActiveForetagFAAB.MultNo;
                    double tempAmountDbl = 0;
                    string firstPartValue;
                    string secondPartValue;

                    // Called before the loop, which then iterates fieldMapping2.
                    CreateFieldMappingHashTable("0102f.pg1");
                    foreach (KeyValuePair<string, string> pair in fieldMapping2)
                    {
                        firstPartValue = pair.Key;
                        secondPartValue = pair.Value;
                        // Each key/value pair holds two field numbers as strings, both converted
                        // with FormatString.StringToLong. The amount stored at the key field is
                        // written unchanged to the value field.
                        tempAmountDbl = instance.AnyForm.GetField(FormatString.StringToLong(firstPartValue), form);

                        {
                            instance.AnyForm.SetField(FormatString.StringToLong(secondPartValue), tempAmountDbl, form);
                        }
                    }
                    {
                        #region Anskaffningsar
                        string year = string.Empty;

                        // When form 779 exists, its field 779000008 holds the income year for a
                        // manual starting point.
                        if (instance.AnyForm.FormExist(779, form)) //Manuell ingångssats
                        {
                            year = instance.AnyForm.GetXField(779000008, form);
                            // A non-empty year switches the company to manual entry. Its cost
                            // amount and dividend room are taken from fields 779000005 and
                            // 779000006 through WinSkattForm.FormatInput. If form 779 exists but
                            // the year is empty, neither the manual values nor the acquisition
                            // table are touched.
                            if (year.Length != 0)
                            {
                                WinSkattMain.Instance.ActiveForetagFAAB.ManuellIngang = true;
                                WinSkattMain.Instance.ActiveForetagFAAB.ManuellIngangInkomstAr = year;
                                WinSkattMain.Instance.ActiveForetagFAAB.ManuellIngangOmkostnadsbelopp = WinSkattForm.FormatInput(instance.AnyForm.GetField(779000005, form));
                                WinSkattMain.Instance.ActiveForetagFAAB.ManuellIngangUtdelningsutrymme = WinSkattForm.FormatInput(instance.AnyForm.GetField(779000006, form));
                            }
                        }
                        else if (year.Length == 0)
                        {
                            // This branch runs only when form 779 is absent, so year is still
                            // empty on entry. The acquisition table is cleared so that only the
                            // rows built below remain.
                            copyTable = WinSkattMain.Instance.ActiveForetagFAAB.TableModel.GetTable("FaabForandring");
                            copyTable.Rows.Clear();
                            iRowCount = 1;
                            jj = 0;
                            sInkomstar = 0;
                            // Ensures that only the first row created across all the periods below
                            // supplies the start values. Later rows are added without calling
                            // SetStartValuesFAAB again.
                            bool anskaffFSGStartVarden = false;

                            #region 1991-1999
                            // Four iterations, for fields 783005018, 022, 026 and 030. Unlike the
                            // later loops, the year is not computed: it is read as text from the
                            // field just before each amount, for example 783005017 for 783005018.
                            for (long i = 783005018; i <= 783005032; i+=4)
                            {
                                year = instance.AnyForm.GetXField(i - 1, form);
                                // A row counts only when CreateRowAnskaffningFAAB returns true.
                                // Only then are the missing-count flag set and iRowCount advanced,
                                // so the row numbers stay consecutive even when some years are
                                // skipped.
                                if (CreateRowAnskaffningFAAB(iRowCount, year, instance.AnyForm.GetField(i, form)))
                                {
                                    anskaffFSGUtanAntal = true;
                                    iRowCount++;
                                    if (!anskaffFSGStartVarden)
                                    {
                                        //Startvärden
                                        SetStartValuesFAAB(year, instance.AnyForm.GetField(i, form), 0, 0);
                                        anskaffFSGStartVarden = true;
                                    }
                                }
                            }

                            //rad 2 - ny
                            for (long i = 783005036; i <= 783005050; i+= 2)
                            {
                                // Eight iterations over the even fields 783005036 to 783005050,
                                // which map to the years 1990 to 1997 by the offset jj. For
                                // example, field 783005040 is the third iteration (jj = 2) and
                                // gives 1992.
                                sInkomstar = 1990 + jj;
                                if (CreateRowAnskaffningFAAB(iRowCount, sInkomstar.ToString(), instance.AnyForm.GetField(i, form)))
                                {
                                    anskaffFSGUtanAntal = true;
                                    iRowCount++;
                                    if (!anskaffFSGStartVarden)
                                    {
                                        //Startvärden
                                        SetStartValuesFAAB(sInkomstar.ToString(), instance.AnyForm.GetField(i, form), 0, 0);
                                        anskaffFSGStartVarden = true;
                                    }
                                }
                                jj++;
                            }

                            // The years 1998 and 1999 come from single fields, 783005049 and
                            // 783005080, that lie outside the pattern of the loop above. They
                            // still follow the same rule for creating rows and setting start
                            // values.
                            if (CreateRowAnskaffningFAAB(iRowCount, "1998", instance.AnyForm.GetField(783005049, form)))
                            {
                                anskaffFSGUtanAntal = true;
                                iRowCount++;
                                if (!anskaffFSGStartVarden)
                                {
                                    //Startvärden
                                    SetStartValuesFAAB("1998", instance.AnyForm.GetField(783005049, form), 0, 0);
                                    anskaffFSGStartVarden = true;
                                }
                            }
                            if (CreateRowAnskaffningFAAB(iRowCount, "1999", instance.AnyForm.GetField(783005080, form)))
                            {
                                anskaffFSGUtanAntal = true;
                                iRowCount++;
                                if (!anskaffFSGStartVarden)
                                {
                                    //Startvärden
                                    SetStartValuesFAAB("1999", instance.AnyForm.GetField(783005080, form), 0, 0);
                                    anskaffFSGStartVarden = true;
                                }
                            }
                            #endregion 1991-1999

                            // jj restarts at zero because each period loop derives its year as a
                            // base year plus jj.
                            jj = 0;
                            //rad 5 - Ny
                            #region 2000-2005
                            for (long i = 783005120; i <= 783005125; i++)
                            {
                                // Six iterations, fields 783005120 to 783005125, which give the
                                // years 2000 to 2005.
                                sInkomstar = 2000 + jj;
                                if (CreateRowAnskaffningFAAB(iRowCount, sInkomstar.ToString(), instance.AnyForm.GetField(i, form)))
                                {
                                    anskaffFSGUtanAntal = true;
                                    iRowCount++;
                                    if (!anskaffFSGStartVarden)
                                    {
                                        //Startvärden
                                        SetStartValuesFAAB(sInkomstar.ToString(), instance.AnyForm.GetField(i, form), 0, 0);
                                        anskaffFSGStartVarden = true;
                                    }
                                }
                                jj++;
                            }
                            #endregion 2000-2005

                            jj = 0;
                            //rad 6 - Ny
                            #region 2006-2012
                            long antalDatum = 783035600;

                            // Seven iterations, fields 783005130 to 783005136, which give the
                            // years 2006 to 2012. Each year also has its own count field,
                            // antalDatum, which steps by 10: 783035600 for 2006, 783035610 for
                            // 2007, and so on up to 783035660 for 2012.
                            for (long i = 783005130; i <= 783005136; i++)
                            {
                                sInkomstar = 2006 + jj;
                                tempAmountDbl = 0;
                                // A share count is read only while start values are still unset
                                // and the year's amount is non-zero. After the first row has been
                                // created, tempAmountDbl stays 0, so every later row in this loop
                                // sets the missing-count flag.
                                if (!anskaffFSGStartVarden)
                                {
                                    if (instance.AnyForm.GetField(i, form) != 0)
                                    {
                                        // Köpt/ökat
                                        tempAmountDbl = instance.AnyForm.GetField(antalDatum, form);
                                    }
                                }
                                // The count is passed as an int, so any fractional part of the
                                // field value is truncated.
                                if (CreateRowAnskaffningFAAB(iRowCount, sInkomstar.ToString(), instance.AnyForm.GetField(i, form), (int)tempAmountDbl))
                                {
                                    // Unlike the earlier loops, a row here sets
                                    // anskaffFSGUtanAntal only when no share count was passed with
                                    // it.
                                    if(tempAmountDbl == 0)
                                        anskaffFSGUtanAntal = true;

                                    iRowCount++;
                                    if (!anskaffFSGStartVarden)
                                    {
                                        //Startvärden
                                        SetStartValuesFAAB(sInkomstar.ToString(), instance.AnyForm.GetField(i, form), instance.AnyForm.GetField(antalDatum, form), instance.AnyForm.GetField(antalDatum + 1, form));
                                        // For the first created row, the start values also take
                                        // the count at antalDatum and the value at antalDatum + 1.
                                        anskaffFSGStartVarden = true;
                                    }
                                }
                                jj++;
                                antalDatum += 10;
                            }
                            #endregion 2006-2012


                        }
                        #endregion Anskaffningsår

                        #region Utdelning
                        // Becomes true when any dividend year that is included below has a
                        // non-zero amount. It later adds a message line to _checkFAAB.
                        bool utdBorttagning = false;
                        {
                            int fromDate = 0;
                            // fromDate is the first dividend year to import; 0 lets every year
                            // through. With a manual starting point it is the manual income year;
                            // otherwise it is the first four characters of KopDatumAktier.
                            if (instance.AnyForm.FormExist(779, form) && year.Length != 0)
                            {
                                fromDate = WinSkattMain.Instance.ActiveForetagFAAB.ManuellIngangInkomstAr != "" ? Int32.Parse(WinSkattMain.Instance.ActiveForetagFAAB.ManuellIngangInkomstAr) : 0;
                            }
                            else
                            {
                                // Int32.Parse throws if those four characters are not digits. A
                                // KopDatumAktier of "2005-03-01" gives 2005. A value of exactly
                                // four characters, such as "2005", fails the length test and gives
                                // 0, which imports every year.
                                fromDate = instance.ActiveForetagFAAB.KopDatumAktier.Length > 4 ? Int32.Parse(instance.ActiveForetagFAAB.KopDatumAktier.Substring(0, 4)) : 0;
                            }

                            // The dividend table is cleared and renumbered from 1 each time.
                            copyTable = WinSkattMain.Instance.ActiveForetagFAAB.TableModel.GetTable("FaabUttagenUtdelning");
                            copyTable.Rows.Clear();
                            iRowCount = 1;
                            jj = 0;
                            sInkomstar = 0;

                            //1991-2003
                            for (long i = 783035020; i <= 783035045; i += 5)
                            {
                                // Six iterations over fields 783035020 to 783035045 in steps of 5,
                                // which give the years 1991 to 1996.
                                sInkomstar = 1991 + jj;
                                // Years earlier than fromDate get no row. For example, with
                                // fromDate 2005, only 2005 to 2012 are imported, as 8 rows.
                                if (sInkomstar >= fromDate)
                                {
                                    if (!utdBorttagning)
                                    {
                                        if (instance.AnyForm.GetField(i, form) != 0)
                                            utdBorttagning = true;
                                    }
                                    // A row is created for every included year, even when its
                                    // amount is zero. This differs from the acquisition rows,
                                    // which depend on the create method's result.
                                    CreateRowUtdelningFAAB(iRowCount, sInkomstar.ToString(), instance.AnyForm.GetField(i, form));
                                    iRowCount++;
                                }
                                jj++;
                            }
                            //rad 2 
                            if (1997 >= fromDate)
                            {
                                // The years 1997 to 2003 each use their own field, so each one
                                // repeats the same include-and-flag logic by hand.
                                if (!utdBorttagning)
                                {
                                    if (instance.AnyForm.GetField(783040065, form) != 0)
                                        utdBorttagning = true;
                                }
                                CreateRowUtdelningFAAB(iRowCount, "1997", instance.AnyForm.GetField(783040065, form));
                                iRowCount++;
                            }
                            if (1998 >= fromDate)
                            {
                                if (!utdBorttagning)
                                {
                                    if (instance.AnyForm.GetField(783040078, form) != 0)
                                        utdBorttagning = true;
                                }
                                CreateRowUtdelningFAAB(iRowCount, "1998", instance.AnyForm.GetField(783040078, form));
                                iRowCount++;
                            }
                            if (1999 >= fromDate)
                            {
                                if (!utdBorttagning)
                                {
                                    if (instance.AnyForm.GetField(783040085, form) != 0)
                                        utdBorttagning = true;
                                }
                                CreateRowUtdelningFAAB(iRowCount, "1999", instance.AnyForm.GetField(783040085, form));
                                iRowCount++;
                            }
                            if (2000 >= fromDate)
                            {
                                if (!utdBorttagning)
                                {
                                    if (instance.AnyForm.GetField(783040120, form) != 0)
                                        utdBorttagning = true;
                                }
                                CreateRowUtdelningFAAB(iRowCount, "2000", instance.AnyForm.GetField(783040120, form));
                                iRowCount++;
                            }
                            if (2001 >= fromDate)
                            {
                                if (!utdBorttagning)
                                {
                                    if (instance.AnyForm.GetField(783040149, form) != 0)
                                        utdBorttagning = true;
                                }
                                CreateRowUtdelningFAAB(iRowCount, "2001", instance.AnyForm.GetField(783040149, form));
                                iRowCount++;
                            }
                            if (2002 >= fromDate)
                            {
                                if (!utdBorttagning)
                                {
                                    if (instance.AnyForm.GetField(783040159, form) != 0)
                                        utdBorttagning = true;
                                }
                                CreateRowUtdelningFAAB(iRowCount, "2002", instance.AnyForm.GetField(783040159, form));
                                iRowCount++;
                            }
                            if (2003 >= fromDate)
                            {
                                if (!utdBorttagning)
                                {
                                    if (instance.AnyForm.GetField(783040169, form) != 0)
                                        utdBorttagning = true;
                                }
                                CreateRowUtdelningFAAB(iRowCount, "2003", instance.AnyForm.GetField(783040169, form));
                                iRowCount++;
                            }

                            jj = 0;
                            //Ny - rad 50
                            for (long i = 783040250; i <= 783040258; i++)
                            {
                                // Nine iterations over fields 783040250 to 783040258, which give
                                // the years 2004 to 2012.
                                sInkomstar = 2004 + jj;
                                if (sInkomstar >= fromDate)
                                {
                                    if (!utdBorttagning)
                                    {
                                        if (instance.AnyForm.GetField(i, form) != 0)
                                            utdBorttagning = true;
                                    }
                                    CreateRowUtdelningFAAB(iRowCount, sInkomstar.ToString(), instance.AnyForm.GetField(i, form));
                                    iRowCount++;
                                }
                                jj++;
                            }
                        }
                        #endregion Utdelning

                        #region BeskEK
                        //BESK EK
                        copyTable = WinSkattMain.Instance.ActiveForetagFAAB.TableModel.GetTable("FaabBesk93");
                        // The taxed-equity table is always refilled with 17 rows, one for each
                        // year from 1993 to 2011, with no check on fromDate or on zero amounts.
                        copyTable.Rows.Clear();
                        iRowCount = 1;
                        jj = 0;
                        sInkomstar = 0;
                        // Each row takes its year's value and that value minus the next year's
                        // field. For example, 783010017 = 1000 and 783010026 = 800 give the 1993
                        // row 1000 and 200.
                        CreateRowBesk93(iRowCount, "1993", instance.AnyForm.GetField(783010017, form), instance.AnyForm.GetField(783010017, form) - instance.AnyForm.GetField(783010026, form));
                        iRowCount++;

                        // Four iterations over fields 783010026, 029, 032 and 035, which give the
                        // years 1994 to 1997. Each row subtracts the field three numbers higher,
                        // so 1997 subtracts 783010038, which is 1998's value.
                        for (long i = 783010026; i <= 783010035; i += 3)
                        {
                            sInkomstar = 1994 + jj;
                            CreateRowBesk93(iRowCount, sInkomstar.ToString(), instance.AnyForm.GetField(i, form), instance.AnyForm.GetField(i, form) - instance.AnyForm.GetField(i + 3, form));
                            iRowCount++;
                            jj++;
                        }

                        // The years 1998 and 1999 break the stride. 1998 subtracts 783010050, and
                        // 1999 subtracts 783010100, which is the 2000 value of the loop below.
                        CreateRowBesk93(iRowCount, "1998", instance.AnyForm.GetField(783010038, form), instance.AnyForm.GetField(783010038, form) - instance.AnyForm.GetField(783010050, form));
                        iRowCount++;
                        CreateRowBesk93(iRowCount, "1999", instance.AnyForm.GetField(783010050, form), instance.AnyForm.GetField(783010050, form) - instance.AnyForm.GetField(783010100, form));
                        iRowCount++;
                        jj = 0;
                        // Twelve iterations over fields 783010100 to 783010155 in steps of 5,
                        // which give the years 2000 to 2011. The last row subtracts 783010160.
                        for (long i = 783010100; i <= 783010155; i += 5)
                        {
                            sInkomstar = 2000 + jj;
                            CreateRowBesk93(iRowCount, sInkomstar.ToString(), instance.AnyForm.GetField(i, form), instance.AnyForm.GetField(i, form) - instance.AnyForm.GetField(i + 5, form));
                            iRowCount++;
                            jj++;
                        }

                        #endregion BeskEK

                        #region Correctfields

                        // These three properties are strings. A zero field becomes an empty string
                        // rather than "0"; otherwise the number is stored with the default
                        // double-to-string conversion.
                        WinSkattMain.Instance.ActiveForetagFAAB.KapUnderlagForeKorr = instance.AnyForm.GetField(783010017, form) != 0D ? instance.AnyForm.GetField(783010017, form).ToString() : "";
                        WinSkattMain.Instance.ActiveForetagFAAB.Substansunderlag = instance.AnyForm.GetField(783025024, form) != 0D ? instance.AnyForm.GetField(783025024, form).ToString() : "";
                        WinSkattMain.Instance.ActiveForetagFAAB.AlternativtFVarde = instance.AnyForm.GetField(783025035, form) != 0D ? instance.AnyForm.GetField(783025035, form).ToString() : "";

                        // A non-empty text in field 783035663 adds one row for income year 2012 to
                        // the dividend calculation.
                        if (instance.AnyForm.GetXField(783035663, form) != "")
                        {
                            CreateRowFaabUtdelningsBerakning("2012", "1");
                        }

                        //check things essential things to be fixed
                        _checkFAAB = new System.Collections.ArrayList();

                        // Each condition below adds its message as a pair of lines; the
                        // Löneunderlag one uses a single space as its second line. A positive
                        // taxed-equity amount for 1993 only adds a note that the total has been
                        // imported.
                        if (instance.AnyForm.GetField(783010017, form) > 0D) //BesEK
                        {
                            _checkFAAB.Add("Du har i WinFåab fyllt i värden för beräkning av Beskattat Eget Kapital 1993.");
                            _checkFAAB.Add("Du får i denna version in det totala underlaget. I senare version kan vi specificera det också.");
                        }
                        // Any non-zero value here, positive or negative, adds the bonus-issue
                        // note.
                        if (instance.AnyForm.GetField(783010020, form) != 0D) //BesEK Fondemision
                        {
                            _checkFAAB.Add("Vid beräkning av Beskattat Eget kapital tax 1993 har du i Winfåab angett att fondemission har skett.");
                            _checkFAAB.Add("Fåab i BL skatt har ännu inte stöd för fondemission. " +
                                "Kontrollera att ditt värde är korrekt");
                        }
                        if (instance.AnyForm.GetField(782090017, form) > 0D) //Löneunderlag
                        {
                            _checkFAAB.Add("Du har fyllt i löneunderlag för löner utbetalda 2011 i WinFåab, kontrollera att dessa stämmer då dialogen har ändrats.");
                            _checkFAAB.Add(" ");
                        }
                        if (utdBorttagning)
                        {
                            _checkFAAB.Add("Du har angett att utdelning har tagits i WinFåab.");
                            _checkFAAB.Add("Om köp eller försäljningar skett något av dessa år måste du komplettera med utdelningsdatum.");
                        }

                        // Checked only when the 1993 taxed-equity amount is positive. A negative
                        // difference in either pair of fields adds a note that the correction must
                        // be entered by hand.
                        if (instance.AnyForm.GetField(783010017, form) > 0D) //BesEK
                        {
                            if (instance.AnyForm.GetField(783005169, form) - instance.AnyForm.GetField(783005170, form) < 0 ||
                                instance.AnyForm.GetField(783005172, form) - instance.AnyForm.GetField(783005173, form) < 0)
                            {
                                _checkFAAB.Add("Du har i WinFåab korrigerat Beskattat Eget kapital inkomståren 2011 eller 2012 på grund av utdelning.");
                                _checkFAAB.Add("Om den korrigeringen ska påverka beräkningen för Inkomstår 2012 måste den läggas dit manuellt.");
                            }
                        }
                        // A non-zero value in any of these four fields adds one pair of lines.
                        if (instance.AnyForm.GetField(783035331, form) != 0D || //Kapitalvinst
                           instance.AnyForm.GetField(783035341, form) != 0D ||
                           instance.AnyForm.GetField(783035351, form) != 0D ||
                           instance.AnyForm.GetField(783035371, form) != 0D)
                        {

                            _checkFAAB.Add("Du har i Winfåab värden för utnyttjat gränsbelopp vid försäljning för något av åren 2009-2012.");
                            _checkFAAB.Add("Du måste kontrollera att att försäljningen har kommit med och att rätt värde har räknats bort.");
                        }

                        // Reflects the ref flag as it stands after the import. This includes a
                        // true value passed in by the caller, because the method never clears it.
                        if (anskaffFSGUtanAntal)
                        {
                            _checkFAAB.Add("Efter importen finns köp eller försäljningar som inte har något antal aktier angivet.");
                            _checkFAAB.Add("Komplettera med antal under menyn Utdelning och Anskaffning/förändring.");
                        }

                        // showCHKFAAB is only ever set to true here, never reset to false, so a
                        // value left from an earlier import stays set.
                        if (_checkFAAB.Count > 0)
                            showCHKFAAB = true;
                        #endregion correctfields
                    }
                }
                // Reached for any active company, whatever part was, and also after the full
                // import has run.
                return true;
            }
            else
                return false;
        }
        #endregion
    }
}

/*
 * Imports SIE bookkeeping files into the tax forms. Two entry points do the work: SIE_FileImport,
 * driven by a guide, and OnGuideSIEClick, driven by a dialog. Each picks a form number from the
 * declaration type and period, compiles the file with SieParser, switches the period when it
 * differs, and hands off to DoImport. ImportValues writes parsed control values into one worksheet
 * form. ImportKontoValue rebuilds the SruKontroll rows for the import's form and multiple and sets
 * the shared showCHKSRU flag, which both entry points test after import. CreateArray loads an SRU
 * mapping file, and GetKontoSru2 and GetAccountInList look up table rows.
 */
using System;
using System.IO;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Input;
using System.Windows.Annotations;
using System.Windows.Annotations.Storage;
using System.Windows.Resources;
using System.Windows.Automation;
using System.Windows.Media.TextFormatting;
using System.Runtime;
using CoreMain;
using CoreMainForm;
using CoreWarningManager;
using CoreImportExport.SIE;
using CoreSharedResources.Dialogs;
using CoreUtilities;
using WinSkatt.Guides.SIE;
using WinSkatt.Guides.Ny;
using WinSkattInfo;

namespace WinSkattMainClass
{
  public partial class WinSkattMain : MainCore
  {
    #region functions
    /// <summary>
    /// Sru kod som returneras(2) hämtas från SruIndelning(1)
    /// om kontot som är intresant(3) ingår i kontoserie som
    /// finns i fältet(4) (SruIndelning) kommatecken eller streck
    /// kan förekomma
    /// </summary>
    /// <param name="konto"></param>
    /// <returns></returns>
    public string GetKontoSru2(string konto, string tableName)
    {
      // Returns an empty string when konto is empty, when tableName is anything other than
      // SruIndelning, or when no row matches.
      string sru = "";
      if (konto == "")
        return sru;
      switch (tableName)
      {
        case "SruIndelning":
          {
            DataTable _tbl = this.TableModel.GetTable("SruIndelning");
            // Rows are scanned in order and the first match wins. Column 1 holds either a single
            // account or a dashed range, and column 3 holds the SRU code that is returned.
            for (int i = 0; i < _tbl.Rows.Count; i++)
            {
              DataRow _row = _tbl.Rows[i];
              string _kontot = _row[1].ToString();

              // does account number contain a dash? If so test the range...
              if (_kontot.Contains("-") == true)
              {
                string[] _range = _kontot.Split('-');

                // Both ends are parsed as integers where possible; text that does not parse
                // leaves zero and the range is still tested.
                int _min;
                int.TryParse(_range[0], out _min);
                int _max;
                int.TryParse(_range[1], out _max);

                // Membership is decided by AccountTester.IsAccountInAccounts using the raw
                // column-1 text. For example, konto "3050" is tested there against a row holding
                // "3000-3099".
                if (WinSkattMainClass.WinSkattMain.AccountTester.IsAccountInAccounts(konto, _row[1].ToString()) == true)
                {
                  // the account we're after is in the range of accounts
                  sru = _row[3].ToString();
                  break;
                }

              }
              else
              {
                // Rows without a dash need an exact string match, so "3000" does not match "03000"
                // or " 3000".
                if (_kontot == konto)
                {
                  sru = _row[3].ToString();
                  break;
                }
              }
            }
          } break;
      }

      return sru;
    }
    public DataRow GetAccountInList(string account, string list)
    {
      // SruKontroll keeps the account number in column 1, because ImportKontoValue puts a running
      // row number in column 0. Every other list is searched on column 0.
      int pickElement = 0;
      if (list == "SruKontroll") pickElement = 1;

      DataTable _tbl = this.TableModel.GetTable(list);
      int _n = _tbl.Rows.Count;
      for (int i = 0; i < _tbl.Rows.Count; i++)
      {
        DataRow _row = _tbl.Rows[i];
        // Returns the first row whose chosen column equals account exactly. Returns null when no
        // row matches or the table is empty.
        if (_row[pickElement] != null && _row[pickElement].ToString() == account)
        {
          return _row;
        }
      }
      return null;
    }
    public int ImportValues(SieImport sieImport, long FormNo, long MultNo)
    {
      // The active form is saved here and restored at the end. SetField and FarProcessControl act
      // on ActiveForm, so it is pointed at the worksheet only for the duration of the import.
      CommonWinSkattFunctions.WinSkattForm holdForm = ActiveForm;
      CommonWinSkattFunctions.WinSkattFormWorksheet holdWorkForm = null;
      for (int i = 0; i < sieImport.dataList.Count; i++)
      {
        CoreImportExport.SIE.Data _data = sieImport.dataList[i] as CoreImportExport.SIE.Data;
        // Entries with controlNo 0 have no target control and are skipped.
        if (_data.controlNo != 0)
        {
          if (holdWorkForm == null)
          {
            // The worksheet is created once, from the page of the first entry that has a control
            // number. Every later entry is written into that same form under MultNo; FormNo is not
            // used here.
            holdWorkForm = (CommonWinSkattFunctions.WinSkattFormWorksheet)Instance.CreateTemplateForm(CoreMainForm.MainForm.ControlNoToPageNo(_data.controlNo), MultNo);
            ActiveForm = holdWorkForm;
          }
          ActiveForm.SetField(_data.controlNo, _data.value, MultNo);
          // FarProcessControl runs after each SetField, so processing tied to that control sees
          // the new value.
          ActiveForm.FarProcessControl(_data.controlNo);
        }
      }
      if (holdWorkForm != null)
      {
        // Controls are refreshed once, after all values are set, rather than after each field.
        holdWorkForm.UpdateCtrls();
      }
      ActiveForm = holdForm;
      // Always returns 1.
      return 1;
    }

    public int ImportKontoValue(SieKontoImport sieKontoImport, SieImport sieImport)
    {
      // The check list and flag are reset on each call, so they reflect only the accounts of this
      // import.
      _checkSRU.Clear();
      showCHKSRU = false;
      string str = "";
      DataTable checkTable = TableModel.GetTable("SruKontroll");
      DataRow checkRow;
      // delete from checktable
      for (int k = 0; k < checkTable.Rows.Count; k++)
      {
        // Rows whose column 6 (form number) and column 7 (multiple) match this import are removed.
        // k is stepped back after RemoveAt because the following row shifts into index k.
        checkRow = checkTable.Rows[k];
        if (checkRow[6].ToString() == sieImport.formNo)
        {
          if (checkRow[7].ToString() == sieImport.multNo.ToString())
          {
            checkTable.Rows.RemoveAt(k);
            k--;
          }
        }
      }

      for (int j = 0; j < sieKontoImport.kontoList.Count; j++)
      {
        Konto _konto = sieKontoImport.kontoList[j] as Konto;
        // Only accounts with a nonzero closing balance UB are added to the check table.
        if (_konto.UB != 0.0)
        {
          checkRow = checkTable.NewRow();
          // The row number follows the current row count. For example, a table holding 4 rows
          // gives the new row the number 5.
          checkRow[0] = checkTable.Rows.Count + 1;
          checkRow[1] = _konto.kontoNo.ToString();
          checkRow[2] = _konto.kontoName;
          // The balance is written with at least one integer digit and two decimals, using the
          // current culture's separator. For example, 1234.5 becomes "1234.50" and 0.25 becomes
          // "0.25".
          checkRow[3] = String.Format("{0:##########0.00}", _konto.UB);
          checkRow[4] = _konto.sruNo1.ToString();
          checkRow[5] = _konto.sruNo2.ToString();
          // An SRU number of 0 is stored as empty text.
          if (checkRow[4].ToString() == "0")
            checkRow[4] = "";
          if (checkRow[5].ToString() == "0")
            checkRow[5] = "";
          checkRow[6] = sieImport.formNo;
          checkRow[7] = sieImport.multNo.ToString();
          checkTable.Rows.Add(checkRow);
          checkTable.AcceptChanges();
          // This branch handles an account whose first SRU number maps to no control. It sets
          // showCHKSRU and records the import name, account number, account name and balance,
          // joined by "¤", in _checkSRU.
          if (sieImport.SruNoToConrolNo(_konto.sruNo1) == 0)
          {
            showCHKSRU = true;
            str = ((SieImport)sieKontoImport).name + "¤" + _konto.kontoNo + "¤" + _konto.kontoName + "¤" + _konto.UB;
            _checkSRU.Add(str);
          }
        }
      }
      // Always returns 1.
      return 1;
    }
    public static bool CreateArray(SieImport sieImport, string name, string applicationPath, string extension)
    {
      string path;
      bool flag = false;

      // The mapping file is looked up as Resources\SRU\_<name><extension> under applicationPath.
      // If the file does not exist, sruArray is left untouched and false is returned.
      path = applicationPath + "\\Resources\\SRU\\_" + name + extension;
      if (File.Exists(path))
      {
        if (sieImport.sruArray != null)
        {
          sieImport.sruArray = null;
        }

        // Any previous array is replaced, so lines from an earlier load do not mix in.
        sieImport.sruArray = new ArrayList();
        if (sieImport.sruArray != null)
        {
          // Open the file to read from.
          using (StreamReader sr = new StreamReader(FileUtilities.DecryptFile(path)))
          {
            // The file is passed through FileUtilities.DecryptFile before it is read line by line.
            String line = sr.ReadLine(); ;

            String strTemp = line;
            long _controlNo = 0;
            String[] split = null;

            while (line != null)
            {
              // Empty lines are skipped. Lines without "=" are also dropped, so the array holds
              // only assignment lines.
              if (line.Length == 0)
              {
                line = sr.ReadLine();
                continue;
              }
              if (line.Contains("=") == true)
              {
                _controlNo = 0;
                // The SRU address is taken from the text after "=", with ";" removed, cut before
                // any ":", dashes removed and trimmed. Its "_" parts go to GetControlNo. For
                // example, "A=1234_5;" yields the parts "1234" and "5".
                strTemp = line.Replace(";", "");
                strTemp = strTemp.Substring(strTemp.IndexOf("=") + 1);
                if (strTemp.Contains(":"))
                {
                  strTemp = strTemp.Substring(0, strTemp.IndexOf(":"));
                }
                if (strTemp.Contains("-"))
                {
                  strTemp = strTemp.Replace("-", "");
                }
                strTemp = strTemp.Trim();
                split = strTemp.Split('_');
                if (split != null)
                {
                  // Get correct control number from form (its not enough to use the FormNo)
                  _controlNo = WinSkattMain.Instance.AnyForm.GetControlNo(split);
                }
                // replace SRU-address with control number
                line = line.Replace(strTemp, _controlNo.ToString());
                // The stored line is the original with the address text replaced by the control
                // number. For example, "A=1234_5;" becomes "A=" followed by the control number and
                // ";".
                sieImport.sruArray.Add(line);
              }
              line = sr.ReadLine();
            }
            sr.Close();
            // The flag is set to true only after the whole file has been read.
            flag = true;
          }
        }
      }
      return flag;
    }

    public bool CreateImportArray(SieImport sieImport, string name, string applicationPath)
    {
      // Import arrays use the ".pg1" extension.
      return CreateArray(sieImport, name, applicationPath, ".pg1");
    }

    public bool SIE_FileImport(GuideNy guide)
    {
      GuideSieImport _guideSieImportSelectedRow = guide.GuideSieImportSelectedRow;
      string _filePath = _guideSieImportSelectedRow.FilePath;
      SieImport _sieImport = new SieImport();
      SieParser _sieParser = new SieParser(_sieImport, _filePath, true);
      long _formNo = 0;
      // The period derived from the file's financial year and organisation number chooses between
      // two form numbers for each declaration type. _actPeriod keeps the current period so that a
      // failed import can switch back to it.
      string _sieFormPeriod = GetPeriod(_guideSieImportSelectedRow.Räkenår, _guideSieImportSelectedRow.Orgnr, true);
      string _actPeriod = WinSkattMain.Instance.Period;

      // These defaults are overridden when either the guide's text box or the selected row's
      // organisation number gives type P3 or P4; P3 is tested first, so it wins when both match.
      // For fysiker or type P1, the guide supplies the form number.
      if (_sieFormPeriod == "P4")
      { _formNo = 183; } else { _formNo = 136; }
      // set formNo to aktiebolag if the declaration is aktiebolag
      if ((GetTypeOfDeclaration(guide.tBoxOrgnr.Text) == DeclarationType.P3) ||
          (GetTypeOfDeclaration(_guideSieImportSelectedRow.Orgnr) == DeclarationType.P3))
      {
        if (_sieFormPeriod == "P4") { _formNo = 194; } else { _formNo = 191; }
      }
      // or handelsbolag (p4)
      else if ((GetTypeOfDeclaration(guide.tBoxOrgnr.Text) == DeclarationType.P4) ||
               (GetTypeOfDeclaration(_guideSieImportSelectedRow.Orgnr) == DeclarationType.P4))
      {
        if (_sieFormPeriod == "P4") { _formNo = 219; } else { _formNo = 141; };
      }
      else if (guide.isFysiker || GetTypeOfDeclaration(_guideSieImportSelectedRow.Orgnr) == DeclarationType.P1)
      {
        _formNo = (long)guide.GetFormNo;
      }

      bool _isYearEnding = guide.cB_Arsbokslut.IsChecked == true;

      bool _BN6 = guide.cB_BN6.IsChecked == true;
      // BF5 is fixed at false on this path, unlike the dialog path, which reads it from a
      // checkbox.
      bool BF5 = false;
      bool _imported = false;

      // Nothing is imported when compilation fails or the parser reports a cancel; the method then
      // returns false.
      if (_sieParser.Compile(false) == true && _sieParser.CancelImport == false)
      {
        if (_guideSieImportSelectedRow.KontoplanTyp == "BAS96")
        {
          QuickMessage.Show("Den fil du importerar verkar avse bas 96.\nDet kan också vara så att gamla konton som inte används längre ligger kvar i kontoplanen. Om så är fallet kan du bortse från denna varning.\nDe SRU-förslag som finns i SRU-kontrollen avser bas 2012", "FenraRex 2013.13.106", QuickMessage.Type.Information, QuickMessage.Image.Warning);
        }

        // The period is switched to the file's period before DoImport. It is switched back in the
        // else branch below if DoImport reports failure.
        if (WinSkattMain.Instance.Period != _sieFormPeriod)
        {
          HandleConversionBetweenPeriods(WinSkattMain.Instance.Period, _sieFormPeriod);
        }

        _imported = DoImport(_sieImport, _filePath, _formNo, _isYearEnding, _guideSieImportSelectedRow.KontoplanTyp == "BAS96", _BN6, BF5);

        if (_imported == true)
        {
          // handelsbolag
          if (_formNo == 141) { CreateForm(145, 1); base.CreateGUIForm(145, 0, 0, 1, -1); }
          // aktiebolag oB
          if (_formNo == 219) { CreateForm(221, 1); base.CreateGUIForm(221, 0, 0, 1, -1); }

          LoadSruIndelning("");
          // check if we have accounts that has not been propperly transfered
          if (showCHKSRU == true)
          {
            // When some account had no matching control, form 800 is created instead of showing
            // the target form. Its fields receive the chosen form number and the import's
            // multiple, the same pair that ImportKontoValue stores in SruKontroll columns 6 and 7.
            CreateForm(800, 1);
            WinSkattMain.Instance.AnyForm.SetField(800000004, _formNo, 1);
            WinSkattMain.Instance.AnyForm.SetField(800000005, _sieImport.multNo, 1);
          }
          else
          {
            // check if there is aneeds to change form
            if (_formNo != 0)
            {
              ShowForm(_formNo, _sieImport.multNo);
              UpdateGUI(_formNo, _sieImport.multNo);
              // Sums and the control refresh run only if the shown form actually became active.
              if (WinSkattMain.Instance.ActiveForm != null && WinSkattMain.Instance.ActiveForm.FormNo == _formNo)
              {
                ((FormControlEvent)WinSkattMain.Instance.ActiveForm).SumAll();
                ((CommonWinSkattFunctions.WinSkattFormWorksheet)WinSkattMain.Instance.ActiveForm).UpdateCtrls();
              }
            }
          }
        }
        else
        {
          HandleConversionBetweenPeriods(_sieFormPeriod, _actPeriod);
        }
      }
      return _imported;
    }

    public bool OnGuideSIEClick(object sender, RoutedEventArgs e)
    {
      // A new guide is built on each call, themed before initialisation, and shown modally.
      wgSIE = new GuideSIE(Instance.MainWindow);
      //theme
      Instance.ThemeManager.SetTheme(wgSIE);

      wgSIE.initGuide("ImportSIE");
      wgSIE.SieImportStandard(sender, e);

      wgSIE.ShowDialog();
      // Work proceeds only if the guide finished with a file name. Otherwise the event is marked
      // handled and false is returned.
      if (wgSIE.finished && wgSIE.filNamn.Length != 0)
      {
        Mouse.SetCursor(Cursors.Wait);
        string strFilePath = wgSIE.filNamn;

        long _formNo = wgSIE.GetFormNo;
        bool _isYearEnding = wgSIE.cB_Arsbokslut.IsChecked == true;
        bool _BAS96 = wgSIE.cB_Bas96.IsChecked == true;
        bool _BN6 = wgSIE.cB_BN6.IsChecked == true;
        bool _BF5 = wgSIE.cB_BNE.IsChecked == true;

        SieImport _sieImport = new SieImport();
        SieParser _sieParser = new SieParser(_sieImport, strFilePath, true);

        bool _imported = false;
        string _sieFormPeriod = GetPeriod(wgSIE.GuideSieImportSelectedRow.Räkenår, wgSIE.GuideSieImportSelectedRow.Orgnr, true);
        // Clone().ToString() keeps a separate copy of the current period for restoring after a
        // failed import.
        string _actPeriod = WinSkattMain.Instance.Period.Clone().ToString();

        // kan leta reda på form i guiden
        if (_sieFormPeriod == "P4" && _formNo == 136)
        { _formNo = 183; }
        // In the P4 period the guide's form numbers are replaced with the same counterparts
        // SIE_FileImport chooses: 136 becomes 183, 191 becomes 194, and 141 becomes 219.
        if (_sieFormPeriod == "P4" && _formNo == 191)
        { _formNo = 194; }
        if (_sieFormPeriod == "P4" && _formNo == 141)
        { _formNo = 219; }

        if (_sieParser.Compile(false) == true && _sieParser.CancelImport == false)
        {
          if (wgSIE.selectedFileIsBas96 == true)
          {
            QuickMessage.Show("Den fil du importerar verkar avse bas 96.\nDet kan också vara så att gamla konton som inte används längre ligger kvar i kontoplanen. Om så är fallet kan du bortse från denna varning.\nDe SRU-förslag som finns i SRU-kontrollen avser bas 2012", "FenraRex 2013.13.106", QuickMessage.Type.Information, QuickMessage.Image.Warning);
          }
          if (WinSkattMain.Instance.Period != _sieFormPeriod)
          {
            HandleConversionBetweenPeriods(WinSkattMain.Instance.Period, _sieFormPeriod);
          }
          _imported = DoImport(_sieImport, strFilePath, _formNo, _isYearEnding, _BAS96, _BN6, _BF5);
          if (_imported == true)
          {
            ((WinSkattAppData)AppData).IsForenklatArsbokslut = !_isYearEnding;

            LoadSruIndelning("");
            // check if we have accounts that has not been propperly transfered
            if (showCHKSRU == true)
            {
              // Here form 800 is opened with ShowForm, whereas SIE_FileImport creates it with
              // CreateForm.
              ShowForm(800, 1);
              WinSkattMain.Instance.AnyForm.SetField(800000004, _formNo, 1);
              WinSkattMain.Instance.AnyForm.SetField(800000005, _sieImport.multNo, 1);
            }
            else
            {
              // check if there is aneeds to change form
              if (_formNo != 0)
              {
                ShowForm(_formNo, _sieImport.multNo);
                UpdateGUI(_formNo, _sieImport.multNo);
                if (WinSkattMain.Instance.ActiveForm != null && WinSkattMain.Instance.ActiveForm.FormNo == _formNo)
                {
                  ((FormControlEvent)WinSkattMain.Instance.ActiveForm).SumAll();
                  ((CommonWinSkattFunctions.WinSkattFormWorksheet)WinSkattMain.Instance.ActiveForm).UpdateCtrls();
                }
              }
              else if (WinSkattMain.Instance.ActiveForm != null &&
                ((_BN6 == true && WinSkattMain.Instance.ActiveForm.FormNo == 585) ||
                  // done to update warning messages regarding numbers as text
                 (_BF5 == true && WinSkattMain.Instance.ActiveForm.FormNo == 647)))
              {
                ((FormControlEvent)WinSkattMain.Instance.ActiveForm).SumAll();
                ((CommonWinSkattFunctions.WinSkattFormWorksheet)WinSkattMain.Instance.ActiveForm).UpdateCtrls();
              }
            }
          }
          else
          {
            HandleConversionBetweenPeriods(_sieFormPeriod, _actPeriod);
          }
        }

        // Whenever the guide finished with a file, the timers are restarted, the document is
        // marked as open and modified, and true is returned. This happens even when parsing or the
        // import failed.
        NewInternTimer();
        NewExternTimer();
        IsInFile = true;
        IsDirty = true;
        Mouse.SetCursor(Cursors.Arrow);
        return true;
      }
      if (e != null)
        e.Handled = true;
      return false;
    }
    #endregion
  }
}

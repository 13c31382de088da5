/*
 * Loads the user's contact details, routine texts and a toolbar checkbox from the current user's
 * registry when the form opens, and writes each field back to the registry as soon as it is
 * edited. Contact fields are stored under the anvandarinfogenerell subkey, and the routine texts,
 * note and checkbox under anvandarinfo. ProcessControl writes through the registry accessor that
 * InitFromReg creates during PreProcessForm, so the form must be pre-processed before any control
 * is processed. Editing the postal code also fills in the city from a postal code file and formats
 * the code.
 */
using System;
using CommonWinSkattFunctions;
using CoreFormModel;
using CoreInfo;

namespace Forms {
  public class P_ANVANDARINFO_1: WinSkattFormWorksheet {
    /// <summary>
    /// One registry accessor serves both subkeys, so every helper sets SubKey itself before it
    /// reads or writes.
    /// </summary>
    private CoreUtilities.ModifyRegistry reg;

    public P_ANVANDARINFO_1(long pageNo, long multNo) :
      base(pageNo, multNo) {
    }

    /// <summary>
    /// The base pre-processing runs before the registry values are applied, so stored values are
    /// written over whatever the base left in the fields.
    /// </summary>
    public override int PreProcessForm() {
      base.PreProcessForm();
      InitFromReg();
      return 0;
    }

    /// <summary>
    /// Picks the general or the routine subkey from generell. A missing or empty registry value
    /// leaves the field as it is, so it never blanks a field.
    /// </summary>
    private void SetFromReg(long controlNo, string key, bool generell = false) {
      if(generell)
        reg.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell";
      else
        reg.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfo";
      string s = reg.Read(key);
      if(s != null && s.Length != 0) SetField(controlNo, s);
    }

    /// <summary>
    /// Always reads the routine subkey. A missing value leaves the checkbox untouched. Any stored
    /// text containing "X" checks it, and any other text, including an empty string, clears it.
    /// </summary>
    private void SetCheckBoxFromReg(long controlNo, string key) {
      reg.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfo";
      string s = reg.Read(key);
      if(s == null) return;
      if(s.Contains("X")) SetCheckBoxStatus(controlNo, true);
      else SetCheckBoxStatus(controlNo, false);
    }

    /// <summary>
    /// Stores the field's current text (GetXField), even when it is empty, so clearing a field also
    /// clears its stored value.
    /// </summary>
    private void WriteToReg(string key, long controlNo, bool generell = false) {
      if(generell)
        reg.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfogenerell";
      else
        reg.SubKey = @"Software\BL\BL Skatt\BL Skatt besk 2013\anvandarinfo";
      reg.Write(key, GetXField(controlNo));
    }

    /// <summary>
    /// A new accessor is created on every call and points at HKEY_CURRENT_USER, so the values are
    /// per Windows user.
    /// </summary>
    private void InitFromReg() {
      // Öppna registret och hämta de uppgifter vi disponerar över
      reg = new CoreUtilities.ModifyRegistry();
      reg.BaseRegistryKey = Microsoft.Win32.Registry.CurrentUser;

      SetFromReg(CtrlNo.P_ANVANDARINFO_1.KUNDNR,      "kundnummer",    true);
      SetFromReg(CtrlNo.P_ANVANDARINFO_1.FORETAG,     "foretagsnamn",  true);
      SetFromReg(CtrlNo.P_ANVANDARINFO_1.KONTAKTPERS, "namn",          true);
      SetFromReg(CtrlNo.P_ANVANDARINFO_1.ADRESS,      "adress",        true);
      SetFromReg(CtrlNo.P_ANVANDARINFO_1.POSTNR,      "postnr",        true);
      SetFromReg(CtrlNo.P_ANVANDARINFO_1.ORT,         "ort",           true);
      SetFromReg(CtrlNo.P_ANVANDARINFO_1.EMAIL,       "epost",         true);
      SetFromReg(CtrlNo.P_ANVANDARINFO_1.TELEFON,     "telefon",       true);
      SetFromReg(CtrlNo.P_ANVANDARINFO_1.MOBILTEL,    "mobil",         true);
      SetFromReg(CtrlNo.P_ANVANDARINFO_1.FAX,         "fax",           true);
      SetFromReg(CtrlNo.P_ANVANDARINFO_1.FOLJE1,      "folje1",        false);
      SetFromReg(CtrlNo.P_ANVANDARINFO_1.FOLJE2,      "folje2",        false);
      SetFromReg(CtrlNo.P_ANVANDARINFO_1.FOLJE3,      "folje3",        false);
      SetFromReg(CtrlNo.P_ANVANDARINFO_1.FOLJE4,      "folje4",        false);
      SetFromReg(CtrlNo.P_ANVANDARINFO_1.FOLJE5,      "folje5",        false);
      SetFromReg(CtrlNo.P_ANVANDARINFO_1.ANTECKNING,  "anteckning",    false);
      // Pairs with the auto_transfer write in ProcessControl, which stores the checkbox text that
      // this read tests for "X".
      SetCheckBoxFromReg(CtrlNo.P_ANVANDARINFO_1.TOOLBAR,  "auto_transfer");
    }

    public override int PostProcessForm() {
      base.PostProcessForm();
      return 0;
    }

    public override int ProcessControl(long controlNo) {
      // Base processing runs first. Then only the listed controls are saved, and every other
      // control number falls through the switch unchanged.
      base.ProcessControl(controlNo);
      // Spara nya eller ändrade värden i registret
      switch(controlNo) {
        // Användarinfo
        case CtrlNo.P_ANVANDARINFO_1.KUNDNR:
          WriteToReg("kundnummer", controlNo, true);
          break;
        case CtrlNo.P_ANVANDARINFO_1.FORETAG:
          WriteToReg("foretagsnamn", controlNo, true);
          break;
        case CtrlNo.P_ANVANDARINFO_1.KONTAKTPERS:
          WriteToReg("namn", controlNo, true);
          break;
        case CtrlNo.P_ANVANDARINFO_1.ADRESS:
          WriteToReg("adress", controlNo, true);
          break;
        // The city lookup gets the code with its spaces removed, so both "12345" and "123 45" look
        // up the same city. The postal code file path is built from the application directory.
        case CtrlNo.P_ANVANDARINFO_1.POSTNR: {
          // Om postnummer ändras, ändra postort automatiskt
          string p = WinSkattMainClass.WinSkattMain.Instance.ApplicationPath;
          // Postnummerkatalogen ska ligga i \Resources\Other i programkatalogen
          p += @"\Resources\Other\postnr.xls";
          if(GetXField(controlNo) != "")
            SetField(CtrlNo.P_ANVANDARINFO_1.ORT,
              CoreCommonTypes.Date.GetPostAdress(GetXField(controlNo).Replace(" ", ""), p));
          // Only an unformatted 5-character code gets a space after the third digit, for example
          // "12345" becomes "123 45". A code that is already "123 45" has 6 characters and is left
          // alone. The write comes after formatting, so the registry holds the formatted code.
          if(GetXField(controlNo).Length == 5)
            SetField(controlNo, GetXField(controlNo).Insert(3, " "));
          WriteToReg("postnr", controlNo, true);
          break;
        }
        case CtrlNo.P_ANVANDARINFO_1.ORT:
          WriteToReg("ort", controlNo, true);
          break;
        case CtrlNo.P_ANVANDARINFO_1.EMAIL:
          WriteToReg("epost", controlNo, true);
          break;
        case CtrlNo.P_ANVANDARINFO_1.TELEFON:
          WriteToReg("telefon", controlNo, true);
          break;
        case CtrlNo.P_ANVANDARINFO_1.MOBILTEL:
          WriteToReg("mobil", controlNo, true);
          break;
        case CtrlNo.P_ANVANDARINFO_1.FAX:
          WriteToReg("fax", controlNo, true);
          break;

        // Rutiner
        case CtrlNo.P_ANVANDARINFO_1.FOLJE1:
          WriteToReg("folje1", controlNo);
          break;
        case CtrlNo.P_ANVANDARINFO_1.FOLJE2:
          WriteToReg("folje2", controlNo);
          break;
        case CtrlNo.P_ANVANDARINFO_1.FOLJE3:
          WriteToReg("folje3", controlNo);
          break;
        case CtrlNo.P_ANVANDARINFO_1.FOLJE4:
          WriteToReg("folje4", controlNo);
          break;
        case CtrlNo.P_ANVANDARINFO_1.FOLJE5:
          WriteToReg("folje5", controlNo);
          break;
        case CtrlNo.P_ANVANDARINFO_1.ANTECKNING:
          WriteToReg("anteckning", controlNo);
          break;
        case CtrlNo.P_ANVANDARINFO_1.TOOLBAR:
          // Writes the checkbox's text, which SetCheckBoxFromReg later tests for "X" when the form
          // reopens.
          WriteToReg("auto_transfer", controlNo);
          break;
      }
      return 0;
    }

    /// <summary>
    /// A right click is handled the same way as a button click.
    /// </summary>
    public override int ProcessRightMouseButtonDown(long controlNo, long choice) {
      ProcessButtonClicked(controlNo);
      return 0;
    }

  }
}

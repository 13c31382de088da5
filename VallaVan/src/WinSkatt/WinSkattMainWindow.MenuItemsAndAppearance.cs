/*
 * Keeps keyboard focus, ribbon menu buttons and the worksheet layout setting in step with the
 * active form. The two focus helpers scan the active form's CtrlList, resolve each entry to a
 * control on its Canvas by name, and focus the editable text field with the highest or lowest
 * TabIndex, falling back to a given element. TempMenuItemList decides from the loaded forms
 * whether a tagged ribbon button is disabled, and Button_Loaded applies that answer. The layout
 * handlers keep four radio buttons, a registry value and WinSkattMain.Instance.WorksheetAppearance
 * consistent, using the shared WorksheetAppearanceInitializing flag to stop the change handler
 * from running during programmatic updates.
 */
namespace WinSkatt
{
  using System;
  using System.Diagnostics;
  using System.Windows;
  using System.Windows.Automation.Peers;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Ink;
  using System.Windows.Media.Animation;
  using System.CodeDom.Compiler;
  using System.Windows.Markup;
  using ActiproSoftware.Windows.Controls;
  using ActiproSoftware.Windows.Controls.Ribbon;

  using WinSkattMainClass;
  using System.Globalization;
  using CoreMain;
  using CoreUtilities;
  using CoreFormMode;

  /// <summary>
  /// MainWindow characteristics.
  /// </summary>
  public partial class WinSkattMainWindow : RibbonWindow
  {
    /// <summary>
    ///Sätt fokus i sista textfält som har öppnats
    /// </summary>
    ///      
    public static void SetFocusOnLastOpenField (UIElement lastFocusedControl)
    {
      TextBox textBox = null;
      RichTextBox richTextBox = null;
      // Starts at Int32.MinValue so any real TabIndex wins the first comparison; the scan keeps
      // the highest TabIndex, so this picks the last field in tab order.
      int highestTabIndex = Int32.MinValue;
      // Index into CtrlList of the best candidate so far; it is only used when isTextBox or
      // isRichTextBox has been set.
      int chosenCtrlIndex = 0;
      // At most one of the two flags is true at a time, because each new winner sets its own flag
      // and clears the other.
      bool isTextBox = false;
      bool isRichTextBox = false;
      string name = "";

      Object obj = null;
      int arrayIndex = 0;
      int arraySize = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.CtrlList.Count;
      for (arrayIndex = 0; arrayIndex < arraySize; arrayIndex++)
      {
        // Control names are built as canvas name, underscore, list entry name; for canvas "C" and
        // entry "F1" this gives "C_F1".
        name = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.Name + "_" + WinSkattMainClass.WinSkattMain.Instance.ActiveForm.CtrlList[arrayIndex].name.ToString();
        // With a non-empty form mode such as "P4" the name first tried becomes "C_F1_P4", so a
        // mode-specific copy of a field is preferred.
        if (FormMode.StaticInstance.CurrentFormMode.Length > 0)
        {
          name = name + "_" + FormMode.StaticInstance.CurrentFormMode;
        }
        obj = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.FindName(name);
        // When no mode-specific control exists, the plain name "C_F1" is tried instead; obj stays
        // null if neither is found.
        if (obj == null)
        {
          name = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.Name + "_" + WinSkattMainClass.WinSkattMain.Instance.ActiveForm.CtrlList[arrayIndex].name.ToString();
          obj = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.FindName(name);
        }
        // The as-casts give null for any other type or a null obj, so each entry is tested as a
        // TextBox and as a RichTextBox and can match at most one.
        textBox = obj as TextBox;
        if (textBox != null)
        {
          // Only fields the user can actually type into count: visible, writable, focusable and
          // enabled.
          if (textBox.IsVisible && !textBox.IsReadOnly && textBox.Focusable && textBox.IsEnabled)
          {
            int currentTabIndex = textBox.TabIndex;
            // The strict comparison keeps the earliest list entry on ties; TabIndex values 3, 7, 7
            // choose the entry at list position 1.
            if (currentTabIndex > highestTabIndex)
            {
              highestTabIndex = currentTabIndex;
              chosenCtrlIndex = arrayIndex;
              isTextBox = true;
              isRichTextBox = false;
            }
          }
        }
        // RichTextBox candidates use the same eligibility rules and compete for the same highest
        // TabIndex as TextBox candidates.
        richTextBox = obj as RichTextBox;
        if (richTextBox != null)
        {
          if (richTextBox.IsVisible && !richTextBox.IsReadOnly && richTextBox.Focusable && richTextBox.IsEnabled)
          {
            int currentTabIndex = richTextBox.TabIndex;
            if (currentTabIndex > highestTabIndex)
            {
              highestTabIndex = currentTabIndex;
              chosenCtrlIndex = arrayIndex;
              isRichTextBox = true;
              isTextBox = false;
            }
          }
        }
      }
      // Only the list index was kept, so the winning control is looked up again with the same
      // mode-suffixed-then-plain name rule.
      if (isTextBox || isRichTextBox)
      {
        name = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.Name + "_" + WinSkattMainClass.WinSkattMain.Instance.ActiveForm.CtrlList[chosenCtrlIndex].name.ToString();
        if (FormMode.StaticInstance.CurrentFormMode.Length > 0)
        {
          name = name + "_" + FormMode.StaticInstance.CurrentFormMode;
        }
        obj = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.FindName(name);
        if (obj == null)
        {
          name = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.Name + "_" + WinSkattMainClass.WinSkattMain.Instance.ActiveForm.CtrlList[chosenCtrlIndex].name.ToString();
          obj = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.FindName(name);
        }
      }
      if (isTextBox)
      {
        textBox = obj as TextBox;
        // Focus is only requested when the box is not already focused; the text is selected in
        // either case so typing replaces it.
        if (!textBox.IsFocused)
        {
          textBox.Focus();
        }
        textBox.SelectAll();
        return;
      }
      // A RichTextBox is focused without selecting its content; when no field qualified, focus
      // goes back to lastFocusedControl.
      if (isRichTextBox)
      {
        richTextBox = obj as RichTextBox;
        richTextBox.Focus();
        return;
      }
      else
        lastFocusedControl.Focus();
    }

    /// <summary>
    /// Sätt fokus i första textfält som har öppnats
    /// </summary>
    ///      
    public static void SetFocusOnFirstOpenField (UIElement lastFocusedControl)
    {
      TextBox textBox = null;
      RichTextBox richTextBox = null;
      // Starts at Int32.MaxValue so the first eligible field always becomes the initial lowest
      // TabIndex.
      int lowestTabIndex = Int32.MaxValue;
      int chosenCtrlIndex = 0;
      bool isTextBox = false;
      bool isRichTextBox = false;
      string name = "";


      Object obj = null;
      int arrayIndex = 0;
      int arraySize = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.CtrlList.Count;
      for (arrayIndex = 0; arrayIndex < arraySize; arrayIndex++)
      {
        // Same name resolution as in SetFocusOnLastOpenField: the mode-suffixed name is tried
        // first, then the plain canvas-and-entry name.
        name = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.Name + "_" + WinSkattMainClass.WinSkattMain.Instance.ActiveForm.CtrlList[arrayIndex].name.ToString(CultureInfo.InvariantCulture);
        if (FormMode.StaticInstance.CurrentFormMode.Length > 0)
        {
          name = name + "_" + FormMode.StaticInstance.CurrentFormMode;
        }
        obj = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.FindName(name);
        if (obj == null)
        {
          name = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.Name + "_" + WinSkattMainClass.WinSkattMain.Instance.ActiveForm.CtrlList[arrayIndex].name.ToString(CultureInfo.InvariantCulture);
          obj = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.FindName(name);
        }
        textBox = obj as TextBox;
        if (textBox != null)
        {
          // Unlike the last-field search, a TextBox here must also have a non-null Background to
          // be a candidate.
          if (textBox.IsVisible && !textBox.IsReadOnly && textBox.Focusable && textBox.IsEnabled && textBox.Background != null)
          {
            int currentTabIndex = textBox.TabIndex;
            // The strict comparison keeps the earliest entry among equal TabIndex values.
            if (currentTabIndex < lowestTabIndex)
            {
              lowestTabIndex = currentTabIndex;
              chosenCtrlIndex = arrayIndex;
              isTextBox = true;
              isRichTextBox = false;
              //Eftersom det är fältet som HOME syftar på
              if (currentTabIndex == 1)
              {
                // The scan stops as soon as a new minimum of exactly 1 is found, so entries later
                // in the list are never examined, even one with TabIndex 0.
                break;
              }
            }
          }
        }
        // RichTextBox candidates have no Background requirement and stop the scan on TabIndex 1
        // the same way.
        richTextBox = obj as RichTextBox;
        if (richTextBox != null)
        {
          if (richTextBox.IsVisible && !richTextBox.IsReadOnly && richTextBox.Focusable && richTextBox.IsEnabled)
          {
            int currentTabIndex = richTextBox.TabIndex;
            if (currentTabIndex < lowestTabIndex)
            {
              lowestTabIndex = currentTabIndex;
              chosenCtrlIndex = arrayIndex;
              isRichTextBox = true;
              isTextBox = false;
              //Eftersom det är fältet som HOME syftar på
              if (currentTabIndex == 1)
              {
                break;
              }
            }
          }
        }
      }
      // The chosen entry is resolved to its control again, mode-suffixed name first, then the
      // plain name.
      if (isTextBox || isRichTextBox)
      {
        name = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.Name + "_" + WinSkattMainClass.WinSkattMain.Instance.ActiveForm.CtrlList[chosenCtrlIndex].name.ToString(CultureInfo.InvariantCulture);
        if (FormMode.StaticInstance.CurrentFormMode.Length > 0)
        {
          name = name + "_" + FormMode.StaticInstance.CurrentFormMode;
        }
        obj = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.FindName(name);
        if (obj == null)
        {
          name = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.Name + "_" + WinSkattMainClass.WinSkattMain.Instance.ActiveForm.CtrlList[chosenCtrlIndex].name.ToString(CultureInfo.InvariantCulture);
          obj = WinSkattMainClass.WinSkattMain.Instance.ActiveForm.Canvas.FindName(name);
        }
      }
      // A TextBox gets focus if needed and all its text selected; a RichTextBox only gets focus;
      // with no candidate, lastFocusedControl is focused.
      if (isTextBox)
      {
        textBox = obj as TextBox;
        if (!textBox.IsFocused)
        {
          textBox.Focus();
        }
        textBox.SelectAll();
        return;
      }
      if (isRichTextBox)
      {
        richTextBox = obj as RichTextBox;
        richTextBox.Focus();
        return;
      }
      else
        lastFocusedControl.Focus();
    }

    #region WorksheetAppearance 

    /// <summary>
    /// Show pdf-book
    /// </summary>
    /// <param name="sender">description</param>
    /// <param name="e">description</param>
    private void ShowBook(object sender, RoutedEventArgs e)
    {
      // Any exception, including a sender that is not an Image or a missing Tag, is caught and
      // ignored, so a failed open leaves the UI unchanged.
      try
      {
        // The folder is relative to the application path; the file name comes from the clicked
        // Image's Tag.
        String pdfFileUrl = WinSkattMain.Instance.ApplicationPath + "\\Resources\\PDF\\";

        // A Tag of "X" opens Resources\PDF\X.pdf below the application path; UseShellExecute hands
        // the file to the shell, which opens it with the default handler for .pdf.
        Process.Start(new ProcessStartInfo(pdfFileUrl + (sender as Image).Tag.ToString() + ".pdf") { UseShellExecute = true });
      }
      catch (Exception exc)
      {
      }
    }

    /// <summary>
    /// Skapar en lista med formulärnamn för menyn
    /// </summary>
    /// <param name="formName">menyelementets namn</param>
    private bool TempMenuItemList(String formName, bool skip = false)
    {
      // Evaluated once per call, before the switch, for the groups below that treat an existing
      // form 198 like a non-zero model number.
      bool KFInvDKFormExist = WinSkattMain.Instance.AnyForm.FormExist(198, WinSkattMain.Instance.AnyForm.GetFirstMultNoInForm(198));
      // A true result means the menu item is disabled (see Button_Loaded); false means it stays
      // enabled.
      switch (formName)
      {
        // Both this group and the next always return false, so these items are always enabled.
        case "P_SBCU":
        case "P_SBNE":
        case "P_BRFAVG":
        case "P_SLUTLIGSKATT":
        case "P_K10M":
        case "P_BSCU":
        case "P_BSNE":
        case "P_SHCU":
        case "P_SHNE":
        case "P_SSCU":
        case "P_SSNE":
          return false;
        case "P_EGEN": //fält 670, 673 och 674.
        case "P_ARSMOMS": //fält 669.
        case "P_MOMSD": //fält 3801
        case "P_N8":
        case "P_N7": //Bas_NE
        case "P_N4":
        case "P_N3B":
        case "P_K8":
        case "P_K7":
        case "P_BUFS":
        case "P_BUFL":
        case "P_BUFI":
        case "P_BUFH": //Bas_AB 3r övrigt stamfält 
          return false;
        // Disabled when any of the model numbers 604, 410, 411 or 415 is non-zero, or form 198
        // exists.
        case "P_2S":
        case "P_2SP4":
        case "P_R2":
        case "P_R2P4":
          if (WinSkattMain.Instance.FormModel.GetFirstMultNo(604) != 0 || WinSkattMain.Instance.FormModel.GetFirstMultNo(410) != 0 || WinSkattMain.Instance.FormModel.GetFirstMultNo(411) != 0 || WinSkattMain.Instance.FormModel.GetFirstMultNo(415) != 0 || KFInvDKFormExist)
          {
            return true;
          }
          return false;
        // Same as the group above but without the 604 check; for example GetFirstMultNo(410)
        // returning 2 disables these items.
        case "P_2":
        case "P_2P4":
        case "P_4":
        case "P_4P4":
        case "P_4S":
        case "P_4SP4":
        case "P_4DU":
        case "P_4DUP4":
        case "P_R4":
        case "P_R4P4":
        case "P_2005":
          if (WinSkattMain.Instance.FormModel.GetFirstMultNo(410) != 0 || WinSkattMain.Instance.FormModel.GetFirstMultNo(411) != 0 || WinSkattMain.Instance.FormModel.GetFirstMultNo(415) != 0 || KFInvDKFormExist)
          {
            return true;
          }
          return false;
        // Only the 410, 411 and 415 checks apply here; whether form 198 exists does not affect
        // these items.
        case "P_3":
        case "P_3SU":
        case "P_3P4":
        case "P_3SUP4":
        case "P_4313":
          if (WinSkattMain.Instance.FormModel.GetFirstMultNo(410) != 0 || WinSkattMain.Instance.FormModel.GetFirstMultNo(411) != 0 || WinSkattMain.Instance.FormModel.GetFirstMultNo(415) != 0)
          {
            return true;
          }
          return false;
        // Forms 203 or 213 disable these items only when skip is false; the 410, 411, 415 and form
        // 198 checks apply regardless of skip.
        case "P_R3":
        case "P_3S":
        case "P_R3P4":
        case "P_3SP4":
          if (((WinSkattMain.Instance.AnyForm.FormExist(203, 1) || WinSkattMain.Instance.AnyForm.FormExist(213, 1)) && !skip) || WinSkattMain.Instance.FormModel.GetFirstMultNo(410) != 0 || WinSkattMain.Instance.FormModel.GetFirstMultNo(411) != 0 || WinSkattMain.Instance.FormModel.GetFirstMultNo(415) != 0 || KFInvDKFormExist)
          {
            return true;
          }
          return false;
        // Forms 202, 191, 212 or 194 disable these only when skip is false; form 198 is not
        // checked for this group.
        case "P_3K":
        case "P_3KP4":
          if (((WinSkattMain.Instance.AnyForm.FormExist(202, 1) || WinSkattMain.Instance.AnyForm.FormExist(191, 1) || WinSkattMain.Instance.AnyForm.FormExist(212, 1) || WinSkattMain.Instance.AnyForm.FormExist(194, 1)) && !skip) || WinSkattMain.Instance.FormModel.GetFirstMultNo(410) != 0 || WinSkattMain.Instance.FormModel.GetFirstMultNo(411) != 0 || WinSkattMain.Instance.FormModel.GetFirstMultNo(415) != 0)
          {
            return true;
          }
          return false;
        // These items are enabled while GetFirstMultNo(409) is 0 and disabled once it is non-zero.
        case "P_1M":
        case "P_1":
        case "P_4314":
        case "P_4301":
        case "P_4302":
        case "P_4315":
          //Se till att INK1 blivit aktiv, skriv därför inte ut något
          if (WinSkattMain.Instance.FormModel.GetFirstMultNo(409) == 0)
          {
            return false;
          }

          return true;
        //Inkomstförsäkringar
        case "P_BLS":
        // From here to the return false below, every listed tag is always enabled.
        case "P_BPBF":
        case "P_BPFAB":

        //Andra avdrag för arbetsresor
        case "P_BAR":
        //Avdrag för privat bostad belägen utanför EES-området
        case "P_BAAHB":
        case "P_BAAB":
        //Resor mellan hemmet och arbetsplatsen
        case "P_1150":
        //Privat bruk av bil
        case "P_1233":
        //Begränsade sjömanskostnader
        case "P_1110R":
        case "P_1110J":
        //Försäljning av privatbostad, privatbostadsrätt m.m.
        case "P_1212":
        //Värde av begränsad uttagsrätt
        case "P_1200":
        //Avdrag för skattefri real ränta
        case "P_BAA":
        //Individuellt anställningssparkonto (IASK)
        case "P_KU10":
        case "P_KUSAM":
        //Köpt uthyrningstjänst
        case "P_KU31":
        //Överskott av utbyrning för ideell förening
        case "P_KU20":
        //Överskott av uthyrning av permanentbostad nr 2
        case "P_KU25":
        case "P_UTDELUTRYMME":
        case "P_UTDELUTRYMME2":
        case "P_LONEKRAV":
        // Underskott av uthyrning av privatbostad som inte används stadigvarande
        // Tillfällig uthyrning i ett- eller tvåbostadshus, annan privatbostad och enskilda rum
        case "P_KL":
        case "P_FR":
        case "P_RU":
        case "P_K2":
        case "P_K4":
        case "P_K5":
        case "P_K6":
        case "P_K10":
        case "P_K10A":
        case "P_K12":
        case "P_K13":
        case "P_K15A":
        case "P_K15B":
        case "P_2197":
        case "P_2198":
        case "P_2199":
        case "P_2110B":
        case "P_NE":
        case "P_NEA":
        case "P_2150":
        case "P_N3A":
        case "P_2196":
        case "P_T1":
        case "P_T2":
        case "P_BAT":
        case "P_BSA":
        case "P_BSU":
        case "P_BK10":
        case "P_BFU":
        case "P_BNE":
        case "P_BRE":
        case "P_FN6":
        case "P_BJB":
        case "P_SB2":
        case "P_SB1":
        case "P_1200F":
        case "P_1200IF":
        case "P_BAAH":
        case "P_BPN":
        case "P_BBLS":
        case "P_BN6":
        case "P_BRN":
        case "P_BPF":
        case "P_4805":
        case "P_BBF":
        case "P_BPR":
        case "P_BPJ":
        case "P_4805NY":
        case "P_LON":
        case "P_BSKA":
        case "P_BSK":
        case "P_BDF":
        case "P_BR":
        case "P_4893":

        //Täkt i skogsbruk m.m.
        case "P_4620":
        //Rapport om uppskov med värdeförändring vid generationsskifte av jordbruksfastighet.
        case "P_4813":
        //Fastighetsuppgifter
        case "P_2191":
        case "P_2192":
        case "P_FOLJEBREVREKO":
        case "P_ANVANDARINFO":
        //Avyttring andel i investeringssparfond och/eller utbetalning från investeringssparkonto
        case "P_R22":
        case "P_BJA":
        case "P_DEBABHB":
        case "P_DEBFYS":
        //Rapport om uppskov vid generationsskifte av annan fastighet än jordbruks- och skogsbruksfastighet
        case "P_4305":
        // Uppgift om uppskov med reavinst från bytomterer och byggnader
        case "P_4318":
        //Uppgift om uppskov med reavinst vid gemensamt ifrivare
        case "P_4350":
        // Uppgift om uppskov med reavinst av bomässiga skäl
        case "P_4303":
        //Uppgift om uppskov med reavinst från annan egendom
        case "P_2320":
        //Uppgifter om kommunikationskostnader för bostad
        case "P_KOMP":
        //Nomineeinregistrerade värdepapper
        case "P_BN":
        case "P_BERAKNINGSHJALP":
        //Periodiseringsfonder
        case "P_4311":
        //Underlag för beslut om slutlig skatt(Rekvisition_av_revisor)
        case "P_6891":
        case "P_N4P4":
        case "P_N3BP4":
          // Any tag not named in one of the cases falls through to default and is disabled.
          return false;
        default:
          //Värden utan funktion i menyn:
          return true;
      }
    }
    //Sätt eller ta bort visuellt disable genom att sätta IsEnabled. Lite onödigt......
    private void Button_Loaded(object sender, RoutedEventArgs e)
    {
      // The button's Tag is passed to TempMenuItemList, so every button wired to this handler
      // needs a non-null Tag.
      ActiproSoftware.Windows.Controls.Ribbon.Controls.Button btn = sender as ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;

      // skip is false, so the form-existence checks in the P_R3 and P_3K groups take part in the
      // decision.
      if (TempMenuItemList(btn.Tag.ToString(), false))
      {
        btn.IsEnabled = false;
      }
      else
      {
        btn.IsEnabled = true;
      }
    }

    /// <summary>
    /// When WorksheetAppearance radiobuttons are loaded set the current background setting.
    /// </summary>
    private void WorksheetAppearanceInitialized(object sender, EventArgs e)
    {
      // Set before the radio buttons are checked from code so that WorksheetAppearance_Changed
      // returns at once and does not write the registry while the saved value is being shown.
      WorksheetAppearanceInitializing = true;

      // Set correct worksheet appearance value.
      RadioButton ctr_rpbWorksheetAppearanceRadioButton_Bredd = FindName("rpbWorksheetAppearanceRadioButton_Bredd") as RadioButton;
      // The four buttons are looked up by name in this window; the code expects all of them to
      // exist.
      RadioButton ctr_rpbWorksheetAppearanceRadioButton_Center = FindName("rpbWorksheetAppearanceRadioButton_Center") as RadioButton;
      RadioButton ctr_rpbWorksheetAppearanceRadioButton_Vänster = FindName("rpbWorksheetAppearanceRadioButton_Vänster") as RadioButton;
      RadioButton ctr_rpbWorksheetAppearanceRadioButton_Höger = FindName("rpbWorksheetAppearanceRadioButton_Höger") as RadioButton;

      // Hämta senaste vy
      ModifyRegistry myRegKey = WinSkattMain.Instance.GetRegistry(@"Software\Norvik\Norvik Skatt\Norvik Skatt besk 2013\installningar");

      // The last chosen layout is stored as a digit string in the settings key.
      string sWorksheetAppearance = myRegKey.Read("WorksheetAppearance");
      // A missing or empty value is first stored as "1", the digit WorksheetAppearance_Changed
      // writes for the Center button.
      if (sWorksheetAppearance == null || sWorksheetAppearance == "")
        myRegKey.Write("WorksheetAppearance", "1");

      // Read again so the parse below always uses what is actually stored.
      sWorksheetAppearance = myRegKey.Read("WorksheetAppearance");

      // The digit is parsed and cast straight to the enum, so the stored number and the enum's
      // numeric value must agree.
      WinSkattMain.Instance.WorksheetAppearance = (MainCore.WorksheetAppearanceEnum)int.Parse(sWorksheetAppearance);

      // Exactly one button is checked for the four known values; any other value leaves all four
      // as they were.
      if (WinSkattMain.Instance.WorksheetAppearance == MainCore.WorksheetAppearanceEnum.Width)
      {
        ctr_rpbWorksheetAppearanceRadioButton_Bredd.IsChecked = true;
      }
      else if (WinSkattMain.Instance.WorksheetAppearance == MainCore.WorksheetAppearanceEnum.Default)
      {
        ctr_rpbWorksheetAppearanceRadioButton_Center.IsChecked = true;
      }
      else if (WinSkattMain.Instance.WorksheetAppearance == MainCore.WorksheetAppearanceEnum.Left)
      {
        ctr_rpbWorksheetAppearanceRadioButton_Vänster.IsChecked = true;
      }
      else if (WinSkattMain.Instance.WorksheetAppearance == MainCore.WorksheetAppearanceEnum.Right)
      {
        ctr_rpbWorksheetAppearanceRadioButton_Höger.IsChecked = true;
      }

      // Cleared only after all checks are set, so later user clicks are handled normally.
      WorksheetAppearanceInitializing = false;
    }

    /// <summary>
    /// Forwards the status control's initialization to the shared WinSkattMain instance.
    /// </summary>
    private void SatusInitialized(Object sender, EventArgs e)
    {
      WinSkattMainClass.WinSkattMain.Instance.StatusInitialized(sender, e);
    }

    /// <summary>
    /// The user has clicked on one of the WorksheetAppearance radiobuttons so we apply worksheet appearance to the editor.
    /// </summary>
    private void WorksheetAppearance_Changed(object sender, RoutedEventArgs e)
    {
      // Ta INTE bort denna rad. Den ska finnas kvar för att initieringen av dessa WorksheetAppearance buttons
      // ska funka korrekt.
      if (WorksheetAppearanceInitializing) return;

      // The sender is the button the user just checked.
      RadioButton thisCheckedElement = sender as RadioButton;

      // The same four buttons are found by name to compare against the sender.
      RadioButton ctr_rpbWorksheetAppearanceRadioButton_Bredd = FindName("rpbWorksheetAppearanceRadioButton_Bredd") as RadioButton;
      RadioButton ctr_rpbWorksheetAppearanceRadioButton_Center = FindName("rpbWorksheetAppearanceRadioButton_Center") as RadioButton;
      RadioButton ctr_rpbWorksheetAppearanceRadioButton_Vänster = FindName("rpbWorksheetAppearanceRadioButton_Vänster") as RadioButton;
      RadioButton ctr_rpbWorksheetAppearanceRadioButton_Höger = FindName("rpbWorksheetAppearanceRadioButton_Höger") as RadioButton;

      // Each of the other three buttons is unchecked explicitly, so only the sender stays checked.
      if (thisCheckedElement != ctr_rpbWorksheetAppearanceRadioButton_Bredd)
        ctr_rpbWorksheetAppearanceRadioButton_Bredd.IsChecked = false;

      if (thisCheckedElement != ctr_rpbWorksheetAppearanceRadioButton_Center)
        ctr_rpbWorksheetAppearanceRadioButton_Center.IsChecked = false;

      if (thisCheckedElement != ctr_rpbWorksheetAppearanceRadioButton_Vänster)
        ctr_rpbWorksheetAppearanceRadioButton_Vänster.IsChecked = false;

      if (thisCheckedElement != ctr_rpbWorksheetAppearanceRadioButton_Höger)
        ctr_rpbWorksheetAppearanceRadioButton_Höger.IsChecked = false;

      #region Spara inställningar i registret

      // Arbetsarkets uppesende
      string sWorksheetAppearance = "";
      // Digits written per button: Bredd 0, Center 1, Vänster 2, Höger 3; these are read back by
      // WorksheetAppearanceInitialized.
      if (thisCheckedElement == ctr_rpbWorksheetAppearanceRadioButton_Bredd)
        sWorksheetAppearance = "0";
      else if (thisCheckedElement == ctr_rpbWorksheetAppearanceRadioButton_Center)
        sWorksheetAppearance = "1";
      else if (thisCheckedElement == ctr_rpbWorksheetAppearanceRadioButton_Vänster)
        sWorksheetAppearance = "2";
      else if (thisCheckedElement == ctr_rpbWorksheetAppearanceRadioButton_Höger)
        sWorksheetAppearance = "3";

      // The new digit is saved first, then the in-memory setting is set from the same digit so
      // both agree.
      ModifyRegistry myRegKey = WinSkattMain.Instance.GetRegistry("Software\\Norvik\\Norvik Skatt\\Norvik Skatt besk 2013\\installningar");
      myRegKey.Write("WorksheetAppearance", sWorksheetAppearance);

      WinSkattMain.Instance.WorksheetAppearance = (MainCore.WorksheetAppearanceEnum)int.Parse(sWorksheetAppearance);

      #endregion

      // Called after the setting changes so the worksheet is redrawn with the new layout.
      WinSkattMain.Instance.UpdateZoom();
    }

    /// <summary>
    /// Forwards status change events to the shared WinSkattMain instance.
    /// </summary>
    private void Status_Changed(object sender, RoutedEventArgs e)
    {
      WinSkattMainClass.WinSkattMain.Instance.Status_Changed(sender, e);
    }

    /// <summary>
    /// Ställ in placeringen i kvittot
    /// </summary>
    public static void WorksheetAppearance_UpdateFromCurrentStatus()
    {
      // Static, so it reaches the buttons through WinSkattMain.Instance.MainWindow rather than
      // this instance; the flag keeps WorksheetAppearance_Changed from reacting to the checks set
      // below.
      WorksheetAppearanceInitializing = true;

      // Set correct worksheet appearance value.
      RadioButton ctr_rpbWorksheetAppearanceRadioButton_Bredd = WinSkattMain.Instance.MainWindow.FindName("rpbWorksheetAppearanceRadioButton_Bredd") as RadioButton;
      // The buttons are looked up on the main window by the same names used by the instance
      // handlers.
      RadioButton ctr_rpbWorksheetAppearanceRadioButton_Center = WinSkattMain.Instance.MainWindow.FindName("rpbWorksheetAppearanceRadioButton_Center") as RadioButton;
      RadioButton ctr_rpbWorksheetAppearanceRadioButton_Vänster = WinSkattMain.Instance.MainWindow.FindName("rpbWorksheetAppearanceRadioButton_Vänster") as RadioButton;
      RadioButton ctr_rpbWorksheetAppearanceRadioButton_Höger = WinSkattMain.Instance.MainWindow.FindName("rpbWorksheetAppearanceRadioButton_Höger") as RadioButton;

      // All four are cleared before one is checked, so no earlier check survives.
      ctr_rpbWorksheetAppearanceRadioButton_Bredd.IsChecked = false;
      ctr_rpbWorksheetAppearanceRadioButton_Center.IsChecked = false;
      ctr_rpbWorksheetAppearanceRadioButton_Vänster.IsChecked = false;
      ctr_rpbWorksheetAppearanceRadioButton_Höger.IsChecked = false;

      // Width checks Bredd, Default checks Center, Left checks Vänster and Right checks Höger; any
      // other value leaves all four unchecked.
      if (WinSkattMain.Instance.WorksheetAppearance == MainCore.WorksheetAppearanceEnum.Width)
      {
        ctr_rpbWorksheetAppearanceRadioButton_Bredd.IsChecked = true;
      }
      else if (WinSkattMain.Instance.WorksheetAppearance == MainCore.WorksheetAppearanceEnum.Default)
      {
        ctr_rpbWorksheetAppearanceRadioButton_Center.IsChecked = true;
      }
      else if (WinSkattMain.Instance.WorksheetAppearance == MainCore.WorksheetAppearanceEnum.Left)
      {
        ctr_rpbWorksheetAppearanceRadioButton_Vänster.IsChecked = true;
      }
      else if (WinSkattMain.Instance.WorksheetAppearance == MainCore.WorksheetAppearanceEnum.Right)
      {
        ctr_rpbWorksheetAppearanceRadioButton_Höger.IsChecked = true;
      }

      // Arbetsarkets uppesende
      string sWorksheetAppearance = "";
      // The current setting is turned back into the same digit the change handler writes, so the
      // registry matches what is shown.
      if (WinSkattMain.Instance.WorksheetAppearance == MainCore.WorksheetAppearanceEnum.Width)
        sWorksheetAppearance = "0";
      else if (WinSkattMain.Instance.WorksheetAppearance == MainCore.WorksheetAppearanceEnum.Default)
        sWorksheetAppearance = "1";
      else if (WinSkattMain.Instance.WorksheetAppearance == MainCore.WorksheetAppearanceEnum.Left)
        sWorksheetAppearance = "2";
      else if (WinSkattMain.Instance.WorksheetAppearance == MainCore.WorksheetAppearanceEnum.Right)
        sWorksheetAppearance = "3";

      ModifyRegistry myRegKey = WinSkattMain.Instance.GetRegistry("Software\\Norvik\\Norvik Skatt\\Norvik Skatt besk 2013\\installningar");
      // An unmatched setting is stored as "1", the digit the Default branch produces.
      if (sWorksheetAppearance == "")
        sWorksheetAppearance = "1";
      myRegKey.Write("WorksheetAppearance", sWorksheetAppearance);

      // Parsing the written digit back normalizes the in-memory setting to the stored value.
      WinSkattMain.Instance.WorksheetAppearance = (MainCore.WorksheetAppearanceEnum)int.Parse(sWorksheetAppearance);

      // Cleared last, after the buttons and registry are updated.
      WorksheetAppearanceInitializing = false;
    }

    #endregion
  }
}

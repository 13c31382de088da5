/*
 * Copies the value of an edited WPF control into the current entry of its field in the form model,
 * and records each change as a SetField_Value action in the event manager before the model is
 * overwritten. StoreCtrlData takes the form, page and multiple numbers from this form's own
 * properties. It calls ExtractCtrlData on the control, then looks up the form, the page and the
 * field in turn; the field type picks which cast of the control is read and how Text and Value are
 * stored. ElementPropertiesChanged compares a text box's layout, font and colours against the
 * field's ElementInfo and stops at the first difference, using SameBrushColor to compare brushes
 * by colour.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Media;
using CoreMain;
using CoreCommonTypes;
using ActiproSoftware.Windows.Controls.Calendar;
using System.Windows;
using CoreSharedConstants;
using CoreSharedResources;
using CoreSharedResources.Dialogs;
using CoreWarningManager;
using System.Windows.Threading;
using Neodynamic.WPF;

namespace CoreMainForm
{
  public partial class MainForm : FormControlEvent
  {
    #region StoreCtrlData(object)

    /// <summary>
    /// Stores the value shown by control obj in its field and returns true when something was
    /// written or still needs handling. Each branch that records a change builds the SetField_Value
    /// action from field.GetCurrent() before writing the new value, so the action carries the old
    /// value; swapping those two steps would record the new value twice.
    /// </summary>
    public bool StoreCtrlData(object obj)
    {
      // While MainCore's Internal_FixingTabItemFocusBugs flag is set, nothing is read or stored
      // and false is returned.
      if (MainCore.Internal_FixingTabItemFocusBugs)
      {
        return false;
      }
      {
        CoreFormModel.Page page;
        CoreFormModel.Field field;
        CoreFormModel.Form form;

        // The form, page and multiple numbers are copied into locals, and ControlNo and FieldType
        // are read from this form only after ExtractCtrlData(obj) has been called with the
        // control.
        long FormNo = this.FormNo;
        long PageNo = this.PageNo;
        long MultNo = this.MultNo;
        // Every cast is tried, but only the one that matches obj is non-null, and each field-type
        // branch below reads only the cast its type implies.
        TextBox txtbox = obj as TextBox;
        CheckBox checkBox = obj as CheckBox;
        RadioButton radioButton = obj as RadioButton;
        RichTextBox richTextBox = obj as RichTextBox;
        Expander expander = obj as Expander;
        ComboBox comboBox = obj as ComboBox;
        DateTimePicker dateTimePicker = obj as DateTimePicker;
        BarcodeProfessional barcodePicker = obj as BarcodeProfessional;

        // d stays null unless the text parses, so an empty or non-numeric box stores a null Value.
        double? d = null;
        this.ExtractCtrlData(obj);
        string controlNo = this.ControlNo;
        int fieldType = this.FieldType;
        // An empty control number means the field has no name; a message is shown and the method
        // falls through to return false.
        if (controlNo != "")
        {
          // A missing form, page or field also ends in the final return false, but without a
          // message.
          form = FormModel.GetForm(FormNo, MultNo);

          if (form != null)
          {
            page = form.GetPage(PageNo);

            if (page != null)
            {
              // The control number is turned into a field number by ControlNoToFieldNo before the
              // page lookup.
              long fieldNo = ControlNoToFieldNo(controlNo);
              field = page.GetField(fieldNo);

              if (field != null)
              {
                // Numeric, Value and XYC fields share one path: the parsed number goes to Value
                // and the text without spaces goes to Text.
                if (fieldType == (int)BL_EditType.Numeric || fieldType == (int)BL_EditType.Value || fieldType == (int)BL_EditType.XYC)
                {
                  double parsed;
                  // The text is read as GetEditType read it to choose the type, in the current
                  // culture; text that is not a number gives a null Value, as an empty box does.
                  // Spaces are removed first, so grouped input still parses.
                  if (txtbox.Text != "" && double.TryParse(txtbox.Text.Replace(" ", ""), NumberStyles.Any, CultureInfo.CurrentCulture, out parsed))
                  {
                    d = parsed;
                  }


                  // Text that parses to zero but was typed with a minus sign, such as "-0", has
                  // the minus removed from the box itself, so it shows as "0".
                  if (d == 0 && d != null && txtbox.Text.Contains("-"))
                  {
                    txtbox.Text = txtbox.Text.Replace("-", "");
                  }

                  // Text is written on every call, even when the number is unchanged, so the
                  // stored text follows the box's formatting; only a change in Value is recorded
                  // as an action.
                  field.GetCurrent().Text = txtbox.Text.Replace(" ", "");
                  // Nullable comparison: null against null counts as equal, null against a number
                  // as different. Clearing a box that held 5 gives d null, and because 5 differs
                  // from null, the change is recorded.
                  if (d != field.GetCurrent().Value)
                  {
                    CoreEventManager.EventManager.Instance.Add(new CoreEventManager.Action(CoreEventManager.ActionType.Action, new CoreEventManager.SetField_Value(field.GetCurrent().Value, d, GetControlNo(controlNo), FormModel.GetForm(FormNo, MultNo))));
                    field.GetCurrent().IsUserChangedField = true;
                    // ShowZero becomes true when zero was entered explicitly and false when the
                    // box was cleared; for any other number it keeps its earlier setting.
                    if (d == 0 && d != null)
                    {
                      field.GetCurrent().ShowZero = true;
                    }
                    else if(d==null)
                    {
                      field.GetCurrent().ShowZero = false;
                    }
                    field.GetCurrent().Value = d;
                    // When the number is unchanged the branch falls through to the final return
                    // false, even though Text may have been rewritten.
                    return true;
                  }
                }
                else if (fieldType == (int)BL_EditType.Textbox)
                {
                  // Plain text is compared exactly as typed, so spaces and case changes count as
                  // changes.
                  if (txtbox.Text != field.GetCurrent().Text)
                  {
                    CoreEventManager.EventManager.Instance.Add(new CoreEventManager.Action(CoreEventManager.ActionType.Action, new CoreEventManager.SetField_Value(field.GetCurrent().Text, txtbox.Text, GetControlNo(controlNo), FormModel.GetForm(FormNo, MultNo))));
                    field.GetCurrent().Text = txtbox.Text;
                    field.GetCurrent().IsUserChangedField = true;
                    return true;
                  }
                  else
                  {
                    // Unchanged text that contains both '[' and ']' still returns true; any other
                    // unchanged text returns false.
                    if (txtbox.Text.Contains("[") && txtbox.Text.Contains("]"))
                    {
                      return true;
                    }
                    return false;
                  }
                }
                else if (fieldType == (int)BL_EditType.Personnr)
                {
                  // The text is compared and stored with its hyphens removed, so a box showing
                  // "12-34" matches a stored "1234". The recorded action, however, carries the box
                  // text with its hyphens.
                  string text = txtbox.Text.Replace("-", "");
                  if (text != field.GetCurrent().Text)
                  {
                    CoreEventManager.EventManager.Instance.Add(new CoreEventManager.Action(CoreEventManager.ActionType.Action, new CoreEventManager.SetField_Value(field.GetCurrent().Text, txtbox.Text, GetControlNo(controlNo), FormModel.GetForm(FormNo, MultNo))));
                    field.GetCurrent().Text = text;
                    field.GetCurrent().IsUserChangedField = true;
                    return true;
                  }
                }
                else if (fieldType == (int)BL_EditType.Date)
                {
                  // The date text is read from the text box inside the picker, which
                  // MainCore.DateTimePicker_GetTextBox returns. It is compared as shown, while the
                  // stored text has its hyphens removed.
                  TextBox textBox = MainCore.DateTimePicker_GetTextBox(dateTimePicker);
                  if (textBox.Text != field.GetCurrent().Text)
                  {
                    CoreEventManager.EventManager.Instance.Add(new CoreEventManager.Action(CoreEventManager.ActionType.Action, new CoreEventManager.SetField_Value(field.GetCurrent().Text, textBox.Text, GetControlNo(controlNo), FormModel.GetForm(FormNo, MultNo))));
                    field.GetCurrent().Text = textBox.Text.Replace("-", "");
                    return true;
                  }
                }
                else if (fieldType == (int)BL_EditType.Barcode)
                {
                  // The barcode value is the Code of the BarcodeProfessional control;
                  // IsUserChangedField is not set on this path.
                  string barcode = barcodePicker.Code;
                  if (barcode != field.GetCurrent().Text)
                  {
                    CoreEventManager.EventManager.Instance.Add(new CoreEventManager.Action(CoreEventManager.ActionType.Action, new CoreEventManager.SetField_Value(field.GetCurrent().Text, barcodePicker.Code, GetControlNo(controlNo), FormModel.GetForm(FormNo, MultNo))));
                    field.GetCurrent().Text = barcode;
                    return true;
                  }
                }
                else if (fieldType == (int)BL_EditType.CheckBox)
                {
                  // A check box always records an action and returns true: checked stores Value 1
                  // and Text "X", unchecked stores Value 0 and empty Text.
                  if (checkBox.IsChecked.Value == true)
                  {
                    CoreEventManager.EventManager.Instance.Add(new CoreEventManager.Action(CoreEventManager.ActionType.Action, new CoreEventManager.SetField_Value(field.GetCurrent().Value, 1, GetControlNo(controlNo), FormModel.GetForm(FormNo, MultNo))));
                    field.GetCurrent().Value = 1;
                    field.GetCurrent().Text = "X";
                  }
                  else
                  {
                    CoreEventManager.EventManager.Instance.Add(new CoreEventManager.Action(CoreEventManager.ActionType.Action, new CoreEventManager.SetField_Value(field.GetCurrent().Value, 0, GetControlNo(controlNo), FormModel.GetForm(FormNo, MultNo))));
                    field.GetCurrent().Value = 0;
                    field.GetCurrent().Text = "";
                  }
                  return true;
                }
                else if (fieldType == (int)BL_EditType.RadioButton)
                {
                  // A radio button uses the same mapping as a check box: checked gives 1 and "X",
                  // unchecked gives 0 and "", and the method always returns true.
                  if (radioButton.IsChecked.Value == true)
                  {
                    CoreEventManager.EventManager.Instance.Add(new CoreEventManager.Action(CoreEventManager.ActionType.Action, new CoreEventManager.SetField_Value(field.GetCurrent().Value, 1, GetControlNo(controlNo), FormModel.GetForm(FormNo, MultNo))));
                    field.GetCurrent().Value = 1;
                    field.GetCurrent().Text = "X";
                  }
                  else
                  {
                    CoreEventManager.EventManager.Instance.Add(new CoreEventManager.Action(CoreEventManager.ActionType.Action, new CoreEventManager.SetField_Value(field.GetCurrent().Value, 0, GetControlNo(controlNo), FormModel.GetForm(FormNo, MultNo))));
                    field.GetCurrent().Value = 0;
                    field.GetCurrent().Text = "";
                  }
                  return true;
                }
                else if (fieldType == (int)BL_EditType.RichTextBox)
                {
                  // Rich text is read as a plain string through MainCore.GetRichTextBoxText, then
                  // handled like the Textbox branch, including the bracket rule.
                  string text = MainCore.GetRichTextBoxText(richTextBox);
                  if (text != field.GetCurrent().Text)
                  {
                    CoreEventManager.EventManager.Instance.Add(new CoreEventManager.Action(CoreEventManager.ActionType.Action, new CoreEventManager.SetField_Value(field.GetCurrent().Text, text, GetControlNo(controlNo), FormModel.GetForm(FormNo, MultNo))));
                    field.GetCurrent().Text = text;
                    field.GetCurrent().IsUserChangedField = true;
                    return true;
                  }
                  else
                  {
                    if (text.Contains("[") && text.Contains("]"))
                    {
                      return true;
                    }
                    return false;
                  }
                }
                else if (fieldType == (int)BL_EditType.Image)
                {
                  // Image fields follow the expander's IsExpanded state with the same 1 and "X"
                  // mapping. No action is recorded for them, and the method always returns true.
                  if (expander.IsExpanded)
                  {
                    field.GetCurrent().Value = 1;
                    field.GetCurrent().Text = "X";
                  }
                  else
                  {
                    field.GetCurrent().Value = 0;
                    field.GetCurrent().Text = "";
                  }
                  return true;
                }
                else if (fieldType == (int)BL_EditType.ComboBox)
                {
                  // An unchanged combo box text stores nothing and ends in the final return false.
                  if (comboBox.Text != field.GetCurrent().Text)
                  {
                    // A Tag containing "_S1" limits the field to list entries. The loop accepts
                    // the typed text only if it equals the content of an item that is both
                    // focusable and enabled.
                    if (comboBox.Tag.ToString().Contains("_S1"))
                    {
                      // Kolla om det finns i listan
                      bool bAcceptableComboEntry = false;
                      for (int iItem = 0; iItem < comboBox.Items.Count; iItem++)
                      {
                        ComboBoxItem item = comboBox.Items[iItem] as ComboBoxItem;
                        if (comboBox.Text == item.Content.ToString() && item.Focusable == true && item.IsEnabled == true)
                        {
                          bAcceptableComboEntry = true;
                          break;
                        }
                      }

                      if (bAcceptableComboEntry == true)
                      {
                        CoreEventManager.EventManager.Instance.Add(new CoreEventManager.Action(CoreEventManager.ActionType.Action, new CoreEventManager.SetField_Value(field.GetCurrent().Text, comboBox.Text, GetControlNo(controlNo), FormModel.GetForm(FormNo, MultNo))));
                        field.GetCurrent().Text = comboBox.Text;
                        return true;
                      }
                      else
                      {
                        // Text that is not an accepted entry clears both the field and the combo
                        // box without recording an action, and still returns true.
                        field.GetCurrent().Text = "";
                        comboBox.Text = "";
                        return true;
                      }
                    }
                    else 
                    {
                      // Without "_S1" in the Tag, any typed text is recorded and stored.
                      CoreEventManager.EventManager.Instance.Add(new CoreEventManager.Action(CoreEventManager.ActionType.Action, new CoreEventManager.SetField_Value(field.GetCurrent().Text, comboBox.Text, GetControlNo(controlNo), FormModel.GetForm(FormNo, MultNo))));
                      field.GetCurrent().Text = comboBox.Text;
                      return true;
                    }
                  }
                }
              }
            }
          }
        }
        else
        {
          QuickMessage.Show("Det går inte lagra värdet. Fältet saknar namn!");
        }
      }

      // Reached when a lookup failed, the control had no name, or a branch found nothing to
      // change.
      return false;
    }
    #endregion

    #region ElementPropertiesChanged(Field)
    /// <summary>
    /// Reports whether txtBox differs from any property that field.ElementInfo sets, and returns
    /// false when ElementInfo is null. A value of -1, "", NotSpecified or null marks a property as
    /// unset and skips its check. Each check runs only while no difference has been found, so the
    /// first difference ends the comparisons.
    /// </summary>
    private bool ElementPropertiesChanged(CoreFormModel.Field field, TextBox txtBox)
    {
      bool bElementPropertiesChanged = false;


      if (field.ElementInfo != null)
      {
        // Sizes are compared with exact double equality. A FontSize of 12 matches a box at 12.0,
        // while a FontSize of -1 skips the check.
        if (field.ElementInfo.FontSize != -1 && txtBox.FontSize != field.ElementInfo.FontSize)
        {
          bElementPropertiesChanged = true;
        }
        if (!bElementPropertiesChanged)
        {
          if (field.ElementInfo.Width != -1 && txtBox.Width != field.ElementInfo.Width)
          {
            bElementPropertiesChanged = true;
          }
        }
        if (!bElementPropertiesChanged)
        {
          if (field.ElementInfo.Height != -1 && txtBox.Height != field.ElementInfo.Height)
          {
            bElementPropertiesChanged = true;
          }
        }

        if (!bElementPropertiesChanged)
        {
          if (field.ElementInfo.TextAlignment != BL_TextAlignment.TextAlignment_NotSpecified)
          {
            // Each BL_TextAlignment value is matched to its WPF TextAlignment; a value that
            // matches none of the four leaves the result unchanged.
            if (field.ElementInfo.TextAlignment == BL_TextAlignment.TextAlignment_Left && txtBox.TextAlignment != TextAlignment.Left)
            {
              bElementPropertiesChanged = true;
            }
            else if (field.ElementInfo.TextAlignment == BL_TextAlignment.TextAlignment_Right && txtBox.TextAlignment != TextAlignment.Right)
            {
              bElementPropertiesChanged = true;
            }
            else if (field.ElementInfo.TextAlignment == BL_TextAlignment.Textalignment_Center && txtBox.TextAlignment != TextAlignment.Center)
            {
              bElementPropertiesChanged = true;
            }
            else if (field.ElementInfo.TextAlignment == BL_TextAlignment.TextAlignment_Justified && txtBox.TextAlignment != TextAlignment.Justify)
            {
              bElementPropertiesChanged = true;
            }
          }
        }

        if (!bElementPropertiesChanged)
        {
          if (field.ElementInfo.VerticalContentAlignment != BL_VerticalAlignment.VerticalAlignment_NotSpecified)
          {
            // The stored vertical content alignment is compared with the box's VerticalAlignment
            // property, one case for each of the four values.
            if (field.ElementInfo.VerticalContentAlignment == BL_VerticalAlignment.VerticalAlignment_Top && txtBox.VerticalAlignment != VerticalAlignment.Top)
            {
              bElementPropertiesChanged = true;
            }
            else if (field.ElementInfo.VerticalContentAlignment == BL_VerticalAlignment.VerticalAlignment_Center && txtBox.VerticalAlignment != VerticalAlignment.Center)
            {
              bElementPropertiesChanged = true;
            }
            else if (field.ElementInfo.VerticalContentAlignment == BL_VerticalAlignment.VerticalAlignment_Bottom && txtBox.VerticalAlignment != VerticalAlignment.Bottom)
            {
              bElementPropertiesChanged = true;
            }
            else if (field.ElementInfo.VerticalContentAlignment == BL_VerticalAlignment.VerticalAlignment_Stretch && txtBox.VerticalAlignment != VerticalAlignment.Stretch)
            {
              bElementPropertiesChanged = true;
            }
          }
        }

        if (!bElementPropertiesChanged)
        {
          if (field.ElementInfo.ForegroundColor != "")
          {
            BrushConverter brushConverter = new BrushConverter();
            // The brushes are compared by colour, because a new brush is built from the colour
            // string each time.
            if (!SameBrushColor(txtBox.Foreground, brushConverter.ConvertFromString((field.ElementInfo.ForegroundColor)) as SolidColorBrush))
            {
              bElementPropertiesChanged = true;
            }
          }
        }

        if (!bElementPropertiesChanged)
        {
          if (field.ElementInfo.FontName != "")
          {
            var fontConvert = new FontFamilyConverter();
            // The font family is compared by value against a newly converted instance.
            if (!object.Equals(txtBox.FontFamily, fontConvert.ConvertFromString(field.ElementInfo.FontName) as FontFamily))
            {
              bElementPropertiesChanged = true;
            }
          }
        }

        if (!bElementPropertiesChanged)
        {
          if (field.ElementInfo.FontStyle != BL_FontStyle.FontStyle_NotSpecified)
          {
            // Only Normal and Italic are compared; any other set style leaves the result
            // unchanged.
            if (field.ElementInfo.FontStyle == BL_FontStyle.FontStyle_Normal && txtBox.FontStyle != FontStyles.Normal)
            {
              bElementPropertiesChanged = true;
            }
            else if (!bElementPropertiesChanged && field.ElementInfo.FontStyle == BL_FontStyle.FontSyle_Italic && txtBox.FontStyle != FontStyles.Italic)
            {
              bElementPropertiesChanged = true;
            }
          }
        }

        if (!bElementPropertiesChanged)
        {
          // The weight is compared as an OpenType number, so FontWeights.Normal reads as 400 and
          // FontWeights.Bold as 700.
          if (field.ElementInfo.FontWeight != -1)
          {
            if (txtBox.FontWeight.ToOpenTypeWeight() != field.ElementInfo.FontWeight)
            {
              bElementPropertiesChanged = true;
            }
          }
        }

        if (!bElementPropertiesChanged)
        {
          if (field.ElementInfo.TextDecoration != null)
          {
            if (txtBox.TextDecorations != field.ElementInfo.TextDecoration)
            {
              bElementPropertiesChanged = true;
            }
          }
        }

        if (!bElementPropertiesChanged)
        {
          // Each of the three wrapping values is matched to its WPF TextWrapping value.
          if (field.ElementInfo.TextWrapping != BL_TextWrapping.TextWrapping_NotSpecified)
          {
            if (field.ElementInfo.TextWrapping == BL_TextWrapping.TextStyle_Nowrap)
            {
              if (txtBox.TextWrapping != TextWrapping.NoWrap)
              {
                bElementPropertiesChanged = true;
              }
            }
            else if (!bElementPropertiesChanged && field.ElementInfo.TextWrapping == BL_TextWrapping.TextStyle_Wrap)
            {
              if (txtBox.TextWrapping != TextWrapping.Wrap)
              {
                bElementPropertiesChanged = true;
              }
            }
            else if (!bElementPropertiesChanged && field.ElementInfo.TextWrapping == BL_TextWrapping.TextStyle_WrapWithOverflow)
            {
              if (txtBox.TextWrapping != TextWrapping.WrapWithOverflow)
              {
                bElementPropertiesChanged = true;
              }
            }
          }
        }
        
        if (!bElementPropertiesChanged)
        {
          if (field.ElementInfo.BackgroundColor != "")
          {
            // The background goes through the same colour comparison as the foreground above.
            BrushConverter brushConverter = new BrushConverter();
            if (!SameBrushColor(txtBox.Background, brushConverter.ConvertFromString((field.ElementInfo.BackgroundColor)) as SolidColorBrush))
            {
              bElementPropertiesChanged = true;
            }
          }
        }

        if (!bElementPropertiesChanged)
        {
          // Padding is compared through the box Thickness's Equals method.
          if (field.ElementInfo.Padding != null)
          {
            if (txtBox.Padding.Equals(field.ElementInfo.Padding) == false)
            {
              bElementPropertiesChanged = true;
            }
          }
        }

        if (!bElementPropertiesChanged)
        {
          if (field.ElementInfo.Left != null)
          {
            // Canvas.GetLeft returns NaN when Left was never set on the box. Because NaN is
            // unequal to every number, such a box counts as changed whenever ElementInfo.Left is
            // set.
            double d = Canvas.GetLeft(txtBox);
            if (d != field.ElementInfo.Left || field.ElementInfo.Left == null)
            {
              bElementPropertiesChanged = true;
            }
          }
        }

        if (!bElementPropertiesChanged)
        {
          if (field.ElementInfo.Top != null)
          {
            // As with Left, a box with no Canvas.Top reads as NaN and counts as changed.
            double d = Canvas.GetTop(txtBox);
            if (d != field.ElementInfo.Top || field.ElementInfo.Top== null)
            {
              bElementPropertiesChanged = true;
            }
          }
        }
      }

      return bElementPropertiesChanged;
    }

    /// <summary>
    /// When both brushes are solid, they are equal if their colour and opacity match, so two
    /// brushes converted from the same colour string are equal although they are separate objects.
    /// In any other case, such as a gradient brush, a null brush or a failed conversion, reference
    /// equality decides, so the result is true only when both are the same object or both are null.
    /// </summary>
    private static bool SameBrushColor(Brush current, SolidColorBrush other)
    {
      SolidColorBrush solid = current as SolidColorBrush;
      if (solid == null || other == null)
      {
        return (object)current == other;
      }
      return solid.Color == other.Color && solid.Opacity == other.Opacity;
    }
    #endregion
  }
}

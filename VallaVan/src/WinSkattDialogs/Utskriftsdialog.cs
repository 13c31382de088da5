using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CoreFormModel;
using WinSkattMainClass;

namespace WinSkattDialogs
{
    /// <summary>
    /// The print dialog of the ribbon: prints the page in view, every page of the active form
    /// (with its copies if chosen) or the forms of the return that have pages, through the
    /// program's print path. The page is chosen first when the print setting "Föreslå sida
    /// istället för blankett på utskriftsmenyn" is on.
    /// </summary>
    public class Utskriftsdialog : Window
    {
        public enum Type { NORMAL }

        private readonly RadioButton rbPage = new RadioButton();
        private readonly RadioButton rbCurrent = new RadioButton();
        private readonly RadioButton rbAll = new RadioButton();
        private readonly CheckBox cbMults = new CheckBox();

        private Utskriftsdialog(Type type)
        {
            Title = "Skriv ut";
            Width = 320;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            bool hasActiveForm = WinSkattMain.Instance.ActiveForm != null;
            bool suggestPage = hasActiveForm && WinSkattMain.CPrintSettingsManager.GetMinorVariables().Foresla_sida_istallet_for_blankett_pa_utskriftsmenyn;
            rbPage.Content = "Aktuell sida";
            rbPage.IsEnabled = hasActiveForm;
            rbPage.IsChecked = suggestPage;
            rbCurrent.Content = "Aktuell blankett";
            rbCurrent.IsEnabled = hasActiveForm;
            rbCurrent.IsChecked = hasActiveForm && !suggestPage;
            rbAll.Content = "Alla blanketter";
            rbAll.IsChecked = !hasActiveForm;
            cbMults.Content = "Med alla exemplar av blanketten";
            cbMults.IsEnabled = hasActiveForm;

            Button ok = new Button();
            ok.Content = "Skriv ut";
            ok.IsDefault = true;
            ok.Click += delegate { Print(); };
            Button cancel = new Button();
            cancel.Content = "Avbryt";
            cancel.IsCancel = true;
            StackPanel buttons = new StackPanel();
            buttons.Orientation = Orientation.Horizontal;
            buttons.HorizontalAlignment = HorizontalAlignment.Right;
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel();
            panel.Margin = new Thickness(8);
            panel.Children.Add(rbPage);
            panel.Children.Add(rbCurrent);
            panel.Children.Add(cbMults);
            panel.Children.Add(rbAll);
            panel.Children.Add(buttons);
            Content = panel;
        }

        public static void Open(Type type)
        {
            Utskriftsdialog dialog = new Utskriftsdialog(type);
            dialog.Owner = Application.Current != null ? Application.Current.MainWindow : null;
            dialog.ShowDialog();
        }

        private void Print()
        {
            Close();
            if (rbPage.IsChecked == true && WinSkattMain.Instance.ActiveForm != null)
            {
                WinSkattMain.Instance.PrintCurrentForm(false, WinSkattMain.Instance.ActiveForm.PageNo);
                return;
            }
            if (rbCurrent.IsChecked == true && WinSkattMain.Instance.ActiveForm != null)
            {
                WinSkattMain.Instance.PrintCurrentForm(cbMults.IsChecked == true, 0);
                return;
            }
            // The return's forms by the overview's own rule (GetTreeViewFormsToPrint): series 1,
            // listed by the form manager. A form with no page gives an empty document, which the
            // print path cannot take.
            List<Form> forms = new List<Form>();
            foreach (object form in WinSkattMain.Instance.FormModel.Formlist)
            {
                if (form is Form && ((Form)form).PageList.Count > 0 && CoreInfo.ApplicationInfo.FormInfo.GetSerie(((Form)form).FormNo) == 1
                    && Forms.P_BILAGEHANTERARE.IncludeInFormManager(((Form)form).FormNo))
                {
                    forms.Add((Form)form);
                }
            }
            WinSkattMain.Instance.PrintForms(forms);
        }
    }
}

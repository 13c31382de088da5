// Stand-in for the Actipro wizard button container: the row of Back, Next, Finish and Cancel
// buttons below the pages.
using System.Windows;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Wizard
{
    public class WizardButtonContainer : StackPanel
    {
        public WizardButtonContainer()
        {
            Orientation = Orientation.Horizontal;
            HorizontalAlignment = HorizontalAlignment.Right;
            Margin = new Thickness(8);
            BackButton = AddButton();
            NextButton = AddButton();
            FinishButton = AddButton();
            CancelButton = AddButton();
            CancelButton.IsCancel = true;
        }

        internal Button BackButton { get; private set; }

        internal Button NextButton { get; private set; }

        public Button FinishButton { get; private set; }

        internal Button CancelButton { get; private set; }

        private Button AddButton()
        {
            Button button = new Button();
            button.MinWidth = 75;
            button.Margin = new Thickness(4, 0, 0, 0);
            button.Padding = new Thickness(8, 2, 8, 2);
            Children.Add(button);
            return button;
        }
    }
}

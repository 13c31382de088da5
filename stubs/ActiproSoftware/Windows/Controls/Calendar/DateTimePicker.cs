// Stand-in for the Actipro date-time picker: a WPF DatePicker.
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Calendar
{
    public class DateTimePicker : DatePicker
    {
    }
}

/*
 * Makes Enter, Tab and Shift+Tab inside this grid step keyboard focus one element at a time until
 * it lands on a TextBox, then select that TextBox's text. Enter and Tab step forward and Shift+Tab
 * steps backward. Every check reads ActiveForm.MyMainDataGrid from a P_FORETAGSLISTA_1_Init
 * instance. Backward moves also set the static
 * P_FORETAGSLISTA_1_Init.skipNextFocusInGridChangedEvent flag.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using GeneralFormsInit;

namespace FormsInit
{
    public class P_FORETAGSLISTA_1_DataGrid : DataGrid
    {
        //Event Handler when a key is pressed
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // A new instance is made on each key press, and only its ActiveForm grid is used
            // below.
            P_FORETAGSLISTA_1_Init init = new P_FORETAGSLISTA_1_Init();

            if (e.Key == Key.Return)
            {
                //Hit Enter
                TextBox textBox = new TextBox();
                // Each pass moves focus once, skipping non-TextBox elements. The loop ends either
                // on a TextBox or when focus leaves the grid, and in the second case the key is
                // left unhandled.
                do
                {
                    Tab(FocusNavigationDirection.Next);
                    
                    // The TextBox created above serves only as the type to compare against.
                    if (((UIElement)Keyboard.FocusedElement).GetType() == textBox.GetType() && init.ActiveForm.MyMainDataGrid.IsKeyboardFocusWithin)
                    {
                        textBox = (TextBox)((UIElement)Keyboard.FocusedElement);
                        textBox.Focus();
                        textBox.SelectAll();
                        // Marking the event handled stops any further handling of the Enter key.
                        e.Handled = true;
                        break;
                    }
                    
                } while (init.ActiveForm.MyMainDataGrid.IsKeyboardFocusWithin);
            }
            else if (e.Key == Key.Tab)
            {
                //'Tab' you know the key above 'Caps Lock'
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) //Shift + Tab
                {
                    //Go Left
                    TextBox textBox = new TextBox();
                    do
                    {
                        Tab(FocusNavigationDirection.Previous);

                        if (((UIElement)Keyboard.FocusedElement).GetType() == textBox.GetType() && init.ActiveForm.MyMainDataGrid.IsKeyboardFocusWithin)
                        {
                            textBox = (TextBox)((UIElement)Keyboard.FocusedElement);
                            {
                                // Tab already set this flag for the backward move, and it is set
                                // again before the explicit Focus call below.
                                P_FORETAGSLISTA_1_Init.skipNextFocusInGridChangedEvent = true;
                            }
                            textBox.Focus();
                            textBox.SelectAll();
                            e.Handled = true;
                            break;
                        }

                    } while (init.ActiveForm.MyMainDataGrid.IsKeyboardFocusWithin);
                }
                else
                {
                    //Go Right
                    TextBox textBox = new TextBox();
                    do
                    {
                        Tab(FocusNavigationDirection.Next);
                        
                        if (((UIElement)Keyboard.FocusedElement).GetType() == textBox.GetType() && init.ActiveForm.MyMainDataGrid.IsKeyboardFocusWithin)
                        {
                            textBox = (TextBox)((UIElement)Keyboard.FocusedElement);
                            textBox.Focus();
                            textBox.SelectAll();
                            e.Handled = true;
                            break;
                        }

                    } while (init.ActiveForm.MyMainDataGrid.IsKeyboardFocusWithin);
                }
            }
        }

        /// <summary>
        /// Moves focus one step from the element that holds keyboard focus, in the given direction,
        /// through MoveFocus with a TraversalRequest.
        /// </summary>
        private void Tab(FocusNavigationDirection direction)
        {
            if (direction == FocusNavigationDirection.Previous)
            {
                P_FORETAGSLISTA_1_Init.skipNextFocusInGridChangedEvent = true;
            }
            TraversalRequest request = new TraversalRequest(direction);
            UIElement elementWithFocus = Keyboard.FocusedElement as UIElement;
            elementWithFocus.MoveFocus(request);
        }
    }
}

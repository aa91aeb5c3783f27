using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SUPDInstaller.Components.Resources
{
    public partial class HPInstallerTextBoxXamlcs : ResourceDictionary
    {
        /// <summary>
        /// Holds the TextBox that last received keyboard focus through this template.
        /// </summary>
        TextBox txtcontrol = new TextBox();
        /// <summary>
        /// Hooks TextChanged only when the template really contains the clear button.
        /// </summary>
        private void border2_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var button = GetChildOfType<Button>((DependencyObject)sender);
            if (button != null)
            {
                txtcontrol = FindParent<TextBox>((DependencyObject)sender);
                txtcontrol.TextChanged += Txtcontrol_TextChanged;
            }
        }

        /// <summary>
        /// The sender is the TextBox itself. The button is found inside its template and hidden
        /// while the text is empty.
        /// </summary>
        private void Txtcontrol_TextChanged(object sender, TextChangedEventArgs e)
        {
            var button = GetChildOfType<Button>((DependencyObject)sender);

            if (button != null)
            {
                TextBox _sender = (TextBox)sender;
                if (_sender.Text.Length == 0)
                    button.Visibility = Visibility.Hidden;
                else
                    button.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Clearing the text raises TextChanged, which hides the button again once that handler is
        /// hooked.
        /// </summary>
        private void BtnClearTxt_Click(object sender, RoutedEventArgs e)
        {
            TextBox _txbx = FindParent<TextBox>((DependencyObject)sender);
            _txbx.Text = string.Empty;
        }

        /// <summary>
        /// Sets the button's visibility from the current text, so a box that already has text shows
        /// the button as soon as it gets focus.
        /// </summary>
        private void border_GotFocus(object sender, RoutedEventArgs e)
        {
            var button = GetChildOfType<Button>((DependencyObject)sender);
            TextBox _txbx = FindParent<TextBox>((DependencyObject)sender);
            if (_txbx.Text.Length == 0)
                button.Visibility = Visibility.Hidden;
            else
                button.Visibility = Visibility.Visible;

        }

        private void border_LostFocus(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Find a parent of a given item on the visual tree.
        /// </summary>
        /// <typeparam name="T">The type of the queried item.</typeparam>
        /// <param name="child">A direct or indirect child of the queried item.</param>
        /// <returns>The first parent item that matches the submitted type parameter. 
        /// If not matching item can be found, 
        /// a null parent is being returned.</returns>
        private static T FindParent<T>(DependencyObject child)
          where T : DependencyObject
        {
            if (child == null) return null;

            T parent = default(T);

            DependencyObject _parent = VisualTreeHelper.GetParent(child);
            do
            {
                FrameworkElement fm = _parent as FrameworkElement;
                if (fm is T)
                {
                    parent = (T)_parent; //you have a reference to it now
                    break;
                }
               _parent = VisualTreeHelper.GetParent(_parent);


            } while (_parent != null);

            return parent;
        }

        /// <summary>
        /// Method isused to detect child given a Control type
        /// </summary>
        /// <typeparam name="T">The type of the queried item.</typeparam>
        /// <param name="depObj">A direct or indirect parent of the queried item.</param>
        /// <returns>The first child item that matches the submitted type parameter. 
        /// If not matching item can be found, 
        /// a null child is being returned.</returns>
        public static T GetChildOfType<T>(DependencyObject depObj)
          where T : DependencyObject
        {
            if (depObj == null) return null;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = VisualTreeHelper.GetChild(depObj, i);

                var result = (child as T) ?? GetChildOfType<T>(child);
                if (result != null) return result;
            }
            return null;
        }


    }
}

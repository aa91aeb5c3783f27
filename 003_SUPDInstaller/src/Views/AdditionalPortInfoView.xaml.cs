/*
 * Code-behind for a user control that flips its flow direction to right-to-left for right-to-left
 * cultures, then loads its XAML content.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace SUPDInstaller.Views
{
    public partial class AdditionalPortInfoView : UserControl
    {
        public AdditionalPortInfoView()
        {
            if (CultureInfo.CurrentCulture.TextInfo.IsRightToLeft)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
            InitializeComponent();
        }
    }
}

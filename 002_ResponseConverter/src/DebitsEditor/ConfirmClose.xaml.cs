using System.Windows;

namespace DebitsEditor
{
    /// <summary>
    /// Asks before an editor with unsaved changes closes: ShowDialog() is true for "close without
    /// saving".
    /// </summary>
    public partial class ConfirmClose : Window
    {
        public ConfirmClose()
        {
            InitializeComponent();
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}

/*
 * Start-up chooser that opens either the debit entry form or the assignments editor, then closes
 * itself so only the chosen window stays open.
 */
using System.Windows;
using System.Windows.Controls;
using AssignmentsEditor;

namespace DebitsEditor
{
    public partial class SelectWindow : Window
    {
        public SelectWindow()
        {
            InitializeComponent();
        }

        private void btnDebits_Click(object sender, RoutedEventArgs e)
        {
            ResponseConverter.ManualEntryForm m = new ResponseConverter.ManualEntryForm();
            m.Show();
            this.Close();
        }

        private void btnAssignments_Click(object sender, RoutedEventArgs e)
        {
            AssignmentsForm x = new AssignmentsForm();
            x.Show();
            this.Close();
        }
    }
}

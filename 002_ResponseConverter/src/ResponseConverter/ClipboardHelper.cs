/*
 * Turns tab-separated clipboard text into lists of transaction view models, and turns clipboard
 * data into raw cell arrays. CBparser and Assignments_CBparser split the WinForms clipboard text
 * into lines and cells, check for a fixed column count, and copy cells by position into
 * properties, marking each transaction "RCUR". ParseClipboardData reads the WPF clipboard data
 * object and hands CSV or plain text to CsvHelper.
 */
using ConversionLib.ViewModel;
using AssignmentTransactions = ConversionLib.ViewModel.AssignmentsVM.Transactions;
using InstantTransactions = ConversionLib.ViewModel.InstantPaymentVM.Transactions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ResponseConverter
{
    public static class ClipboardHelper
    {
        public delegate string[] ParseFormat(string value);

        /// <summary>
        /// Builds one instant-payment transaction per non-empty line. The first line whose cell
        /// count is not 4 throws, so no partial list is ever returned.
        /// </summary>
        static public List<InstantTransactions> CBparser()
        {
            List<InstantTransactions> items = new List<InstantTransactions>();

            // RemoveEmptyEntries drops blank lines, so a trailing newline does not create an empty
            // row that would fail the column check. An empty clipboard yields an empty list.
            List<String> rows = Clipboard.GetText().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList();

            foreach (var item in rows)
            {
                InstantTransactions tr = new InstantTransactions();

                // StringSplitOptions.None keeps empty cells, so "10\t\tName\tReason" still counts
                // as 4 cells, with an empty second value.
                string[] cells = item.Split(new string[] { "\t" }, StringSplitOptions.None);
                if (cells.Length != 4)
                {
                    throw new Exception($"Το πλήθος κολονών που επιλέξατε πρέπει να είναι ακριβώς 4 και με την εξής σειρά: Ποσό, Κωδ.Αναφ.Ανάθεσης, Επωνυμία Εντολέα, Αιτιολογία.)");

                }
                tr.Amount = cells[0];
                tr.AFM = cells[1];
                tr.MandatorName = cells[2];
                tr.Reason = cells[3];
                tr.SequenceType = "RCUR";
                
               
                items.Add(tr);
            }
            return items;
        }

        static public List<AssignmentTransactions> Assignments_CBparser()
        {
            List<AssignmentTransactions> items = new List<AssignmentTransactions>();

            List<String> rows = Clipboard.GetText().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList();

            foreach (var item in rows)
            {
                AssignmentTransactions tr = new AssignmentTransactions();

                string[] cells = item.Split(new string[] { "\t" }, StringSplitOptions.None);
                // A blank last column still yields a fifth, empty cell, which is why the message
                // allows that column to be entirely empty.
                if(cells.Length != 5)
                {
                    throw new Exception($"Το πλήθος κολονών που επιλέξατε πρέπει να είναι ακριβώς 5 και με την εξής σειρά: Κωδ.Αναφ.Ανάθεσης, Λογαριασμός Χρέωσης, Επωνυμία Εντολέα, Ημ/νία Υπογραφής, ΑΦΜ Εντολέα. Η κολώνα ΑΦΜ Εντολέα μπορεί να είναι εντελώς κενή");
                }
                tr.RefCd = cells[0];
                tr.DebitAccount = cells[1];
                tr.MandatorName = cells[2];
                // An empty signing date falls back to today's date in day/month/year form with
                // two-digit day and month. Invariant culture keeps the separators as slashes.
                tr.SigningDate = !string.IsNullOrEmpty(cells[3]) ? cells[3] : DateTime.Now.Date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                tr.AFM = cells[4];
                tr.SequenceType = "RCUR";


                items.Add(tr);
            }
            return items;
        }

        public static List<string[]> ParseClipboardData()
        {
            List<string[]> rows = new List<string[]>();
            // Uses the WPF clipboard rather than the WinForms one above. A null data object
            // returns an empty list.
            var dataObject = System.Windows.Clipboard.GetDataObject();
            if (dataObject == null)
                return rows;



            // weird: Clipboard.ContainsText (et. al.) causes the following exception:
            // System.Runtime.InteropServices.ExternalException was unhandled
            //   ErrorCode=-2147221040  Message="OpenClipboard Failed (Exception from HRESULT: 0x800401D0 (CLIPBRD_E_CANT_OPEN))."
            var formats = dataObject.GetFormats();
            // CSV data is preferred over plain text when both formats are offered. Lines for which
            // the CSV parser returns null are skipped.
            if (formats.Contains(System.Windows.DataFormats.CommaSeparatedValue))
            {
                foreach (var line in ((string)dataObject.GetData(System.Windows.DataFormats.CommaSeparatedValue)).Split(new[] { "\r\n" }, StringSplitOptions.None))
                {
                    var cells = CsvHelper.ParseLineCommaSeparated(line);
                    if (cells != null)
                        rows.Add(cells);
                }
            }
            else if (formats.Contains(System.Windows.DataFormats.Text))
            {
                rows = CsvHelper.ParseText((string)dataObject.GetData(System.Windows.DataFormats.Text));
            }
            return rows;
        }
    }
}

/*
 * Hosts an editor for a two-field header plus a list of transaction rows, checks them after each
 * edit and converts them to files in a chosen folder on a background worker. On load it builds the
 * view model, restores the last header settings and today's run counter from files beside the
 * executable, and hooks row renumbering to list changes. On an accepted close it removes those
 * hooks and writes the header settings back. Most edit events call Report, which rewrites the
 * console and sets HasNoError. The whole view model, rows included, can also be saved to or loaded
 * from any file as XML.
 */
using System;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using Microsoft.Windows.Controls;
using ConversionLib;
using ConversionLib.InputForRenvarex_Debit_;
using ConversionLib.ViewModel;

namespace AssignmentsEditor
{
    /// <summary>
    /// Interaction logic for AssignmentsForm.xaml
    /// </summary>
    public partial class AssignmentsForm : Window
    {
        /// <summary>
        /// Created in Window_Loaded. DataContext is the window itself, so bindings reach the view
        /// model through VM.
        /// </summary>
        AssignmentsVM _vm;

        public AssignmentsVM VM
        {
            get { return _vm; }
            set { _vm = value; }
        }

        /// <summary>
        /// Folder of the executing assembly, turned from a CodeBase URI into a local path; both
        /// settings files live here.
        /// </summary>
        string exePath = new Uri(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase)).LocalPath;
        /// <summary>
        /// Run counts keyed by date as yyyyMMdd text. LoadRunnerStats fills it, each conversion
        /// increments today's entry, and PersistRunnerStats prunes and saves it.
        /// </summary>
        Dictionary<string, int> _runnerStats = new Dictionary<string, int>();
        /// <summary>
        /// The view model receives this validator in Window_Loaded, and Report asks it for the
        /// message text of each error code.
        /// </summary>
        AbstractVMvalidator _validator = new BasicValidator();
        ResponseConverter.EventViewerHelper _evh = new ResponseConverter.EventViewerHelper();

        public AssignmentsForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Order matters. The view model and its Header must exist before LoadRunnerStats sets
        /// FileCounter and LoadHeaderData copies saved values in. The CollectionChanged hook is
        /// added last, so the Clear inside LoadHeaderData does not trigger renumbering.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Shows and logs any exception left unhandled in the app domain; Window_Close
                // removes this handler again.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                _vm = new AssignmentsVM(_validator);
                _vm.Hdr = new AssignmentsVM.Header();
                LoadRunnerStats();
                LoadHeaderData();
                DataContext = this;
                VM.TransList.CollectionChanged += new NotifyCollectionChangedEventHandler(ReindexTransactions);
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }

        /// <summary>
        /// With no unsaved changes the window closes at once. Otherwise the confirmation dialog
        /// decides: only a result of true lets it close, and any other answer sets e.Cancel to keep
        /// the window open.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!VM.IsModified)
            {
                Window_Close(sender, e);
                return;
            }
            else
            {
                DebitsEditor.ConfirmClose cc = new DebitsEditor.ConfirmClose();
                if (cc.ShowDialog().Value == true)
                {
                    Window_Close(sender, e);
                    return;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Cleanup for an accepted close: removes the handlers added in Window_Loaded and saves the
        /// header settings. A new delegate instance can remove the old one because delegates
        /// compare equal by target and method.
        /// </summary>
        private void Window_Close(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                VM.TransList.CollectionChanged -= new NotifyCollectionChangedEventHandler(ReindexTransactions);
                PersistHeaderData();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }

        /// <summary>
        /// Runs on every add, remove, move or clear of TransList. Each row gets its 1-based
        /// position, so the third row gets RecordPosition 3, which Report uses to label its
        /// messages. Validation then runs again.
        /// </summary>
        private void ReindexTransactions(object sender, NotifyCollectionChangedEventArgs eArgs)
        {
            try
            {
                if (sender == null)
                {
                    throw new Exception("The re-indexing of the observable collection failed");
                }
                else
                {
                    foreach (var tx in VM.TransList)
                    {
                        tx.RecordPosition = VM.TransList.IndexOf(tx) + 1;
                    }

                    // Report returns true when it found errors, so HasNoError stores the negation.
                    VM.HasNoError = !Report();
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }

        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
        }

        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            MessageBox.Show(e.ExceptionObject.ToString(), "Συνέβη το παρακάτω σφάλμα");
            _evh.WriteToEventViewer((Exception)(e.ExceptionObject), "Application");
        }

        /// <summary>
        /// Writes the view model's serializable state as XML, replacing any earlier content of the
        /// file. LoadUserData reads back the header codes, the rows and the AFM flag from such a
        /// file.
        /// </summary>
        private void PersistUserData(string filePath)
        {
            XmlSerializer xs = new XmlSerializer(typeof(AssignmentsVM));

            using (StreamWriter wr = new StreamWriter(filePath, false))// append is false
            {
                xs.Serialize(wr, VM);
            }
        }

        /// <summary>
        /// Restores only the AFM check flag and the two header codes from the file
        /// PersistHeaderData writes, and empties TransList, so no rows come back. If the file is
        /// missing, it only writes a note to the console.
        /// </summary>
        private void LoadHeaderData()
        {
            String storageLocation = System.IO.Path.Combine(exePath, @"assignmentsHeaderdata");
            if (File.Exists(storageLocation))
            {
                XmlSerializer xs = new XmlSerializer(typeof(AssignmentsVM));
                using (StreamReader rdr = new StreamReader(storageLocation))
                {
                    var persistedData = (AssignmentsVM)xs.Deserialize(rdr);
                    VM.EnableAFMcheck = persistedData.EnableAFMcheck;
                    VM.Hdr.OrgCd = persistedData.Hdr.OrgCd;
                    VM.Hdr.ProductCd = persistedData.Hdr.ProductCd;
                    VM.TransList.Clear();
                }

                DataContext = this;
                txtConsole.AppendText(string.Format("{0} - Οι ρυθμίσεις τελευταίας χρήσης φορτώθηκαν επιτυχώς.{1}", DateTime.Now, Environment.NewLine));
            }
            else
            {
                txtConsole.AppendText(string.Format("{0} - Δεν βρέθηκαν ρυθμίσεις τελευταίας χρήσης, ωστόσο κατά το κλείσιμο του editor πάντα αποθηκεύονται οι τρέχουσες.{1}", DateTime.Now, Environment.NewLine));
            }
        }

        /// <summary>
        /// Copies just the flag and the two header codes into a fresh view model, so the rows of
        /// the live one are not written. The file is overwritten on every close.
        /// </summary>
        private void PersistHeaderData()
        {
            String storageLocation = System.IO.Path.Combine(exePath, @"assignmentsHeaderdata");

            XmlSerializer xs = new XmlSerializer(typeof(AssignmentsVM));

            AssignmentsVM persistedVM = new AssignmentsVM();
            persistedVM.EnableAFMcheck = VM.EnableAFMcheck;
            persistedVM.Hdr = new AssignmentsVM.Header();
            persistedVM.Hdr.OrgCd = VM.Hdr.OrgCd;
            persistedVM.Hdr.ProductCd = VM.Hdr.ProductCd;

            using (StreamWriter stream = new StreamWriter(storageLocation, false))// append is false
            {
                xs.Serialize(stream, persistedVM);
            }
        }
        /// <summary>
        /// On first run, creates the stats file with today set to 0. It then loads the file and
        /// adds today's key if missing, so the indexer below cannot throw, and FileCounter shows
        /// today's count. A key added here reaches disk only later, through PersistRunnerStats.
        /// </summary>
        private void LoadRunnerStats()
        {
            String runnerPath = System.IO.Path.Combine(exePath, @"assignmentsRunnerStats");
            if (!File.Exists(runnerPath))
            {
                Dictionary<string, int> initialStats = new Dictionary<string, int>();
                initialStats.Add(DateTime.Now.Date.ToString("yyyyMMdd"), 0);

                RunnerStats.Serialize(runnerPath, initialStats);
            }

            _runnerStats = RunnerStats.Deserialize(runnerPath);

            if (!_runnerStats.ContainsKey(DateTime.Now.Date.ToString("yyyyMMdd")))
            {
                _runnerStats.Add(DateTime.Now.Date.ToString("yyyyMMdd"), 0);
            }

            VM.FileCounter = _runnerStats[DateTime.Now.Date.ToString("yyyyMMdd")];
        }

        /// <summary>
        /// Drops entries more than 30 days old before saving. A key exactly 30 days old survives
        /// because the test is strict. The key list is copied first because removing from a
        /// Dictionary while enumerating it throws. A key that fails to parse leaves timestamp at
        /// DateTime.MinValue, so it is removed too.
        /// </summary>
        private void PersistRunnerStats()
        {
            var provider = System.Globalization.CultureInfo.InvariantCulture;
            DateTime timestamp;
            DateTime today = DateTime.Now.Date;
            foreach (var key in new List<string>(_runnerStats.Keys))
            {
                DateTime.TryParseExact(key, "yyyyMMdd", provider, System.Globalization.DateTimeStyles.None, out timestamp);
                if (timestamp < today.AddDays(-30))
                {
                    _runnerStats.Remove(key);
                }
            }

            RunnerStats.Serialize(System.IO.Path.Combine(exePath, @"assignmentsRunnerStats"), _runnerStats);
        }

        /// <summary>
        /// Replaces the header codes, rows and AFM flag with the contents of a file from
        /// PersistUserData; a missing path does nothing. Rows are added one at a time, so
        /// ReindexTransactions renumbers and revalidates on the Clear and after every Add.
        /// </summary>
        private void LoadUserData(string filePath)
        {
            if (File.Exists(filePath))
            {
                XmlSerializer xs = new XmlSerializer(typeof(AssignmentsVM));
                using (StreamReader rdr = new StreamReader(filePath))
                {
                    var persistedData = (AssignmentsVM)xs.Deserialize(rdr);
                    VM.Hdr.OrgCd = persistedData.Hdr.OrgCd;
                    VM.Hdr.ProductCd = persistedData.Hdr.ProductCd;
                    VM.TransList.Clear();
                    foreach (var item in persistedData.TransList)
                    {
                        VM.TransList.Add(item);
                    }
                    VM.EnableAFMcheck = persistedData.EnableAFMcheck;
                }

                DataContext = this;
                txtConsole.AppendText(string.Format("{0} - Οι ρυθμίσεις επιλεγμένης χρήσης φορτώθηκαν επιτυχώς.{1}", DateTime.Now, Environment.NewLine));
            }
        }

        /// <summary>
        /// Asks for an output folder, raises today's run counter, starts the conversion on a worker
        /// with the live view model, then saves the counter. Cancelling the folder dialog changes
        /// nothing.
        /// </summary>
        private void btnConvert_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    DateTime currentDate = DateTime.Now.Date;
                    // CurrentDate only moves forward; a date equal to or earlier than the stored
                    // one leaves it unchanged.
                    if (currentDate > VM.CurrentDate)
                    {
                        VM.CurrentDate = currentDate;
                    }

                    // Today's key can be missing if the date has changed since the window loaded.
                    // For example, a count of 2 becomes 3 and FileCounter shows 3.
                    if (!_runnerStats.ContainsKey(DateTime.Now.Date.ToString("yyyyMMdd")))
                    {
                        _runnerStats.Add(DateTime.Now.Date.ToString("yyyyMMdd"), 0);
                    }
                    _runnerStats[DateTime.Now.Date.ToString("yyyyMMdd")] += 1;
                    VM.FileCounter = _runnerStats[DateTime.Now.Date.ToString("yyyyMMdd")];

                    VM.FilePathOutput = dialog.SelectedPath;
                    BackgroundWorker runner = new BackgroundWorker();
                    runner.WorkerReportsProgress = true;
                    runner.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
                    runner.DoWork += new DoWorkEventHandler(worker_DoWork_EditorToXml);
                    // The live view model is handed to the worker, so its rows can't be edited,
                    // pasted, deleted or loaded until the conversion has finished.
                    gridTx.IsEnabled = false;
                    btnLoad.IsEnabled = false;
                    // RunWorkerCompleted is raised whether the work succeeded or not, so the grid
                    // and the load button are always re-enabled.
                    runner.RunWorkerCompleted += (s, a) => { gridTx.IsEnabled = true; btnLoad.IsEnabled = true; };
                    runner.RunWorkerAsync(VM); //Pass in the current VM that has data bound to the UI.

                    // Runs right after the worker starts, without waiting for it. The counter is
                    // saved even if the conversion later fails; the changes are marked as saved
                    // only when it succeeds.
                    PersistRunnerStats();
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }

        }

        /// <summary>
        /// Serves both the worker's ProgressChanged event and the converter's ReportProgress event,
        /// which can be raised on the worker thread. Dispatcher.Invoke moves the progress bar
        /// update onto the UI thread.
        /// </summary>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() => { pbStatus.Value = e.ProgressPercentage; }), new object[0]);
        }

        /// <summary>
        /// Runs on a worker thread, so every control access goes through Dispatcher.Invoke. It logs
        /// the start, shows the bar at 0 and runs the converter on the passed view model and
        /// folder. Then it marks the data saved, logs completion, scrolls the console to its end
        /// and hides the bar. If the converter throws, the later steps are skipped and the bar
        /// stays visible.
        /// </summary>
        private void worker_DoWork_EditorToXml(object sender, DoWorkEventArgs e)
        {
            try
            {
                AssignmentsVM arg = (AssignmentsVM)(e.Argument);

                this.Dispatcher.Invoke(new Action(() => { this.txtConsole.Text += string.Format("{0}{1} - Η διαδικασία άρχισε.", Environment.NewLine, String.Format("{0:T}", DateTime.Now)); }), new object[0]);
                (sender as BackgroundWorker).ReportProgress(0);
                this.Dispatcher.Invoke(new Action(() => { this.pbStatus.Visibility = System.Windows.Visibility.Visible; }), new object[0]);

                ConversionLib.InputForRenvarex_Debit_.EditorAgricultural assignmentsRunner = new EditorAgricultural();
                // Routes the converter's own progress reports into the handler that drives
                // pbStatus.
                assignmentsRunner.ReportProgress += new EventHandler<ProgressChangedEventArgs>(this.worker_ProgressChanged);

                this.Dispatcher.Invoke(new Action(() => { this.txtConsole.AppendText(string.Format("{0}{1} - Επεξεργασία εγγραφών & δημιουργία αρχείων.", Environment.NewLine, String.Format("{0:T}", DateTime.Now))); }), new object[0]);
                assignmentsRunner.GenerateAssignmentsXML(arg.FilePathOutput, arg);
                this.Dispatcher.Invoke(new Action(() => { EditIsModified(false); }), new object[0]);
                this.Dispatcher.Invoke(new Action(() => { this.txtConsole.AppendText(string.Format("{0}{1} - Η διαδικασία ολοκληρώθηκε.{0}", Environment.NewLine, String.Format("{0:T}", DateTime.Now))); }), new object[0]);

                this.Dispatcher.Invoke(new Action(() => { this.txtConsole.Focus(); this.txtConsole.CaretIndex = this.txtConsole.Text.Length; this.txtConsole.ScrollToEnd(); }), new object[0]);
                this.Dispatcher.Invoke(new Action(() => { this.pbStatus.Visibility = System.Windows.Visibility.Hidden; }), new object[0]);
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }

        }

        private void txtConsole_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// While the selected row is being edited, every key passes through untouched. Otherwise
        /// Delete asks for confirmation, and answering No marks the key handled so the grid does
        /// not delete. If the selected row has no generated container, Delete is not intercepted.
        /// Ctrl+V appends parsed clipboard rows whether or not a row is selected.
        /// </summary>
        private void gridTx_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Microsoft.Windows.Controls.DataGrid grid = sender as Microsoft.Windows.Controls.DataGrid;
                if (null != grid && grid.SelectedIndex != -1)
                {
                    Microsoft.Windows.Controls.DataGridRow r = (Microsoft.Windows.Controls.DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(grid.SelectedIndex);
                    if (r != null)
                    {
                        if (r.IsEditing) return;

                        if (e.Key == Key.Delete)
                        {
                            if (!r.IsEditing)
                            {
                                MessageBoxResult res = MessageBox.Show("Είστε σίγουρος/η ότι θέλετε να σβήσετε τις επιλεγμένες εγγραφές;", "Διαγραφή", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                                e.Handled = (res == MessageBoxResult.No);
                            }
                        }
                    }

                    if (e.Key == Key.V && Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        AppendClipBoardRecords();
                    }
                }
                else
                {
                    if (e.Key == Key.V && Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        AppendClipBoardRecords();
                    }
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
                // Marking the key handled after a failure keeps the grid from acting on it.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Each parsed row is added separately, so ReindexTransactions renumbers and revalidates
        /// after every one.
        /// </summary>
        void AppendClipBoardRecords()
        {
            foreach (var tx in ResponseConverter.ClipboardHelper.Assignments_CBparser())
            {
                VM.TransList.Add(tx);
            }
        }

        /// <summary>
        /// Rebuilds the console text from scratch, replacing earlier log lines, with a header
        /// section and a rows section. Each section shows OK or lists the validator's messages.
        /// Returns true if any check failed. Besides the per-field flags, an empty list or more
        /// than 1000 rows also counts as an error. Row messages start with the position, such as
        /// "#3:".
        /// </summary>
        protected bool Report()
        {
            bool hasError = false;

            StringBuilder hdrErr = new StringBuilder(string.Format("{0} Έλεγχος ορθότητας: {1}", DateTime.Now, Environment.NewLine));
            StringBuilder errorMessage = new StringBuilder();

            if (VM.Hdr.HasErrorOrgCd)
            {
                errorMessage.Append(string.Format("{0}{1}", _validator.ErrorMessage(AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.OrgCd), Environment.NewLine));
                hasError = true;
            }

            if (VM.Hdr.HasErrorProductCd)
            {
                errorMessage.Append(string.Format("{0}{1}", _validator.ErrorMessage(AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.Product), Environment.NewLine));
                hasError = true;
            }

            string hdrErrCond = errorMessage.ToString();
            hdrErr.Append(string.Format("<- Επικεφαλίδα -> {0}{1}", string.IsNullOrEmpty(hdrErrCond) ? "OK" : string.Format("{1}{0}", hdrErrCond, Environment.NewLine), Environment.NewLine)).ToString();

            StringBuilder txErr = new StringBuilder();
            if (VM.TransList.Count == 0)
            {
                txErr.Append("Δεν βρέθηκαν εγγραφές προς μετατροπή.");
                hasError = true;
            }
            else
            {
                // 1001 rows is an error; exactly 1000 is allowed.
                if (VM.TransList.Count > 1000)
                {
                    txErr.Append("Το μέγιστο επιτρεπόμενο πλήθος συναλλαγών είναι 1000.\n");
                    hasError = true;
                }

                foreach (var tx in VM.TransList)
                {
                    if (tx.HasErrorRefCd)
                    {
                        AbstractVMvalidator.ValidationEventArgs.ErrorCdVals msgArg;
                        // With the AFM check on, a bad reference code gets the AFM-specific
                        // message instead of the plain one.
                        if (VM.EnableAFMcheck)
                            msgArg = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.RefCdAFM;
                        else
                            msgArg = AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.RefCd;

                        txErr.Append(string.Format("#{0}:{1}{2}", tx.RecordPosition, _validator.ErrorMessage(msgArg), Environment.NewLine));
                        hasError = true;
                    }

                    #region HasErrorXXXX fields
                    if (tx.HasErrorDebitAccount)
                    {
                        txErr.Append(string.Format("#{0}:{1}{2}", tx.RecordPosition, _validator.ErrorMessage(AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.DebitAccount), Environment.NewLine));
                        hasError = true;
                    }
                    if (tx.HasErrorMandatorName)
                    {
                        txErr.Append(string.Format("#{0}:{1}{2}", tx.RecordPosition, _validator.ErrorMessage(AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.MandatorName), Environment.NewLine));
                        hasError = true;
                    }
                    if (tx.HasErrorSigningDate)
                    {
                        txErr.Append(string.Format("#{0}:{1}{2}", tx.RecordPosition, _validator.ErrorMessage(AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.SigningDate), Environment.NewLine));
                        hasError = true;
                    }
                    if (tx.HasErrorAFM)
                    {
                        txErr.Append(string.Format("#{0}:{1}{2}", tx.RecordPosition, _validator.ErrorMessage(AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.AFM), Environment.NewLine));
                        hasError = true;
                    }
                    #endregion
                }
            }

            string txErrCond = txErr.ToString();
            txtConsole.Text = hdrErr.Append(string.Format("<- Αναλυτικές εγγραφές -> {0}{1}", string.IsNullOrEmpty(txErrCond) ? "OK" : string.Format("{1}{0}", txErrCond.ToString(), Environment.NewLine), Environment.NewLine)).ToString();

            return hasError;
        }

        /// <summary>
        /// Every move to another cell marks the data modified, even without a value change, and
        /// validates again.
        /// </summary>
        private void gridTx_CurrentCellChanged(object sender, EventArgs e)
        {
            try
            {
                EditIsModified(true);
                VM.HasNoError = !Report();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }

        private void txtValidations_TextChanged(object sender, TextChangedEventArgs e)
        {
            VM.HasNoError = !Report();
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                VM.HasNoError = !Report();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }

        private void gridTx_RowEditEnding(object sender, Microsoft.Windows.Controls.DataGridRowEditEndingEventArgs e)
        {
            try
            {
                EditIsModified(true);
                VM.HasNoError = !Report();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }

        /// <summary>
        /// Freshly loaded data counts as unmodified, so closing right afterwards needs no
        /// confirmation.
        /// </summary>
        private void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = "All files (*.*)|*.*";
                if (ofd.ShowDialog() == true)
                {
                    LoadUserData(ofd.FileName);
                    EditIsModified(false);
                    VM.HasNoError = !Report();
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }

        /// <summary>
        /// After a successful save the data counts as unmodified, so Window_Closing will not ask
        /// for confirmation.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveFileDialog ofd = new SaveFileDialog();
                ofd.Filter = "All files (*.*)|*.*";
                if (ofd.ShowDialog() == true)
                {
                    PersistUserData(ofd.FileName);
                    EditIsModified(false);
                    VM.HasNoError = !Report();
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                VM.HasNoError = !Report();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }

        /// <summary>
        /// The only place that sets IsModified, the flag Window_Closing checks.
        /// </summary>
        void EditIsModified(bool isModified)
        {
            VM.IsModified = isModified;
        }

        /// <summary>
        /// Clears the modified flag once the window first renders, so anything flagged during
        /// loading is not treated as an unsaved user change.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            EditIsModified(false);
        }
    }
}

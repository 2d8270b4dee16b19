/*
 * A WPF window where payment transactions are typed or pasted into a grid under a header of
 * organisation fields. The rows are validated, saved to or loaded from XML drafts, and handed to
 * EditorAgricultural, which generates XML in a folder the user picks. Edits, pastes, loads and
 * saves rerun Report, which rewrites the console with a validation summary and sets VM.HasNoError.
 * Two files beside the executable carry state across runs: headerdata keeps the header fields
 * between sessions, and runnerstats counts conversions per day, which becomes VM.FileCounter.
 * Window_Loaded must build the view model before anything touches VM, and Window_Close removes its
 * event subscriptions and saves the header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ConversionLib;
using ConversionLib.ViewModel;
using System.IO;
using System.ComponentModel;
using System.Xml.Serialization;
using ConversionLib.InputForRenvarex_Debit_;
using System.Globalization;
using System.Reflection;

namespace ResponseConverter {
    /// <summary>
    /// Interaction logic for ManualEntryForm.xaml
    /// </summary>
    public partial class ManualEntryForm : Window {
        /// <summary>
        /// The one view model behind the window, reached through the VM property. It is created in
        /// Window_Loaded, so VM is null before that handler has run.
        /// </summary>
        private InstantPaymentVM _vm;
        /// <summary>
        /// Shared by the view models this form builds and by Report, which asks it for the message
        /// text of each error code.
        /// </summary>
        private AbstractVMvalidator _validator;
        private EventViewerHelper _evh;
        /// <summary>
        /// Bindings reach the data through this property, because Window_Loaded sets the
        /// DataContext to the window itself. The setter only stores the value and raises no change
        /// notification.
        /// </summary>
        public InstantPaymentVM VM {
            get {
                return _vm;
            }
            set {
                _vm = value;
            }
        }
        /// <summary>
        /// CodeBase is a file URI, so the directory part is turned back into a local path through
        /// Uri.LocalPath. The headerdata and runnerstats files are read and written in this folder.
        /// </summary>
        private String exePath = new Uri(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase)).LocalPath;
        /// <summary>
        /// Maps a day key in yyyyMMdd form to the number of conversions started on that day.
        /// </summary>
        Dictionary<String, int> _runnerStats = new Dictionary<string, int>();

        private InstantPaymentVM SetupMockVM() {
            return new InstantPaymentVM(_validator) { Hdr = new InstantPaymentVM.Header() };
        }
        /// <summary>
        /// Only the validator and the event-log helper are created here. The view model waits for
        /// Window_Loaded, after InitializeComponent has built the controls that loading writes to.
        /// </summary>
        public ManualEntryForm() {
            _validator = new BasicValidator();
            _evh = new EventViewerHelper();
            InitializeComponent();
            
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            try {
                AppDomain currentDomain = AppDomain.CurrentDomain;
                // Any exception that reaches the application domain unhandled is shown and logged
                // from now on. The matching removal is in Window_Close.
                currentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                _vm = new InstantPaymentVM(_validator);
                _vm.Hdr = new InstantPaymentVM.Header();
                // Both loads need _vm to exist first, since they write FileCounter, the header
                // fields and the console.
                LoadRunnerStats();
                LoadHeaderData();
                
                // Set after loading, so the bindings pick up the loaded values through VM.
                this.DataContext = this;
                // Subscribed only now, so the Clear inside LoadHeaderData above does not run
                // ReindexTransactions. From here on every add, remove or clear renumbers the rows
                // and reruns Report.
                VM.TransList.CollectionChanged += ReindexTransactions;
            } catch (Exception x) {
                // The same pattern recurs in the handlers of this window: the message is shown in
                // a dialog, the exception is written to the Application event log, and the window
                // stays open.
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e) {
            // With no unsaved changes the window closes at once. Otherwise the ConfirmClose dialog
            // decides, and a false result cancels the close.
            if (!VM.IsModified) {
                Window_Close(sender, e);
                return;
            }
            DebitsEditor.ConfirmClose confClose = new DebitsEditor.ConfirmClose();
            if (confClose.ShowDialog().Value) { Window_Close(sender, e); return; }
            e.Cancel = true;
            
        }
        /// <summary>
        /// Runs only when the close goes ahead. The header is saved on every close, even when the
        /// draft rows were never saved, so the organisation fields come back next time.
        /// </summary>
        private void Window_Close(object sender, CancelEventArgs e) {
            
            try {
                AppDomain currentDomain = AppDomain.CurrentDomain;
                // Removing a newly created delegate works because delegates compare equal by
                // target and method.
                currentDomain.UnhandledException -= new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                VM.TransList.CollectionChanged -= ReindexTransactions;
                PersistHeaderData();
            } catch (Exception x) {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }

        }

        /// <summary>
        /// Gives each row its 1-based position, the number Report prints after '#'. For example,
        /// after deleting the first of three rows, the remaining two become 1 and 2. Validation
        /// then reruns on the renumbered list.
        /// </summary>
        private void ReindexTransactions(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eArgs) {
            try {
                if (sender == null) { throw new Exception("The re-indexing of the observable collection failed"); }
                foreach (InstantPaymentVM.Transactions entry in VM.TransList) {
                    entry.RecordPosition = VM.TransList.IndexOf(entry) + 1;
                }
                VM.HasNoError = !Report();
            } catch (Exception x) {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }

        /// <summary>
        /// Shows the full exception text, stack trace included, before logging it.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender,
        UnhandledExceptionEventArgs e) {
            MessageBox.Show(e.ExceptionObject.ToString(), "Συνέβη το παρακάτω σφάλμα");
            _evh.WriteToEventViewer((Exception)e.ExceptionObject, "Application");
        }
        // Find the TextBox inside the template and set foreground and text
        protected override void OnRender(DrawingContext drawingContext) {
            base.OnRender(drawingContext);
            // Runs on every render pass, so the watermark text is applied again each time the
            // window renders.
            ChangeDatePickerDefaultText();
        }
        private void ChangeDatePickerDefaultText() {
            // The toolkit DatePicker keeps its text box in a private field, so the field is read
            // by reflection. If the field is not found or not yet set, nothing is changed.
            FieldInfo info = typeof(Microsoft.Windows.Controls.DatePicker).GetField("_textBox", BindingFlags.NonPublic | BindingFlags.Instance);
            if (info != null) {
                
                Microsoft.Windows.Controls.Primitives.DatePickerTextBox textBox = (Microsoft.Windows.Controls.Primitives.DatePickerTextBox)info.GetValue(txtDueDate);
                if (textBox != null) {
                    // if the date is set, show it
                    if (VM != null && VM.Hdr != null && VM.Hdr.DueDate != null) {
                    } else {
                        // else, show the watermark
                        ContentControl watermark = textBox.Template.FindName("PART_Watermark", textBox) as ContentControl;
                        // The watermark is looked up by its template part name. If the template
                        // has no such part, the text box is left as it is.
                        if (watermark != null) {
                            watermark.Foreground = new SolidColorBrush(Colors.Gray);
                            watermark.Content = "Επιλέξτε ημ/νία";
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes the whole view model, including the header, the due date and every row, and
        /// overwrites any file at filePath. LoadUserData reads this format back.
        /// </summary>
        private void PersistUserData(String filePath) {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(InstantPaymentVM)); // list of transaction entries cannot be serialized unless an explicit type is given.
            using (StreamWriter writer = new StreamWriter(filePath, false /* file created from scratch (not apppended) */)) {
                xmlSerializer.Serialize(writer, VM);
            }
        }
        /// <summary>
        /// Restores only the header fields and the AFM check flag from the last session. The due
        /// date is cleared and the rows emptied, so a session starts with no date and no rows. A
        /// missing file just adds a note to the console.
        /// </summary>
        private void LoadHeaderData() {
            String filePath = Path.Combine(exePath, "headerdata");
            if (File.Exists(filePath)) {
                XmlSerializer serializer = new XmlSerializer(typeof(InstantPaymentVM));
                using (StreamReader reader = new StreamReader(filePath)) {
                    InstantPaymentVM savedVM = (InstantPaymentVM)serializer.Deserialize(reader);
                    VM.EnableAFMcheck = savedVM.EnableAFMcheck;
                    VM.Hdr.OrgCd = savedVM.Hdr.OrgCd;
                    VM.Hdr.OrgName = savedVM.Hdr.OrgName;
                    VM.Hdr.OrgAccount = savedVM.Hdr.OrgAccount;
                    VM.Hdr.ProductCd = savedVM.Hdr.ProductCd;
                    VM.Hdr.DueDate = null;
                    VM.TransList.Clear();
                }
                this.DataContext = this;
                txtConsole.AppendText(String.Format("{0} - Οι ρυθμίσεις τελευταίας χρήσης φορτώθηκαν επιτυχώς.{1}", DateTime.Now, Environment.NewLine));
            } else {
                txtConsole.AppendText(String.Format("{0} - Δεν βρέθηκαν ρυθμίσεις τελευταίας χρήσης, ωστόσο κατά το κλείσιμο του editor πάντα αποθηκεύονται οι τρέχουσες.{1}", DateTime.Now, Environment.NewLine));
            }
            
        }
        /// <summary>
        /// Saves a fresh view model that holds just the header fields and the flag, with no due
        /// date and no rows, to the headerdata file that LoadHeaderData reads.
        /// </summary>
        private void PersistHeaderData() {
            String filePath = Path.Combine(exePath, "headerdata");
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(InstantPaymentVM));
            InstantPaymentVM containerVM = new InstantPaymentVM() {
                EnableAFMcheck = VM.EnableAFMcheck,
                Hdr = new InstantPaymentVM.Header() {
                    OrgCd = VM.Hdr.OrgCd,
                    OrgName = VM.Hdr.OrgName,
                    OrgAccount = VM.Hdr.OrgAccount,
                    ProductCd = VM.Hdr.ProductCd,
                    DueDate = null,
                }
            };
            using (StreamWriter writer = new StreamWriter(filePath, false /* file created from scratch (not apppended) */)) {
                xmlSerializer.Serialize(writer, containerVM);
            }
        }
        /// <summary>
        /// Reads the per-day conversion counts, creating the file when it does not exist. It then
        /// makes sure today has an entry and copies its count into VM.FileCounter. With a count of
        /// 4 for yesterday and nothing for today, today is added at 0 and FileCounter becomes 0.
        /// </summary>
        private void LoadRunnerStats() {
            
            String filePath = Path.Combine(exePath, "runnerstats");
            
            if (!File.Exists(filePath)) {
                // A new file starts with a single entry, today's key, at zero.
                _runnerStats = new Dictionary<string, int>() { { DateTime.Now.Date.ToString("yyyyMMdd"),0 } };
                RunnerStats.Serialize(filePath, _runnerStats);
            }
            _runnerStats = RunnerStats.Deserialize(filePath);
            if (!_runnerStats.ContainsKey(DateTime.Now.Date.ToString("yyyyMMdd")))
            { _runnerStats.Add(DateTime.Now.Date.ToString("yyyyMMdd"),0 ); }
            VM.FileCounter=_runnerStats[DateTime.Now.Date.ToString("yyyyMMdd")];
        }
        private void PersistRunnerStats() {
            // 1. Clean up stats so that only the last31days are kept
            CultureInfo provider = CultureInfo.InvariantCulture;
            DateTime parsedFile, currentDt = DateTime.Now.Date;
            // ToList copies the keys, so entries can be removed from the dictionary while looping.
            foreach (String fileDt in _runnerStats.Keys.ToList()) {
                // A key dated before today minus 30 days is dropped, so today and the 30 days
                // before it survive, 31 in all. A key that fails to parse leaves parsedFile at
                // DateTime.MinValue and is dropped as well.
                DateTime.TryParseExact(fileDt, "yyyyMMdd", provider, DateTimeStyles.None,out parsedFile);
                if (parsedFile < currentDt.AddDays(-30)) { _runnerStats.Remove(fileDt); }
            }

            // 2. Only then save    
            String filePath = Path.Combine(exePath, "runnerstats");
            RunnerStats.Serialize(filePath, _runnerStats);
        }
        /// <summary>
        /// Loads a draft saved by PersistUserData. Unlike LoadHeaderData it keeps the rows and the
        /// due date. A missing file leaves the form unchanged and writes nothing to the console.
        /// </summary>
        private void LoadUserData(String filePath) {
            if (File.Exists(filePath)) {
                XmlSerializer serializer = new XmlSerializer(typeof(InstantPaymentVM)); // list of transaction entries cannot be serialized unless an explicit type is given.
                using (StreamReader reader = new StreamReader(filePath)) {
                    InstantPaymentVM savedVM = (InstantPaymentVM)serializer.Deserialize(reader);
                    VM.Hdr.OrgCd = savedVM.Hdr.OrgCd;
                    VM.Hdr.OrgName = savedVM.Hdr.OrgName;
                    VM.Hdr.OrgAccount = savedVM.Hdr.OrgAccount;
                    VM.Hdr.ProductCd = savedVM.Hdr.ProductCd;
                    if (savedVM.Hdr.DueDate == null) {
                        VM.Hdr.DueDate = null;
                    } else {
                        // A due date in the past becomes today. A later one keeps its day with the
                        // time cut off, so a saved date of tomorrow at 14:00 loads as tomorrow at
                        // midnight.
                        if (DateTime.Now.Date > savedVM.Hdr.DueDate.Value.Date) {
                            VM.Hdr.DueDate = DateTime.Now.Date;
                        } else {
                            VM.Hdr.DueDate = savedVM.Hdr.DueDate.Value.Date;
                        }
                    }

                    VM.TransList.Clear();
                    // Each Add raises CollectionChanged, so ReindexTransactions renumbers the rows
                    // and reruns Report once per loaded row.
                    foreach (var entry in savedVM.TransList) {
                        VM.TransList.Add(entry); //  ToList(); does not trigger Notification. It should be done like this if this way. Another approach is to instantiate VM.TransList
                    }
                    VM.EnableAFMcheck = savedVM.EnableAFMcheck;
                }
                this.DataContext = this;
                txtConsole.AppendText(String.Format("{0} - Οι ρυθμίσεις επλεγμένης χρήσης φορτώθηκαν επιτυχώς.{1}", DateTime.Now, Environment.NewLine));
            }

        }
        /// <summary>
        /// Once a folder is chosen, this counts the run for today and then starts generation on a
        /// BackgroundWorker, passing the view model as the argument.
        /// </summary>
        private void btnConvert_Click(object sender, RoutedEventArgs e) {
            try {
                System.Windows.Forms.FolderBrowserDialog folderDlg = new System.Windows.Forms.FolderBrowserDialog();
                if (folderDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    // CurrentDate only ever moves forward, to today.
                    if (DateTime.Now.Date > VM.CurrentDate) { VM.CurrentDate = DateTime.Now.Date; }
                    if (!_runnerStats.ContainsKey(DateTime.Now.Date.ToString("yyyyMMdd")))
                    { _runnerStats.Add(DateTime.Now.Date.ToString("yyyyMMdd"),0 ); }
                    // The count rises before generation starts, so FileCounter already holds the
                    // new number on the view model the worker receives. With 2 runs recorded
                    // today, this run sets it to 3.
                    _runnerStats[DateTime.Now.Date.ToString("yyyyMMdd")]++;
                    VM.FileCounter=_runnerStats[DateTime.Now.Date.ToString("yyyyMMdd")];
                    VM.FilePathOutput = folderDlg.SelectedPath;
                    BackgroundWorker worker = new BackgroundWorker() { WorkerReportsProgress = true };
                    worker.ProgressChanged += worker_ProgressChanged;
                    worker.DoWork += worker_DoWork_EditorToXml;
                    // The XML is generated on a worker thread. PersistRunnerStats runs right away and
                    // does not wait for it; the modified flag is reset only when it succeeds. The rows
                    // can't be edited, pasted, deleted or loaded until it has finished.
                    gridTx.IsEnabled = false;
                    btnLoad.IsEnabled = false;
                    // RunWorkerCompleted fires on the UI thread after DoWork ends, whether or not
                    // generation threw.
                    worker.RunWorkerCompleted += (s, a) => { gridTx.IsEnabled = true; btnLoad.IsEnabled = true; };
                    worker.RunWorkerAsync(VM);
                    PersistRunnerStats();
                }
            } catch (Exception x) {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }
        /// <summary>
        /// Used both by the worker's own ProgressChanged and by EditorAgricultural's
        /// ReportProgress, which may be raised on the worker thread. Dispatcher.Invoke puts the
        /// update on the UI thread in either case.
        /// </summary>
        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            this.Dispatcher.Invoke(() => {
                pbStatus.Value = e.ProgressPercentage;
            });
        }
        /// <summary>
        /// Runs on the worker thread, so each touch of a control goes through Dispatcher.Invoke,
        /// which blocks until the UI thread has run the lambda.
        /// </summary>
        void worker_DoWork_EditorToXml(object sender, DoWorkEventArgs e) {
            try {
                // This local shadows the form's VM property. It is the same instance that was
                // passed to RunWorkerAsync; its rows are locked from the grid while this runs.
                InstantPaymentVM VM = (e.Argument as InstantPaymentVM);

                Dispatcher.Invoke(() => {
                    txtConsole.Text += String.Format("{0}{1} - Η διαδικασία άρχισε.", Environment.NewLine, String.Format("{0:T}", DateTime.Now));
                });
                (sender as BackgroundWorker).ReportProgress(0);

                Dispatcher.Invoke(() => {
                    pbStatus.Visibility = Visibility.Visible;
                });
                // Progress from the generator goes to the same handler that moves pbStatus.
                EditorAgricultural agrObj = new EditorAgricultural();
                agrObj.ReportProgress += worker_ProgressChanged;

                Dispatcher.Invoke(() => {
                    txtConsole.AppendText(String.Format("{0}{1} - Επεξεργασία εγγραφών & δημιουργία αρχείων.", Environment.NewLine, String.Format("{0:T}", DateTime.Now)));
                });
                // Output goes into the folder chosen in btnConvert_Click, which was stored on the
                // view model before the worker started.
                agrObj.GenerateXML(VM.FilePathOutput, VM);
                Dispatcher.Invoke(() => {
                    EditIsModified(false);
                });

                Dispatcher.Invoke(() => {
                    txtConsole.AppendText(String.Format("{0}{1} - Η διαδικασία ολοκληρώθηκε.{0}", Environment.NewLine, String.Format("{0:T}", DateTime.Now)));
                });
                Dispatcher.Invoke(() => {
                    // scroll to end of TextBox edit window
                    txtConsole.Focus();
                    txtConsole.CaretIndex = txtConsole.Text.Length;
                    txtConsole.ScrollToEnd();
                });
                Dispatcher.Invoke(() => {
                    pbStatus.Visibility = Visibility.Hidden;
                });
            } catch (Exception x) {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }
        private void txtConsole_KeyDown(object sender, KeyEventArgs e) {
            
        }
        /// <summary>
        /// Asks before Delete removes the selected rows. While the selected row is in edit mode the
        /// method returns at once, leaving Delete and Ctrl+V to the cell editor. Otherwise Ctrl+V
        /// appends the clipboard rows, with or without a selection.
        /// </summary>
        private void gridTx_PreviewKeyDown(object sender, KeyEventArgs e) {
            try {
                Microsoft.Windows.Controls.DataGrid dgSender = (sender as Microsoft.Windows.Controls.DataGrid);
                if (dgSender != null && dgSender.SelectedIndex != -1) {
                    // ContainerFromIndex returns null when the selected row has no generated
                    // container, for example when it is virtualised off screen. The delete prompt
                    // is then skipped.
                    Microsoft.Windows.Controls.DataGridRow row = (Microsoft.Windows.Controls.DataGridRow)dgSender.ItemContainerGenerator.ContainerFromIndex(dgSender.SelectedIndex);
                    if ( row != null ) {
                        if (row.IsEditing) {
                            return;
                        } else {
                            if (e.Key == Key.Delete && !row.IsEditing) {
                                MessageBoxResult mbResult = MessageBox.Show("Είστε σίγουρος/η ότι θέλετε να σβήσετε τις επιλεγμένες εγγραφές;", "Διαγραφή",
                                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                                // Setting Handled on No stops the grid from deleting. On Yes the
                                // grid goes on to remove the rows, and the resulting
                                // CollectionChanged renumbers the ones that remain.
                                e.Handled = (mbResult == MessageBoxResult.No);
                            }
                        }
                    }
                    if (e.Key == Key.V && Keyboard.Modifiers == ModifierKeys.Control) {

                        AppendClipBoardRecords();

                    }
                } else {
                    if (e.Key == Key.V && Keyboard.Modifiers == ModifierKeys.Control) {
                        AppendClipBoardRecords();
                    }
                }
            } catch (Exception x) {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
                e.Handled = true; // so that Delete can be used in datatables without getting spammed.
            }

        }
        /// <summary>
        /// Rows parsed by ClipboardHelper.CBparser are added one at a time. Each Add fires
        /// ReindexTransactions, so pasted rows are numbered after the existing ones and validated.
        /// </summary>
        private void AppendClipBoardRecords() {
            foreach (var entry in ClipboardHelper.CBparser()) {
                VM.TransList.Add(entry);
            }
        }
        /// <summary>
        /// Builds the validation text from the header error flags and each row's error flags,
        /// replaces the console text with it, and returns true when anything is wrong. Callers
        /// store the negation in VM.HasNoError. An empty row list counts as an error. Each of the
        /// two sections, header and rows, reads OK when it has nothing to list.
        /// </summary>
        protected Boolean Report() {
            Boolean HasErrors = false;
                
            StringBuilder validationReport = new StringBuilder(String.Format("{0} Έλεγχος ορθότητας: {1}", DateTime.Now, Environment.NewLine));
            StringBuilder hdrValidations = new StringBuilder("");
            if (VM.Hdr.HasErrorOrgCd) {
                hdrValidations.Append(String.Format("{0}{1}", _validator.ErrorMessage(AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.OrgCd), Environment.NewLine));
                HasErrors = true;
            }
            if (VM.Hdr.HasErrorOrgName) {
                hdrValidations.Append(String.Format("{0}{1}", _validator.ErrorMessage(AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.OrgName), Environment.NewLine));
                HasErrors = true;
            }
            if (VM.Hdr.HasErrorOrgAccount) {
                hdrValidations.Append(String.Format("{0}{1}", _validator.ErrorMessage(AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.IBAN), Environment.NewLine));
                HasErrors = true;
            }
            if (VM.Hdr.HasErrorProductCd) {
                hdrValidations.Append(String.Format("{0}{1}", _validator.ErrorMessage(AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.Product), Environment.NewLine));
                HasErrors = true;
            }
            // Unlike the other header checks, this message is fixed text rather than coming from
            // the validator.
            if (VM.Hdr.HasErrorDueDate) { 
                hdrValidations.Append(String.Format("{0}{1}", "Η ημερομηνία οφειλής είναι υποχρεωτικό πεδίο.", Environment.NewLine));
                HasErrors = true;
            }

            String hdrValidationsToString = hdrValidations.ToString();
            // When there are errors, they start on a new line under the section title. Otherwise
            // OK follows the title on the same line.
            validationReport.Append(String.Format("<- Επικεφαλίδα -> {0}{1}", 
            String.IsNullOrEmpty(hdrValidationsToString) ? "OK" : String.Format("{1}{0}", hdrValidationsToString, Environment.NewLine), Environment.NewLine)).ToString();
                
            StringBuilder txValidation = new StringBuilder();
            if (VM.TransList.Count == 0) {
                txValidation.Append("Δεν βρέθηκαν εγγραφές προς μετατροπή.");
                HasErrors = true;
            } 
            else {
                foreach (var entry in VM.TransList) {
                    if (entry.HasErrorAmount) {
                        // Each line is prefixed with the row's RecordPosition, so #2 is the second
                        // row in the grid.
                        txValidation.Append(String.Format("#{0}:{1}{2}", entry.RecordPosition, _validator.ErrorMessage(AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.Amount), Environment.NewLine));
                        HasErrors = true;
                    }
                    if (entry.HasErrorAFM) {
                        // The same error flag is reported as an AFM error when EnableAFMcheck is
                        // on and as a reference-code error when it is off.
                        txValidation.Append(String.Format("#{0}:{1}{2}", entry.RecordPosition, VM.EnableAFMcheck ? _validator.ErrorMessage(AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.AFM) : _validator.ErrorMessage(AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.RefCd), Environment.NewLine));
                        HasErrors = true;
                    }
                    if (entry.HasErrorReason) {
                        txValidation.Append(String.Format("#{0}:{1}{2}", entry.RecordPosition, _validator.ErrorMessage(AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.RemitanceInfo), Environment.NewLine));
                        HasErrors = true;
                    }
                    if (entry.HasErrorMandatorName) {
                        txValidation.Append(String.Format("#{0}:{1}{2}", entry.RecordPosition, _validator.ErrorMessage(AbstractVMvalidator.ValidationEventArgs.ErrorCdVals.MandatorName), Environment.NewLine));
                        HasErrors = true;
                    }
                }
            }
            String txValidationesToString=txValidation.ToString();
            // Assigning Text replaces everything in the console, including the load and conversion
            // messages appended earlier.
            txtConsole.Text = validationReport.Append(String.Format("<- Αναλυτικές εγγραφές -> {0}{1}", 
            String.IsNullOrEmpty(txValidationesToString)  ? 
                "OK" : 
                String.Format("{1}{0}",txValidationesToString.ToString(), Environment.NewLine)
                , Environment.NewLine )).ToString();
            return HasErrors;
        }
        #region validation section
        /// <summary>
        /// Moving to another cell marks the draft modified even if no value changed, then reruns
        /// validation.
        /// </summary>
        private void gridTx_CurrentCellChanged(object sender, EventArgs e) {
            try {
                EditIsModified(true);
                VM.HasNoError = !Report();
            } catch (Exception x) {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }
        private void txtValidations_TextChanged(object sender, TextChangedEventArgs e) {
            VM.HasNoError = !Report();
        }
        /// <summary>
        /// Like the checkbox and due-date handlers below, this one only refreshes HasNoError and
        /// does not set IsModified.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            try {
                VM.HasNoError = !Report();
            } catch (Exception x) {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }
        /// <summary>
        /// Fires whether the row edit is committed or cancelled, and marks the draft modified in
        /// both cases.
        /// </summary>
        private void gridTx_RowEditEnding(object sender, Microsoft.Windows.Controls.DataGridRowEditEndingEventArgs e) {
            try {
                EditIsModified(true);
                VM.HasNoError = !Report();
            } catch (Exception x) {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }
        /// <summary>
        /// The loaded draft counts as unmodified. The rows added during loading already ran
        /// validation once each, and this final Report call covers the restored header fields too.
        /// </summary>
        private void btnLoad_Click(object sender, RoutedEventArgs e) {
            try {
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.Filter = "All files (*.*)|*.*";
                if (dlg.ShowDialog() == true) {
                    LoadUserData(dlg.FileName);
                    EditIsModified(false);
                    VM.HasNoError = !Report();
                }
            } catch (Exception x) {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }
        /// <summary>
        /// A failed write is shown and logged, and the draft stays marked as modified.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e) {
            try {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.Filter = "All files (*.*)|*.*";
                if (dlg.ShowDialog() == true) {

                    PersistUserData(dlg.FileName);
                    EditIsModified(false);
                    VM.HasNoError = !Report();
                }
            } catch (Exception x) {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }
        private void CheckBox_Checked(object sender, RoutedEventArgs e) {
            try {
                VM.HasNoError = !Report();
            } catch (Exception x) {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }
        private void txtDueDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e) {
            try {
                VM.HasNoError = !Report();
            } catch (Exception x) {
                MessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                _evh.WriteToEventViewer(x, "Application");
            }
        }
        /// <summary>
        /// The single place in this window that sets VM.IsModified, the flag Window_Closing checks.
        /// </summary>
        private void EditIsModified(Boolean isModified) {
            VM.IsModified = isModified;
            
        }
        #endregion

        /// <summary>
        /// Clears the modified flag once the window has first rendered, so Window_Closing asks for
        /// confirmation only after later edits.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e) {
            EditIsModified(false);
        }
    }
}

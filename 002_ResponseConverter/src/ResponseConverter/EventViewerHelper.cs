/*
 * Writes an exception's message and stack trace as an Error entry to a Windows event log, under
 * the source name set by the constructor. It does so only when the process runs as administrator
 * and the given name already exists as an event source.
 */
using System.Security.Principal;
using System.Diagnostics;

namespace ResponseConverter
{
    public class EventViewerHelper
    {
        private string _src = "Sample - XmlConverter";
        public EventViewerHelper()
        {

        }
        public EventViewerHelper(string source)
        {
            this._src = source;
        }

        public void WriteToEventViewer(System.Exception exc, string eventViewerSrc = "Application")
        {
            bool admin = new WindowsPrincipal(WindowsIdentity.GetCurrent())
                .IsInRole(WindowsBuiltInRole.Administrator);

            if (!admin)
                return;

            // No source or log is created here; if this check fails, the exception is dropped
            // silently.
            if (EventLog.SourceExists(eventViewerSrc))
            {
                using (EventLog eventLog1 = new EventLog(eventViewerSrc))
                {
                    eventLog1.Source = _src;
                    eventLog1.WriteEntry(
                        $"{exc.Message}{System.Environment.NewLine}{exc.StackTrace}",
                        EventLogEntryType.Error
                    );
                }
            }
        }
    }
}

/*
 * Base class for response converters: subclasses implement ParseFile and report progress through
 * ReportProgress.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ConversionLib
{
    public abstract class Response
    {
        protected void RaiseProgressChanged(int percent)
        {
            // ReportProgress starts with an empty handler, so this call works with no subscribers.
            ReportProgress.Invoke(this, new ProgressChangedEventArgs(percent, null));
        }

        protected System.Globalization.NumberFormatInfo GetNumberFormat()
        {
            // The format is cloned so the changes below leave the shared invariant format alone;
            // 1234.5 formatted with N gives 1234.50.
            System.Globalization.NumberFormatInfo nfi = (System.Globalization.NumberFormatInfo)System.Globalization.CultureInfo.InvariantCulture.NumberFormat.Clone();
            nfi.NumberGroupSeparator = String.Empty;
            nfi.NumberDecimalSeparator = ".";
            nfi.NumberDecimalDigits = 2;
            return nfi;
        }

        
        public abstract void ParseFile(string fullFileName, string filenameOut);
        
        public event EventHandler<ProgressChangedEventArgs> ReportProgress = delegate(object e, ProgressChangedEventArgs i) { };


    }
}

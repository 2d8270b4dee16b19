/*
 * Abstract base for fixed-width flat files. ParseFile reads the file line by line with code page
 * 1253 and hands each line to the subclass's ParseText, which fills Header, Details and Trailer.
 * GenerateXML then turns them into output. ReportProgress lets callers follow generation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;

namespace ConversionLib.InputForRenvarex
{
    public abstract class Raw_RecordHeader
    {
        protected virtual void ParseHeader(string rawLineText) { }
    }

    public abstract class Raw_RecordDetail
    {
        protected virtual void ParseDetail(string rawLineText) { }
    }

    public abstract class Raw_RecordTrailer
    {
        protected virtual void ParseTrailer(string rawLineText) { }
    }

    public abstract class Raw_RecordCollection
    {
        protected NumberFormatInfo _nfi;
        protected Encoding _enc;

        public virtual Raw_RecordHeader Header { get; set; }

        /// <summary>
        /// Initialised empty, so subclasses can append without a null check.
        /// </summary>
        public virtual List<Raw_RecordDetail> Details { get; set; } = new List<Raw_RecordDetail>();

        public virtual Raw_RecordTrailer Trailer { get; set; }

        protected InputData _indt;

        protected abstract void ParseText(string rawLineText);

        public abstract void GenerateXML(string targetPath = null);

        /// <summary>
        /// The no-op default handler means raising the event needs no null check when nobody
        /// subscribes.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> ReportProgress = (e, i) => { };

        protected void RaiseProgressChanged(int percent)
        {
            this.ReportProgress(this, new ProgressChangedEventArgs(percent, null));
        }

        /// <summary>
        /// Must run before ParseFile, because a null _enc makes the StreamReader constructor throw.
        /// </summary>
        protected virtual void SetupCulture()
        {
            _nfi = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
            _nfi.NumberGroupSeparator = "";
            _nfi.NumberDecimalSeparator = ".";
            _nfi.NumberDecimalDigits = 2;
            _enc = Encoding.GetEncoding(1253); 
        }

        public void ParseFile(string fileName)
        {
            using (StreamReader r = new StreamReader(fileName, _enc))
            {
                string line;
                while ((line = r.ReadLine()) != null)
                {
                    ParseText(line);
                }
            }
        }

        /// <summary>
        /// Inserts a decimal point before the last two digits: "12345" becomes "123.45", then
        /// 123.45. A field shorter than two characters makes Substring throw.
        /// </summary>
        public virtual decimal ConvertFlatFileNumber(string field, NumberFormatInfo nfi)
        {
            return Convert.ToDecimal(string.Format("{0}.{1}", field.Substring(0, field.Length - 2), field.Substring(field.Length - 2, 2)), nfi);
        }
    }
}

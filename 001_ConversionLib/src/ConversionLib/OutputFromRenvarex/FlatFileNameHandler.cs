using System;
using System.IO;

namespace ConversionLib.OutputFromRenvarex
{
    /// <summary>
    /// Names a flat response file: the aluminium organisation has its own fixed name, every other
    /// one gets FType, its code and today's date, e.g. "Debit1234210305.TXT".
    /// </summary>
    public class FlatFileNameHandler : IFlatFileNameHandler
    {
        /// <summary>
        /// Instr for mandate responses, Debit for debit responses.
        /// </summary>
        public enum FlatType { Instr, Debit }

        public FlatType FType { get; set; }

        public string GenerateCompliantFileName(string outputFolder, string orgCd)
        {
            if (orgCd == Constants.ALUMINUM_ORGCD)
                return Path.Combine(outputFolder, Constants.ALUMINUM_FNAME);
            return Path.Combine(outputFolder, FType + orgCd + DateTime.Now.ToString("yyMMdd") + ".TXT");
        }
    }
}

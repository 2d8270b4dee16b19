/*
 * Parses a flat file whose detail records use a wider layout than the base parser and generates
 * the same XML. Header and trailer parsing and all XML building are inherited unchanged.
 */
using System;
using System.Xml.Serialization;

namespace ConversionLib.InputForRenvarex
{
    public class Flat2Pain008EAS : Flat2Pain008MainALU
    {
        public Flat2Pain008EAS(InputData indt) : base(indt) { }

        protected override void ParseText(string rawLineText)
        {
            // Hdr and Trl resolve to the inherited nested classes, while Dtl resolves to the
            // nested class below. Only detail records are read differently.
            ParseTextInternal<Hdr, Dtl, Trl>(rawLineText,
             x => new Hdr(rawLineText),
             x => new Dtl(rawLineText),
             x => new Trl(rawLineText)
             );
        }

        public override void GenerateXML(string targetPath)
        {
            GenerateXMLInternal<Hdr, Dtl>(targetPath);
        }

        /// <summary>
        /// Same fields as the base Dtl, with Unstructured, EndToEndId and SequenceType shifted 16
        /// characters further right. A detail line needs at least 230 characters. This constructor
        /// implicitly chains to the base parameterless constructor.
        /// </summary>
        public class Dtl : Flat2Pain008MainALU.Dtl
        {
            public Dtl(string text)
            {
                this.MandateId = text.Substring(3, 15).Trim();
                this.InstructedAmount = text.Substring(19, 15).Trim();
                this.Unstructured = text.Substring(53, 140).Trim();
                this.EndToEndId = text.Substring(194, 35).Trim();
                this.SequenceType = text.Substring(229, 1).Trim();
            }
        }
    }
}

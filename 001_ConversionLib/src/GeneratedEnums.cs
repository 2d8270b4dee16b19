using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02", IncludeInSchema = false)]
public enum ItemChoiceType51
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02", IncludeInSchema = false)]
public enum ItemChoiceType52
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.02", IncludeInSchema = false)]
public enum ItemChoiceType53
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.02", IncludeInSchema = false)]
public enum ItemChoiceType54
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.02", IncludeInSchema = false)]
public enum ItemChoiceType55
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.02", IncludeInSchema = false)]
public enum ItemChoiceType56
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.02", IncludeInSchema = false)]
public enum ItemChoiceType57
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.02", IncludeInSchema = false)]
public enum ItemChoiceType58
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.02", IncludeInSchema = false)]
public enum ItemChoiceType59
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03", IncludeInSchema = false)]
public enum ItemChoiceType6
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.02", IncludeInSchema = false)]
public enum ItemChoiceType60
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.03", IncludeInSchema = false)]
public enum ItemChoiceType61
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.03", IncludeInSchema = false)]
public enum ItemChoiceType62
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.03", IncludeInSchema = false)]
public enum ItemChoiceType63
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.03", IncludeInSchema = false)]
public enum ItemChoiceType64
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.03", IncludeInSchema = false)]
public enum ItemChoiceType65
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.03", IncludeInSchema = false)]
public enum ItemChoiceType66
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.03", IncludeInSchema = false)]
public enum ItemChoiceType67
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.03", IncludeInSchema = false)]
public enum ItemChoiceType68
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.011.001.03", IncludeInSchema = false)]
public enum ItemChoiceType69
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03", IncludeInSchema = false)]
public enum ItemChoiceType7
{
    EQAmt,
    FrAmt,
    FrToAmt,
    NEQAmt,
    ToAmt,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.011.001.03", IncludeInSchema = false)]
public enum ItemChoiceType70
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.011.001.03", IncludeInSchema = false)]
public enum ItemChoiceType71
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.011.001.03", IncludeInSchema = false)]
public enum ItemChoiceType72
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.011.001.03", IncludeInSchema = false)]
public enum ItemChoiceType73
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.011.001.03", IncludeInSchema = false)]
public enum ItemChoiceType74
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.011.001.03", IncludeInSchema = false)]
public enum ItemChoiceType75
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.011.001.03", IncludeInSchema = false)]
public enum ItemChoiceType76
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.011.001.03", IncludeInSchema = false)]
public enum ItemChoiceType77
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03", IncludeInSchema = false)]
public enum ItemChoiceType8
{
    Dt,
    DtTm,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03", IncludeInSchema = false)]
public enum ItemChoiceType9
{
    Cd,
    Prtry,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public enum NamePrefix1Code
{
    DOCT,
    MIST,
    MISS,
    MADM,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "NamePrefix1Code", Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public enum NamePrefix1Code1
{
    DOCT,
    MIST,
    MISS,
    MADM,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "NamePrefix1Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
public enum NamePrefix1Code2
{
    DOCT,
    MIST,
    MISS,
    MADM,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "NamePrefix1Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.007.001.02")]
public enum NamePrefix1Code3
{
    DOCT,
    MIST,
    MISS,
    MADM,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "NamePrefix1Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public enum NamePrefix1Code4
{
    DOCT,
    MIST,
    MISS,
    MADM,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "NamePrefix1Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.02")]
public enum NamePrefix1Code5
{
    DOCT,
    MIST,
    MISS,
    MADM,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "NamePrefix1Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.03")]
public enum NamePrefix1Code6
{
    DOCT,
    MIST,
    MISS,
    MADM,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "NamePrefix1Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.011.001.03")]
public enum NamePrefix1Code7
{
    DOCT,
    MIST,
    MISS,
    MADM,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public enum OnLineCapability1Code
{
    OFLN,
    ONLN,
    SMON,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public enum POIComponentType1Code
{
    SOFT,
    EMVK,
    EMVO,
    MRIT,
    CHIT,
    SECM,
    PEDV,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public enum PartyType3Code
{
    OPOI,
    MERC,
    ACCP,
    ITAG,
    ACQR,
    CISS,
    DLIS,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public enum PartyType4Code
{
    MERC,
    ACCP,
    ITAG,
    ACQR,
    CISS,
    TAXH,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public enum PaymentMethod2Code
{
    DD,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "PaymentMethod2Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public enum PaymentMethod2Code1
{
    DD,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
public enum PaymentMethod4Code
{
    CHK,
    TRF,
    DD,
    TRA,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "PaymentMethod4Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.007.001.02")]
public enum PaymentMethod4Code1
{
    CHK,
    TRF,
    DD,
    TRA,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public enum PriceValueType1Code
{
    DISC,
    PREM,
    PARV,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public enum Priority2Code
{
    HIGH,
    NORM,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "Priority2Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
public enum Priority2Code1
{
    HIGH,
    NORM,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "Priority2Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.007.001.02")]
public enum Priority2Code2
{
    HIGH,
    NORM,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "Priority2Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public enum Priority2Code3
{
    HIGH,
    NORM,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public enum RegulatoryReportingType1Code
{
    CRED,
    DEBT,
    BOTH,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public enum RemittanceLocationMethod2Code
{
    FAXI,
    EDIC,
    URID,
    EMAL,
    POST,
    SMSM,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "RemittanceLocationMethod2Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public enum RemittanceLocationMethod2Code1
{
    FAXI,
    EDIC,
    URID,
    EMAL,
    POST,
    SMSM,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public enum SequenceType1Code
{
    FRST,
    RCUR,
    FNAL,
    OOFF,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "SequenceType1Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
public enum SequenceType1Code1
{
    FRST,
    RCUR,
    FNAL,
    OOFF,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "SequenceType1Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.007.001.02")]
public enum SequenceType1Code2
{
    FRST,
    RCUR,
    FNAL,
    OOFF,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "SequenceType1Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public enum SequenceType1Code3
{
    FRST,
    RCUR,
    FNAL,
    OOFF,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.02")]
public enum SequenceType2Code
{
    RCUR,
    OOFF,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "SequenceType2Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.03")]
public enum SequenceType2Code1
{
    RCUR,
    OOFF,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "SequenceType2Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.011.001.03")]
public enum SequenceType2Code2
{
    RCUR,
    OOFF,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
public enum SettlementMethod1Code
{
    INDA,
    INGA,
    COVE,
    CLRG,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "SettlementMethod1Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.007.001.02")]
public enum SettlementMethod1Code1
{
    INDA,
    INGA,
    COVE,
    CLRG,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public enum TaxRecordPeriod1Code
{
    MM01,
    MM02,
    MM03,
    MM04,
    MM05,
    MM06,
    MM07,
    MM08,
    MM09,
    MM10,
    MM11,
    MM12,
    QTR1,
    QTR2,
    QTR3,
    QTR4,
    HLF1,
    HLF2,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "TaxRecordPeriod1Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public enum TaxRecordPeriod1Code1
{
    MM01,
    MM02,
    MM03,
    MM04,
    MM05,
    MM06,
    MM07,
    MM08,
    MM09,
    MM10,
    MM11,
    MM12,
    QTR1,
    QTR2,
    QTR3,
    QTR4,
    HLF1,
    HLF2,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
public enum TransactionGroupStatus3Code
{
    ACTC,
    RCVD,
    PART,
    RJCT,
    PDNG,
    ACCP,
    ACSP,
    ACSC,
    ACWC,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
public enum TransactionIndividualStatus3Code
{
    ACTC,
    RJCT,
    PDNG,
    ACCP,
    ACSP,
    ACSC,
    ACWC,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public enum UnitOfMeasure1Code
{
    PIEC,
    TONS,
    FOOT,
    GBGA,
    USGA,
    GRAM,
    INCH,
    KILO,
    PUND,
    METR,
    CMET,
    MMET,
    LITR,
    CELI,
    MILI,
    GBOU,
    USOU,
    GBQA,
    USQA,
    GBPI,
    USPI,
    MILE,
    KMET,
    YARD,
    SQKI,
    HECT,
    ARES,
    SMET,
    SCMT,
    SMIL,
    SQMI,
    SQYA,
    SQFO,
    SQIN,
    ACRE,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public enum UserInterface2Code
{
    MDSP,
    CDSP,
}

/*
 * Classes that XmlSerializer maps to and from a DIAS file. The root DIASMDDFH holds repeated
 * message elements of four kinds, and each message type nests down to leaf values such as amounts,
 * codes and dates. Reading a response yields these objects for the flat converters; FlatDebitMain,
 * for one, walks the status reports and notifications. An optional value-type element pairs with
 * an XmlIgnore'd ...Specified flag that decides whether it is written and records whether it was
 * read. A choice whose alternatives share one CLR type carries an ItemElementName enum naming the
 * element actually used.
 */
using System;
using System.Xml.Serialization;

// The DIAS envelope and the ISO 20022 message types it carries, with the members the library
// reads and writes. Each type's namespace is the one of its child elements; members are declared
// in the order of the schema's sequence.

#region Envelope

[Serializable]
[XmlType(Namespace = "urn:DMDDfh:xsd:$DIASMDDFH")]
[XmlRoot(Namespace = "urn:DMDDfh:xsd:$DIASMDDFH", IsNullable = false)]
public class DIASMDDFH
{
    /// <summary>
    /// With no XmlElement attribute, the element takes the property name and the envelope's
    /// namespace.
    /// </summary>
    public HeaderType DIASFileHdr { get; set; }

    /// <summary>
    /// XmlElement on an array puts each message directly under the envelope with no wrapper
    /// element. When none is present the property stays null, which is why readers check for null
    /// first.
    /// </summary>
    [XmlElement("CstmrDrctDbtInitn")]
    public CustomerDirectDebitInitiationV02[] CstmrDrctDbtInitn { get; set; }

    [XmlElement("MndtInfrm")]
    public StndAlnMndtV20[] MndtInfrm { get; set; }

    /// <summary>
    /// An envelope may carry status reports and notifications together; FlatDebitMain writes lines
    /// from both and takes its date from the status reports first.
    /// </summary>
    [XmlElement("CstmrPmtStsRpt")]
    public CustomerPaymentStatusReportV03[] CstmrPmtStsRpt { get; set; }

    [XmlElement("BkToCstmrDbtCdtNtfctn")]
    public BankToCustomerDebitCreditNotificationV03[] BkToCstmrDbtCdtNtfctn { get; set; }
}

/// <summary>
/// An amount with its currency; it has no child elements, so every message uses this one type.
/// </summary>
[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class ActiveOrHistoricCurrencyAndAmount3
{
    /// <summary>
    /// Ccy is written as an attribute of the amount element, not as a child element.
    /// </summary>
    [XmlAttribute]
    public string Ccy { get; set; }

    /// <summary>
    /// The amount is the element's text, e.g. &lt;InstdAmt Ccy="EUR"&gt;12.50&lt;/InstdAmt&gt;
    /// reads as Ccy "EUR" and Value 12.50. XmlSerializer uses the XML number format, so the decimal
    /// point is a dot whatever the culture.
    /// </summary>
    [XmlText]
    public decimal Value { get; set; }
}

#endregion

#region pain.008.001.02

/// <summary>
/// One initiation message: a group header and its payment instructions, each holding its own
/// transactions.
/// </summary>
[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class CustomerDirectDebitInitiationV02
{
    public GroupHeader39 GrpHdr { get; set; }

    [XmlElement("PmtInf")]
    public PaymentInstructionInformation4[] PmtInf { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class GroupHeader39
{
    public string MsgId { get; set; }
    /// <summary>
    /// A DateTime without a DataType is written as xs:dateTime, with both date and time.
    /// </summary>
    public DateTime CreDtTm { get; set; }
    /// <summary>
    /// NbOfTxs is text, so the count is kept exactly as it appears in the file.
    /// </summary>
    public string NbOfTxs { get; set; }
    /// <summary>
    /// CtrlSum is written only when CtrlSumSpecified is true. On reading, the serializer sets the
    /// flag when the element is present; otherwise CtrlSum stays 0.
    /// </summary>
    public decimal CtrlSum { get; set; }
    [XmlIgnore]
    public bool CtrlSumSpecified { get; set; }
    public PartyIdentification323 InitgPty { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class PartyIdentification323
{
    public string Nm { get; set; }
    public Party6Choice3 Id { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class Party6Choice3
{
    /// <summary>
    /// Item is typed object, but only a PersonIdentification54 can be serialized, under the element
    /// name PrvtId; any other type makes serialization throw.
    /// </summary>
    [XmlElement("PrvtId", typeof(PersonIdentification54))]
    public object Item { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class PersonIdentification54
{
    [XmlElement("Othr")]
    public GenericPersonIdentification14[] Othr { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class GenericPersonIdentification14
{
    public string Id { get; set; }
    public PersonIdentificationSchemeName1Choice4 SchmeNm { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class PersonIdentificationSchemeName1Choice4
{
    /// <summary>
    /// Both alternatives map to string, so the serializer cannot tell Cd from Prtry by type.
    /// ItemElementName decides which element is written and, on reading, records which one was
    /// found.
    /// </summary>
    [XmlElement("Cd", typeof(string))]
    [XmlElement("Prtry", typeof(string))]
    [XmlChoiceIdentifier("ItemElementName")]
    public string Item { get; set; }

    /// <summary>
    /// Set this together with Item before writing; left unset it is Cd, the enum's first member.
    /// </summary>
    [XmlIgnore]
    public ItemChoiceType45 ItemElementName { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class PaymentInstructionInformation4
{
    public string PmtInfId { get; set; }
    public PaymentMethod2Code1 PmtMtd { get; set; }
    public PaymentTypeInformation20 PmtTpInf { get; set; }
    /// <summary>
    /// DataType "date" writes only the date part, as yyyy-MM-dd, and reads it back at midnight.
    /// </summary>
    [XmlElement(DataType = "date")]
    public DateTime ReqdColltnDt { get; set; }
    public PartyIdentification323 Cdtr { get; set; }
    public CashAccount163 CdtrAcct { get; set; }
    public BranchAndFinancialInstitutionIdentification43 CdtrAgt { get; set; }
    /// <summary>
    /// The scheme identifier reuses the party type, so it has the same Nm and Id shape as creditor
    /// and initiating party.
    /// </summary>
    public PartyIdentification323 CdtrSchmeId { get; set; }

    [XmlElement("DrctDbtTxInf")]
    public DirectDebitTransactionInformation9[] DrctDbtTxInf { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class PaymentTypeInformation20
{
    public ServiceLevel8Choice3 SvcLvl { get; set; }
    public LocalInstrument2Choice3 LclInstrm { get; set; }
    public SequenceType1Code3 SeqTp { get; set; }
    /// <summary>
    /// SeqTp is omitted unless SeqTpSpecified is true, since a plain enum has no null value.
    /// </summary>
    [XmlIgnore]
    public bool SeqTpSpecified { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class ServiceLevel8Choice3
{
    [XmlElement("Cd", typeof(string))]
    [XmlElement("Prtry", typeof(string))]
    [XmlChoiceIdentifier("ItemElementName")]
    public string Item { get; set; }

    [XmlIgnore]
    public ItemChoiceType48 ItemElementName { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class LocalInstrument2Choice3
{
    [XmlElement("Cd", typeof(string))]
    [XmlElement("Prtry", typeof(string))]
    [XmlChoiceIdentifier("ItemElementName")]
    public string Item { get; set; }

    [XmlIgnore]
    public ItemChoiceType49 ItemElementName { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class CashAccount163
{
    public AccountIdentification4Choice4 Id { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class AccountIdentification4Choice4
{
    /// <summary>
    /// Only an IBAN is accepted as the account identification.
    /// </summary>
    [XmlElement("IBAN", typeof(string))]
    public object Item { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class BranchAndFinancialInstitutionIdentification43
{
    public FinancialInstitutionIdentification73 FinInstnId { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class FinancialInstitutionIdentification73
{
    public string BIC { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class DirectDebitTransactionInformation9
{
    public PaymentIdentification1 PmtId { get; set; }
    public ActiveOrHistoricCurrencyAndAmount3 InstdAmt { get; set; }
    public DirectDebitTransaction6 DrctDbtTx { get; set; }
    public BranchAndFinancialInstitutionIdentification43 DbtrAgt { get; set; }
    public PartyIdentification323 Dbtr { get; set; }
    public CashAccount163 DbtrAcct { get; set; }
    public RemittanceInformation52 RmtInf { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class PaymentIdentification1
{
    public string EndToEndId { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class DirectDebitTransaction6
{
    public MandateRelatedInformation62 MndtRltdInf { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class MandateRelatedInformation62
{
    public string MndtId { get; set; }
    [XmlElement(DataType = "date")]
    public DateTime DtOfSgntr { get; set; }
    /// <summary>
    /// DtOfSgntr and AmdmntInd each have their own flag, so either can be sent without the other.
    /// </summary>
    [XmlIgnore]
    public bool DtOfSgntrSpecified { get; set; }
    public bool AmdmntInd { get; set; }
    [XmlIgnore]
    public bool AmdmntIndSpecified { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public class RemittanceInformation52
{
    [XmlElement("Ustrd")]
    public string[] Ustrd { get; set; }
}

/// <summary>
/// The members Cd and Prtry must match the element names in the XmlElement attributes of the choice
/// they serve. IncludeInSchema = false keeps the enum out of generated schemas.
/// </summary>
[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02", IncludeInSchema = false)]
public enum ItemChoiceType45
{
    Cd,
    Prtry,
}

/// <summary>
/// Names the element used by ServiceLevel8Choice3.
/// </summary>
[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02", IncludeInSchema = false)]
public enum ItemChoiceType48
{
    Cd,
    Prtry,
}

/// <summary>
/// Names the element used by LocalInstrument2Choice3.
/// </summary>
[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02", IncludeInSchema = false)]
public enum ItemChoiceType49
{
    Cd,
    Prtry,
}

#endregion

#region renvarex.002.001.01 (mandates)

/// <summary>
/// A mandate file: one group header with the shared data, then one MndtInf per mandate.
/// </summary>
[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public class StndAlnMndtV20
{
    public GroupHeader34 GrpHdr { get; set; }

    [XmlElement("MndtInf")]
    public MandateInformation20[] MndtInf { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public class GroupHeader34
{
    public string MsgId { get; set; }
    public DateTime CreDtTm { get; set; }
    /// <summary>
    /// The clearing system is given only by its proprietary code.
    /// </summary>
    public ClearingSystemIdentification1Choice ClrSys { get; set; }
    public PartyIdentification32 InitgPty { get; set; }
    public BranchAndFinancialInstitutionIdentification4 DbtrAgt { get; set; }
    /// <summary>
    /// TxCd is an enum with no Specified flag, so it is always written, as MAND when left unset.
    /// </summary>
    public GroupHeader34TxCd TxCd { get; set; }
    public PaymentTypeInformation22 PmtTpInf { get; set; }
}

/// <summary>
/// MAND: a new mandate file; MANA and MANI: a response's assignment and revocation.
/// </summary>
[Serializable]
[XmlType(AnonymousType = true, Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public enum GroupHeader34TxCd
{
    /// <summary>
    /// Values are written as the member names, and reading a code outside these three throws.
    /// </summary>
    MAND,
    MANA,
    MANI,
}

[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public class ClearingSystemIdentification1Choice
{
    /// <summary>
    /// A single-alternative choice needs no identifier, so Item is always written as Prtry.
    /// </summary>
    [XmlElement("Prtry")]
    public string Item { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public class PartyIdentification32
{
    public string Nm { get; set; }
    public Party6Choice Id { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public class Party6Choice
{
    [XmlElement("PrvtId", typeof(PersonIdentification51))]
    public object Item { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public class PersonIdentification51
{
    [XmlElement("Othr")]
    public GenericPersonIdentification11[] Othr { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public class GenericPersonIdentification11
{
    public string Id { get; set; }
    public PersonIdentificationSchemeName1Choice1 SchmeNm { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public class PersonIdentificationSchemeName1Choice1
{
    [XmlElement("Cd", typeof(string))]
    [XmlElement("Prtry", typeof(string))]
    [XmlChoiceIdentifier("ItemElementName")]
    public string Item { get; set; }

    [XmlIgnore]
    public ItemChoiceType17 ItemElementName { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public class BranchAndFinancialInstitutionIdentification4
{
    public FinancialInstitutionIdentification7 FinInstnId { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public class FinancialInstitutionIdentification7
{
    public string BIC { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public class PaymentTypeInformation22
{
    public ServiceLevel8Choice SvcLvl { get; set; }
    public LocalInstrument2Choice LclInstrm { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public class ServiceLevel8Choice
{
    [XmlElement("Cd", typeof(string))]
    [XmlElement("Prtry", typeof(string))]
    [XmlChoiceIdentifier("ItemElementName")]
    public string Item { get; set; }

    [XmlIgnore]
    public ItemChoiceType20 ItemElementName { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public class LocalInstrument2Choice
{
    [XmlElement("Cd", typeof(string))]
    [XmlElement("Prtry", typeof(string))]
    [XmlChoiceIdentifier("ItemElementName")]
    public string Item { get; set; }

    [XmlIgnore]
    public ItemChoiceType21 ItemElementName { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public class MandateInformation20
{
    public string TxId { get; set; }
    /// <summary>
    /// PmtMtd has no flag and is always written.
    /// </summary>
    public PaymentMethod2Code PmtMtd { get; set; }
    public SequenceType1Code SeqTp { get; set; }
    /// <summary>
    /// Each of SeqTp, DtOfSgntr and RvctnDt is optional through its own flag; a revocation date,
    /// for example, is written only when RvctnDtSpecified is set.
    /// </summary>
    [XmlIgnore]
    public bool SeqTpSpecified { get; set; }
    [XmlElement(DataType = "date")]
    public DateTime DtOfSgntr { get; set; }
    [XmlIgnore]
    public bool DtOfSgntrSpecified { get; set; }
    [XmlElement(DataType = "date")]
    public DateTime RvctnDt { get; set; }
    [XmlIgnore]
    public bool RvctnDtSpecified { get; set; }
    public string MndtId { get; set; }
    public PartyIdentification32 Dbtr { get; set; }
    public CashAccount16 DbtrAcct { get; set; }
    /// <summary>
    /// UltmtDbtr reuses the debtor's party type.
    /// </summary>
    public PartyIdentification32 UltmtDbtr { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public class CashAccount16
{
    public AccountIdentification4Choice1 Id { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public class AccountIdentification4Choice1
{
    [XmlElement("IBAN", typeof(string))]
    public object Item { get; set; }
}

/// <summary>
/// Names the element used by PersonIdentificationSchemeName1Choice1.
/// </summary>
[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01", IncludeInSchema = false)]
public enum ItemChoiceType17
{
    Cd,
    Prtry,
}

/// <summary>
/// Names the element used by ServiceLevel8Choice.
/// </summary>
[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01", IncludeInSchema = false)]
public enum ItemChoiceType20
{
    Cd,
    Prtry,
}

/// <summary>
/// Names the element used by LocalInstrument2Choice.
/// </summary>
[Serializable]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01", IncludeInSchema = false)]
public enum ItemChoiceType21
{
    Cd,
    Prtry,
}

#endregion

#region pain.002.001.03 (status reports)

/// <summary>
/// A status report; FlatDebitMain takes the header's CreDtTm as the response date and reads each
/// transaction's status and original reference.
/// </summary>
[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
public class CustomerPaymentStatusReportV03
{
    public GroupHeader36 GrpHdr { get; set; }

    [XmlElement("OrgnlPmtInfAndSts")]
    public OriginalPaymentInformation1[] OrgnlPmtInfAndSts { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
public class GroupHeader36
{
    public string MsgId { get; set; }
    public DateTime CreDtTm { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
public class OriginalPaymentInformation1
{
    public string OrgnlPmtInfId { get; set; }

    [XmlElement("TxInfAndSts")]
    public PaymentTransactionInformation25[] TxInfAndSts { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
public class PaymentTransactionInformation25
{
    public string OrgnlEndToEndId { get; set; }
    public TransactionIndividualStatus3Code TxSts { get; set; }
    /// <summary>
    /// When TxSts is absent, TxStsSpecified is false and TxSts holds the enum's default member.
    /// </summary>
    [XmlIgnore]
    public bool TxStsSpecified { get; set; }
    public OriginalTransactionReference13 OrgnlTxRef { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
public class OriginalTransactionReference13
{
    /// <summary>
    /// Amt is a choice whose only alternative is InstdAmt, so Item is an
    /// ActiveOrHistoricCurrencyAndAmount3 or null.
    /// </summary>
    public AmountType3Choice Amt { get; set; }
    [XmlElement(DataType = "date")]
    public DateTime ReqdColltnDt { get; set; }
    [XmlIgnore]
    public bool ReqdColltnDtSpecified { get; set; }
    public MandateRelatedInformation61 MndtRltdInf { get; set; }
    public RemittanceInformation51 RmtInf { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
public class AmountType3Choice
{
    [XmlElement("InstdAmt", typeof(ActiveOrHistoricCurrencyAndAmount3))]
    public object Item { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
public class MandateRelatedInformation61
{
    public string MndtId { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
public class RemittanceInformation51
{
    /// <summary>
    /// Every Ustrd line is kept, but FlatDebitMain uses only the first.
    /// </summary>
    [XmlElement("Ustrd")]
    public string[] Ustrd { get; set; }
}

#endregion

#region camt.054.001.03 (notifications)

/// <summary>
/// A notification; entries nest as Ntfctn, Ntry, NtryDtls and TxDtls, the loops FlatDebitMain walks
/// down to each transaction.
/// </summary>
[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public class BankToCustomerDebitCreditNotificationV03
{
    public GroupHeader58 GrpHdr { get; set; }

    [XmlElement("Ntfctn")]
    public AccountNotification5[] Ntfctn { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public class GroupHeader58
{
    public string MsgId { get; set; }
    public DateTime CreDtTm { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public class AccountNotification5
{
    [XmlElement("Ntry")]
    public ReportEntry3[] Ntry { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public class ReportEntry3
{
    /// <summary>
    /// BkTxCd.Prtry.Cd is the entry's proprietary code, which FlatDebitMain compares with
    /// "SUCCESSFUL".
    /// </summary>
    public BankTransactionCodeStructure4 BkTxCd { get; set; }

    [XmlElement("NtryDtls")]
    public EntryDetails2[] NtryDtls { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public class BankTransactionCodeStructure4
{
    public ProprietaryBankTransactionCodeStructure1 Prtry { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public class ProprietaryBankTransactionCodeStructure1
{
    public string Cd { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public class EntryDetails2
{
    [XmlElement("TxDtls")]
    public EntryTransaction3[] TxDtls { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public class EntryTransaction3
{
    public TransactionReferences3 Refs { get; set; }
    /// <summary>
    /// The path AmtDtls.TxAmt.Amt.Value gives the transaction amount written to the flat line.
    /// </summary>
    public AmountAndCurrencyExchange3 AmtDtls { get; set; }
    public RemittanceInformation5 RmtInf { get; set; }
    public TransactionDates2 RltdDts { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public class TransactionReferences3
{
    public string EndToEndId { get; set; }
    public string MndtId { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public class AmountAndCurrencyExchange3
{
    public AmountAndCurrencyExchangeDetails3 TxAmt { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public class AmountAndCurrencyExchangeDetails3
{
    public ActiveOrHistoricCurrencyAndAmount3 Amt { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public class RemittanceInformation5
{
    [XmlElement("Ustrd")]
    public string[] Ustrd { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public class TransactionDates2
{
    /// <summary>
    /// Each Prtry date pairs a free type label Tp with its date.
    /// </summary>
    [XmlElement("Prtry")]
    public ProprietaryDate2[] Prtry { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public class ProprietaryDate2
{
    public string Tp { get; set; }
    public DateAndDateTimeChoice Dt { get; set; }
}

[Serializable]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public class DateAndDateTimeChoice
{
    /// <summary>
    /// Dt and DtTm both map to DateTime, so ItemElementName tells which element the value came
    /// from. Dt carries only a date, read at midnight, while DtTm keeps the time.
    /// </summary>
    [XmlElement("Dt", typeof(DateTime), DataType = "date")]
    [XmlElement("DtTm", typeof(DateTime))]
    [XmlChoiceIdentifier("ItemElementName")]
    public DateTime Item { get; set; }

    [XmlIgnore]
    public ItemChoiceType8 ItemElementName { get; set; }
}

#endregion

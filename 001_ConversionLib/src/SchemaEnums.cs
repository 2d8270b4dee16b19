using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public enum AddressType2Code
{
    ADDR,
    PBOX,
    HOME,
    BIZZ,
    MLTO,
    DLVY,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "AddressType2Code", Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public enum AddressType2Code1
{
    ADDR,
    PBOX,
    HOME,
    BIZZ,
    MLTO,
    DLVY,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "AddressType2Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
public enum AddressType2Code2
{
    ADDR,
    PBOX,
    HOME,
    BIZZ,
    MLTO,
    DLVY,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "AddressType2Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.007.001.02")]
public enum AddressType2Code3
{
    ADDR,
    PBOX,
    HOME,
    BIZZ,
    MLTO,
    DLVY,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "AddressType2Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public enum AddressType2Code4
{
    ADDR,
    PBOX,
    HOME,
    BIZZ,
    MLTO,
    DLVY,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "AddressType2Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.02")]
public enum AddressType2Code5
{
    ADDR,
    PBOX,
    HOME,
    BIZZ,
    MLTO,
    DLVY,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "AddressType2Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.03")]
public enum AddressType2Code6
{
    ADDR,
    PBOX,
    HOME,
    BIZZ,
    MLTO,
    DLVY,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "AddressType2Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.011.001.03")]
public enum AddressType2Code7
{
    ADDR,
    PBOX,
    HOME,
    BIZZ,
    MLTO,
    DLVY,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public enum Authorisation1Code
{
    AUTH,
    FDET,
    FSUM,
    ILEV,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "Authorisation1Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.007.001.02")]
public enum Authorisation1Code1
{
    AUTH,
    FDET,
    FSUM,
    ILEV,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "Authorisation1Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public enum Authorisation1Code2
{
    AUTH,
    FDET,
    FSUM,
    ILEV,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "Authorisation1Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.02")]
public enum Authorisation1Code3
{
    AUTH,
    FDET,
    FSUM,
    ILEV,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "Authorisation1Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.009.001.03")]
public enum Authorisation1Code4
{
    AUTH,
    FDET,
    FSUM,
    ILEV,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "Authorisation1Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.011.001.03")]
public enum Authorisation1Code5
{
    AUTH,
    FDET,
    FSUM,
    ILEV,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public enum CSCManagement1Code
{
    PRST,
    BYPS,
    UNRD,
    NCSC,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public enum CardDataReading1Code
{
    TAGC,
    PHYS,
    BRCD,
    MGST,
    CICC,
    DFLE,
    CTLS,
    ECTL,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public enum CardPaymentServiceType2Code
{
    AGGR,
    DCCV,
    GRTT,
    INSP,
    LOYT,
    NRES,
    PUCO,
    RECP,
    SOAF,
    UNAF,
    VCAU,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.03")]
public enum CardholderVerificationCapability1Code
{
    MNSG,
    NPIN,
    FCPN,
    FEPN,
    FDSG,
    FBIO,
    MNVR,
    FBIG,
    APKI,
    PKIS,
    CHDT,
    SCEC,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(Namespace = "urn:DMDD:xsd:renvarex.002.001.01")]
public enum CashAccountType4Code
{
    CASH,
    CHAR,
    COMM,
    TAXE,
    CISH,
    TRAS,
    SACC,
    CACC,
    SVGS,
    ONDP,
    MGLD,
    NREX,
    MOMA,
    LOAN,
    SLRY,
    ODFT,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "CashAccountType4Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.002.001.03")]
public enum CashAccountType4Code1
{
    CASH,
    CHAR,
    COMM,
    TAXE,
    CISH,
    TRAS,
    SACC,
    CACC,
    SVGS,
    ONDP,
    MGLD,
    NREX,
    MOMA,
    LOAN,
    SLRY,
    ODFT,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "CashAccountType4Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.007.001.02")]
public enum CashAccountType4Code2
{
    CASH,
    CHAR,
    COMM,
    TAXE,
    CISH,
    TRAS,
    SACC,
    CACC,
    SVGS,
    ONDP,
    MGLD,
    NREX,
    MOMA,
    LOAN,
    SLRY,
    ODFT,
}

[Serializable]
[GeneratedCode("xsd", "4.6.81.0")]
[XmlType(TypeName = "CashAccountType4Code", Namespace = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02")]
public enum CashAccountType4Code3
{
    CASH,
    CHAR,
    COMM,
    TAXE,
    CISH,
    TRAS,
    SACC,
    CACC,
    SVGS,
    ONDP,
    MGLD,
    NREX,
    MOMA,
    LOAN,
    SLRY,
    ODFT,
}

#pragma warning disable 1591
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:DMDDfh:xsd:$DIASMDDFH")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class HeaderType {
    
    private string sndrField;
    
    private string rcvrField;
    
    private string fileRefField;
    
    private string srvcIDField;
    
    private string tstCodeField;
    
    private string fTypeField;
    
    private string numGrpField;
    
    public string Sndr {
        get {
            return this.sndrField;
        }
        set {
            this.sndrField = value;
        }
    }
    
    public string Rcvr {
        get {
            return this.rcvrField;
        }
        set {
            this.rcvrField = value;
        }
    }
    
    public string FileRef {
        get {
            return this.fileRefField;
        }
        set {
            this.fileRefField = value;
        }
    }
    
    public string SrvcID {
        get {
            return this.srvcIDField;
        }
        set {
            this.srvcIDField = value;
        }
    }
    
    public string TstCode {
        get {
            return this.tstCodeField;
        }
        set {
            this.tstCodeField = value;
        }
    }
    
    public string FType {
        get {
            return this.fTypeField;
        }
        set {
            this.fTypeField = value;
        }
    }
    
    public string NumGrp {
        get {
            return this.numGrpField;
        }
        set {
            this.numGrpField = value;
        }
    }
}
#pragma warning restore 1591

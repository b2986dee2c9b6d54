namespace liuliang.WF {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SoftManger", Namespace="http://schemas.datacontract.org/2004/07/Aim.Models")]
    [System.SerializableAttribute()]
    public partial class SoftManger : BaseEntry {
    }
}

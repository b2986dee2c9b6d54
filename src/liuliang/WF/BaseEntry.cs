using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace liuliang.WF
{
    /// <summary>
    /// 任务对象基
    /// </summary>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [DataContract(Name = "BaseEntry", Namespace = "http://schemas.datacontract.org/2004/07/Aim.Models")]
    [KnownType(typeof(SoftManger))]
    public class BaseEntry : IExtensibleDataObject,INotifyPropertyChanged
    {
        [NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [OptionalField]
        private int idField;
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        [Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }


        [DataMember]
        public int id
        {
            get
            {
                return this.idField;
            }
            set
            {
                if ((this.idField.Equals(value) != true))
                {
                    this.idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }

      
    }
}

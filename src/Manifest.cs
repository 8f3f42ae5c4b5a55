using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Com.HP.App.HPTools
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Manifest
    {

        private ManifestDebugging debuggingField;

        private ManifestValue[] valueListField;

        private ManifestDfA dfAField;

        private string[] viewListField;

        private ManifestDynamicAssemblies dynamicAssembliesField;

        /// <remarks/>
        public ManifestDebugging Debugging
        {
            get
            {
                return this.debuggingField;
            }
            set
            {
                this.debuggingField = value;
            }
        }

        /// <remarks/>
        [XmlArrayItemAttribute("Value", IsNullable = false)]
        public ManifestValue[] ValueList
        {
            get
            {
                return this.valueListField;
            }
            set
            {
                this.valueListField = value;
            }
        }

        /// <remarks/>
        public ManifestDfA DfA
        {
            get
            {
                return this.dfAField;
            }
            set
            {
                this.dfAField = value;
            }
        }

        /// <remarks/>
        [XmlArrayItemAttribute("Name", IsNullable = false)]
        public string[] ViewList
        {
            get
            {
                return this.viewListField;
            }
            set
            {
                this.viewListField = value;
            }
        }

        /// <remarks/>
        public ManifestDynamicAssemblies DynamicAssemblies
        {
            get
            {
                return this.dynamicAssembliesField;
            }
            set
            {
                this.dynamicAssembliesField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestDebugging
    {

        private ManifestDebuggingDebugDefaults debugDefaultsField;

        private ManifestDebuggingDebugMethods debugMethodsField;

        /// <remarks/>
        public ManifestDebuggingDebugDefaults DebugDefaults
        {
            get
            {
                return this.debugDefaultsField;
            }
            set
            {
                this.debugDefaultsField = value;
            }
        }

        /// <remarks/>
        public ManifestDebuggingDebugMethods DebugMethods
        {
            get
            {
                return this.debugMethodsField;
            }
            set
            {
                this.debugMethodsField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestDebuggingDebugDefaults
    {

        private string debugField;

        private sbyte debugLevelField;

        /// <remarks/>
        public string Debug
        {
            get
            {
                return this.debugField;
            }
            set
            {
                this.debugField = value;
            }
        }

        /// <remarks/>
        public sbyte DebugLevel
        {
            get
            {
                return this.debugLevelField;
            }
            set
            {
                this.debugLevelField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestDebuggingDebugMethods
    {

        private ManifestDebuggingDebugMethodsDebugMethod[] debugMethodField;

        private ManifestDebuggingDebugMethodsOFF oFFField;

        /// <remarks/>
        [XmlElementAttribute("DebugMethod")]
        public ManifestDebuggingDebugMethodsDebugMethod[] DebugMethod
        {
            get
            {
                return this.debugMethodField;
            }
            set
            {
                this.debugMethodField = value;
            }
        }

        /// <remarks/>
        public ManifestDebuggingDebugMethodsOFF OFF
        {
            get
            {
                return this.oFFField;
            }
            set
            {
                this.oFFField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestDebuggingDebugMethodsDebugMethod
    {

        private string typeField;

        private string valueField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestDebuggingDebugMethodsOFF
    {
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestValue
    {

        private string nameField;

        private string dataTypeField;

        private string valueField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string dataType
        {
            get
            {
                return this.dataTypeField;
            }
            set
            {
                this.dataTypeField = value;
            }
        }

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestDfA
    {

        private ManifestDfACarePack carePackField;

        private ManifestDfAManagementApplication[] managementApplicationField;

        /// <remarks/>
        public ManifestDfACarePack CarePack
        {
            get
            {
                return this.carePackField;
            }
            set
            {
                this.carePackField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("ManagementApplication")]
        public ManifestDfAManagementApplication[] ManagementApplication
        {
            get
            {
                return this.managementApplicationField;
            }
            set
            {
                this.managementApplicationField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestDfACarePack
    {

        private ManifestDfACarePackRegKey regKeyField;

        private string appIDField;

        /// <remarks/>
        public ManifestDfACarePackRegKey RegKey
        {
            get
            {
                return this.regKeyField;
            }
            set
            {
                this.regKeyField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string appID
        {
            get
            {
                return this.appIDField;
            }
            set
            {
                this.appIDField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestDfACarePackRegKey
    {

        private string hiveField;

        private string valueField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string hive
        {
            get
            {
                return this.hiveField;
            }
            set
            {
                this.hiveField = value;
            }
        }

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestDfAManagementApplication
    {

        private ManifestDfAManagementApplicationRegKey regKeyField;

        private string nameField;

        /// <remarks/>
        public ManifestDfAManagementApplicationRegKey RegKey
        {
            get
            {
                return this.regKeyField;
            }
            set
            {
                this.regKeyField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestDfAManagementApplicationRegKey
    {

        private string hiveField;

        private string valueField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string hive
        {
            get
            {
                return this.hiveField;
            }
            set
            {
                this.hiveField = value;
            }
        }

        /// <remarks/>
        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class ManifestDynamicAssemblies
    {

        private string dynamicXmlAssemblyField;

        /// <remarks/>
        public string DynamicXmlAssembly
        {
            get
            {
                return this.dynamicXmlAssemblyField;
            }
            set
            {
                this.dynamicXmlAssemblyField = value;
            }
        }
    }
}

using System;
using System.Xml.Serialization;

namespace Com.HP.App.HPTools
{
    /// <summary>
    /// Names a startup module to load: the assembly that holds it and the
    /// full name of its class (see Module.InitModule and Module.StartModule).
    /// </summary>
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class AppInitModule
    {

        private string assemblyField;

        private string classNameField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string assembly
        {
            get
            {
                return this.assemblyField;
            }
            set
            {
                this.assemblyField = value;
            }
        }

        /// <remarks/>
        public string ClassName
        {
            get
            {
                return this.classNameField;
            }
            set
            {
                this.classNameField = value;
            }
        }
    }
}

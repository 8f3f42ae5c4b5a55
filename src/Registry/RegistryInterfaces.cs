using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System;
using System.Collections.Generic;

namespace Com.HP.App.HPTools.Registry
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [XmlTypeAttribute(Namespace = "http://www.printvendor.example/schemas/imaging/con/eprintfwupdate/printersimulator/2010/04/29")]
    [XmlRootAttribute("Hive", Namespace = "http://www.printvendor.example/schemas/imaging/con/eprintfwupdate/printersimulator/2010/04/29", IsNullable = false)]
    [SerializableAttribute()]
    public enum RegistryHive
    {
        ClassesRoot,
        CurrentUser,
        LocalMachine,
        Users,
        CurrentConfig,
    }

    public interface IRegistry
    {
        void SetDwordValue( RegistryHive hive, String path, String key, UInt32 value );
        void SetStringValue( RegistryHive hive, String path, String key, String value );
        void SetMultiStringValue( RegistryHive hive, String path, String key, List<String> value );
        void SetBinaryValue( RegistryHive hive, String path, String key, byte[] value );
        
        String ReadStringValue( RegistryHive hive, String path, String key );
        UInt32 ReadDwordValue( RegistryHive hive, String path, String key );
        List<String> ReadMultiStringValue( RegistryHive hive, String path, String key );
        byte[] ReadBinaryValue( RegistryHive hive, String path, String key );

        List<String> GetSubKeyNames( RegistryHive hive, String path );
        bool DoesRegistryKeyExist(RegistryHive hive, String path, String key);



    }


}

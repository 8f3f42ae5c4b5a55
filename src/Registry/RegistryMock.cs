/*
 * Simulates a registry in memory behind IRegistry, keeping one dictionary per supported hive that
 * maps a full key path to a dictionary of value names and values. All setters funnel into
 * SetRegistryValue, which creates the path entry on first use and otherwise overwrites or adds the
 * named value. Readers look up the path, then the value name, and convert with a type test. They
 * return null, or 0 for DWORDs, when the path, name or type does not match. GetSubKeyNames
 * rebuilds the key tree from the stored path strings, because only paths that have received a
 * value exist in the mock.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.HP.App.HPTools.Registry
{
    public class RegistryMock : IRegistry
    {
        /// <summary>
        /// In each of these five dictionaries the outer key is the full key path exactly as passed
        /// in (for example "Software\App"), compared case-sensitively by the default string
        /// comparer, and the inner key is the value name.
        /// </summary>
        private Dictionary<string, Dictionary<string, object>> m_hklmPathRegValues;
        private Dictionary<string, Dictionary<string, object>> m_hkcrPathRegValues;
        private Dictionary<string, Dictionary<string, object>> m_hkcuPathRegValues;
        private Dictionary<string, Dictionary<string, object>> m_hkuPathRegValues;
        private Dictionary<string, Dictionary<string, object>> m_hkccPathRegValues;

        /// <summary>
        /// All five start empty, so every read returns its not-found result until a setter has run
        /// for that hive and path.
        /// </summary>
        public RegistryMock()
        {
            m_hklmPathRegValues = new Dictionary<string, Dictionary<string, object>>();
            m_hkcrPathRegValues = new Dictionary<string, Dictionary<string, object>>();
            m_hkcuPathRegValues = new Dictionary<string, Dictionary<string, object>>();
            m_hkuPathRegValues = new Dictionary<string, Dictionary<string, object>>();
            m_hkccPathRegValues = new Dictionary<string, Dictionary<string, object>>();
        }

        /// <summary>
        /// The uint is boxed when stored; ReadDwordValue only recognizes values stored as uint, so
        /// a name written through another setter reads back as 0 there.
        /// </summary>
        public void SetDwordValue(RegistryHive hive, string path, string key, uint value)
        {
            SetRegistryValue(hive, path, key, value);
        }

        public void SetStringValue(RegistryHive hive, string path, string key, string value)
        {
            SetRegistryValue(hive, path, key, value);
        }

        /// <summary>
        /// The list is stored by reference with no copy, so later changes to the caller's list show
        /// up in reads, and ReadMultiStringValue hands back that same instance.
        /// </summary>
        public void SetMultiStringValue(RegistryHive hive, string path, string key, List<string> value)
        {
            SetRegistryValue(hive, path, key, value);
        }

        /// <summary>
        /// As with the list setter, the array itself is stored, not a copy.
        /// </summary>
        public void SetBinaryValue(RegistryHive hive, string path, string key, byte[] value)
        {
            SetRegistryValue(hive, path, key, value);
        }

        /// <summary>
        /// Returns null when the path or value name is missing, or when the stored value is not a
        /// string, for example a uint from SetDwordValue.
        /// </summary>
        public string ReadStringValue(RegistryHive hive, string path, string key)
        {
            string value = null;
            switch (hive)
            {
                case RegistryHive.ClassesRoot:
                    // Each case declares its own local under a different name because all sections
                    // of a C# switch share one declaration scope.
                    object valueMR = null;
                    // Both checks are needed: a path can exist while holding only other value
                    // names, and indexing a missing inner key would throw KeyNotFoundException.
                    if (m_hkcrPathRegValues.ContainsKey(path) && m_hkcrPathRegValues[path].ContainsKey(key))
                    {
                        valueMR = m_hkcrPathRegValues[path][key];
                    }
                    // The as cast gives null rather than throwing when the stored type differs.
                    value = valueMR as string;
                    break;
                case RegistryHive.CurrentConfig:
                    object valueMRCC = null;
                    if (m_hkccPathRegValues.ContainsKey(path) && m_hkccPathRegValues[path].ContainsKey(key))
                    {
                        valueMRCC = m_hkccPathRegValues[path][key];
                    }
                    value = valueMRCC as string;
                    break;
                case RegistryHive.CurrentUser:
                    object valueMRCU = null;
                    if (m_hkcuPathRegValues.ContainsKey(path) && m_hkcuPathRegValues[path].ContainsKey(key))
                    {
                        valueMRCU = m_hkcuPathRegValues[path][key];
                    }
                    value = valueMRCU as string;
                    break;
                case RegistryHive.Users:
                    object valueMRU = null;
                    if (m_hkuPathRegValues.ContainsKey(path) && m_hkuPathRegValues[path].ContainsKey(key))
                    {
                        valueMRU = m_hkuPathRegValues[path][key];
                    }
                    value = valueMRU as string;
                    break;
                // LocalMachine is the last case; for any other hive value no case matches and the
                // initial null is returned.
                case RegistryHive.LocalMachine:
                    object valueMRLM = null;
                    if (m_hklmPathRegValues.ContainsKey(path) && m_hklmPathRegValues[path].ContainsKey(key))
                    {
                        valueMRLM = m_hklmPathRegValues[path][key];
                    }
                    value = valueMRLM as string;
                    break;
            }
            return value;
        }

        /// <summary>
        /// A missing path, a missing name, non-uint content and an unhandled hive all give 0, which
        /// cannot be told apart from a stored 0; DoesRegistryKeyExist separates those cases.
        /// </summary>
        public uint ReadDwordValue(RegistryHive hive, string path, string key)
        {
            uint value = 0;
            switch (hive)
            {
                case RegistryHive.ClassesRoot:
                    object valueMR = null;
                    if (m_hkcrPathRegValues.ContainsKey(path) && m_hkcrPathRegValues[path].ContainsKey(key))
                    {
                        valueMR = m_hkcrPathRegValues[path][key];
                    }
                    // The is test keeps the unboxing cast from throwing InvalidCastException when
                    // the name holds a string, list or array.
                    if (valueMR != null && valueMR is uint)
                    {
                        value = (uint)valueMR;
                    }
                    break;
                case RegistryHive.CurrentConfig:
                    object valueMRCC = null;
                    if (m_hkccPathRegValues.ContainsKey(path) && m_hkccPathRegValues[path].ContainsKey(key))
                    {
                        valueMRCC = m_hkccPathRegValues[path][key];
                    }
                    if (valueMRCC != null && valueMRCC is uint)
                    {
                        value = (uint)valueMRCC;
                    }
                    break;
                case RegistryHive.CurrentUser:
                    object valueMRCU = null;
                    if (m_hkcuPathRegValues.ContainsKey(path) && m_hkcuPathRegValues[path].ContainsKey(key))
                    {
                        valueMRCU = m_hkcuPathRegValues[path][key];
                    }
                    if (valueMRCU != null && valueMRCU is uint)
                    {
                        value = (uint)valueMRCU;
                    }
                    break;
                case RegistryHive.Users:
                    object valueMRU = null;
                    if (m_hkuPathRegValues.ContainsKey(path) && m_hkuPathRegValues[path].ContainsKey(key))
                    {
                        valueMRU = m_hkuPathRegValues[path][key];
                    }
                    if (valueMRU != null && valueMRU is uint)
                    {
                        value = (uint)valueMRU;
                    }
                    break;
                case RegistryHive.LocalMachine:
                    object valueMRLM = null;
                    if (m_hklmPathRegValues.ContainsKey(path) && m_hklmPathRegValues[path].ContainsKey(key))
                    {
                        valueMRLM = m_hklmPathRegValues[path][key];
                    }
                    if (valueMRLM != null && valueMRLM is uint)
                    {
                        value = (uint)valueMRLM;
                    }
                    break;
            }
            return value;
        }

        /// <summary>
        /// Returns the stored List&lt;string&gt; instance itself, or null on any miss or type
        /// mismatch.
        /// </summary>
        public List<string> ReadMultiStringValue(RegistryHive hive, string path, string key)
        {
            List<string> value = null;
            switch (hive)
            {
                case RegistryHive.ClassesRoot:
                    object valueMR = null;
                    if (m_hkcrPathRegValues.ContainsKey(path) && m_hkcrPathRegValues[path].ContainsKey(key))
                    {
                        valueMR = m_hkcrPathRegValues[path][key];
                    }
                    // A string or array stored under this name yields null here, not an exception.
                    value = valueMR as List<string>;
                    break;
                case RegistryHive.CurrentConfig:
                    object valueMRCC = null;
                    if (m_hkccPathRegValues.ContainsKey(path) && m_hkccPathRegValues[path].ContainsKey(key))
                    {
                        valueMRCC = m_hkccPathRegValues[path][key];
                    }
                    value = valueMRCC as List<string>;
                    break;
                case RegistryHive.CurrentUser:
                    object valueMRCU = null;
                    if (m_hkcuPathRegValues.ContainsKey(path) && m_hkcuPathRegValues[path].ContainsKey(key))
                    {
                        valueMRCU = m_hkcuPathRegValues[path][key];
                    }
                    value = valueMRCU as List<string>;
                    break;
                case RegistryHive.Users:
                    object valueMRU = null;
                    if (m_hkuPathRegValues.ContainsKey(path) && m_hkuPathRegValues[path].ContainsKey(key))
                    {
                        valueMRU = m_hkuPathRegValues[path][key];
                    }
                    value = valueMRU as List<string>;
                    break;
                case RegistryHive.LocalMachine:
                    object valueMRLM = null;
                    if (m_hklmPathRegValues.ContainsKey(path) && m_hklmPathRegValues[path].ContainsKey(key))
                    {
                        valueMRLM = m_hklmPathRegValues[path][key];
                    }
                    value = valueMRLM as List<string>;
                    break;
            }
            return value;
        }

        /// <summary>
        /// Returns the stored array itself, so a caller that modifies it changes the mock's
        /// contents as well.
        /// </summary>
        public byte[] ReadBinaryValue(RegistryHive hive, string path, string key)
        {
            byte[] value = null;
            switch (hive)
            {
                case RegistryHive.ClassesRoot:
                    object valueMR = null;
                    if (m_hkcrPathRegValues.ContainsKey(path) && m_hkcrPathRegValues[path].ContainsKey(key))
                    {
                        valueMR = m_hkcrPathRegValues[path][key];
                    }
                    value = valueMR as byte[];
                    break;
                case RegistryHive.CurrentConfig:
                    object valueMRCC = null;
                    if (m_hkccPathRegValues.ContainsKey(path) && m_hkccPathRegValues[path].ContainsKey(key))
                    {
                        valueMRCC = m_hkccPathRegValues[path][key];
                    }
                    value = valueMRCC as byte[];
                    break;
                case RegistryHive.CurrentUser:
                    object valueMRCU = null;
                    if (m_hkcuPathRegValues.ContainsKey(path) && m_hkcuPathRegValues[path].ContainsKey(key))
                    {
                        valueMRCU = m_hkcuPathRegValues[path][key];
                    }
                    value = valueMRCU as byte[];
                    break;
                case RegistryHive.Users:
                    object valueMRU = null;
                    if (m_hkuPathRegValues.ContainsKey(path) && m_hkuPathRegValues[path].ContainsKey(key))
                    {
                        valueMRU = m_hkuPathRegValues[path][key];
                    }
                    value = valueMRU as byte[];
                    break;
                case RegistryHive.LocalMachine:
                    object valueMRLM = null;
                    if (m_hklmPathRegValues.ContainsKey(path) && m_hklmPathRegValues[path].ContainsKey(key))
                    {
                        valueMRLM = m_hklmPathRegValues[path][key];
                    }
                    value = valueMRLM as byte[];
                    break;
            }
            return value;
        }

        /// <summary>
        /// Subkeys are not stored separately; they are derived by scanning every stored path of the
        /// hive for the requested path plus a backslash. Example: with paths "Software\A\B" and
        /// "Software\A\C", asking for "Software" matches both, GetSubKeyString turns each into "A",
        /// and Distinct reduces the result to one entry.
        /// </summary>
        public List<string> GetSubKeyNames(RegistryHive hive, string path)
        {
            List<string> subKeys = new List<string>();
            int position;
            if(hive == RegistryHive.LocalMachine)
            {
                foreach(string keypath in m_hklmPathRegValues.Keys)
                {
                    // Requiring position 0 makes this a prefix test, and the trailing backslash
                    // keeps "Software\AB" from matching a request for "Software\A"; a stored path
                    // equal to the request is not its own subkey and is skipped.
                    position = keypath.IndexOf(path + "\\");
                    if (position == 0)
                    {
                        subKeys.Add(GetSubKeyString(keypath, path));
                    }
                }
            }
            else if(hive == RegistryHive.ClassesRoot)
            {
                foreach (string keypath in m_hkcrPathRegValues.Keys)
                {
                    position = keypath.IndexOf(path + "\\");
                    if (position == 0)
                    {
                        subKeys.Add(GetSubKeyString(keypath, path));
                    }
                }
            }
            else if (hive == RegistryHive.CurrentConfig)
            {
                foreach (string keypath in m_hkccPathRegValues.Keys)
                {
                    position = keypath.IndexOf(path + "\\");
                    if (position == 0)
                    {
                        subKeys.Add(GetSubKeyString(keypath, path));
                    }
                }
            }
            else if (hive == RegistryHive.CurrentUser)
            {
                foreach (string keypath in m_hkcuPathRegValues.Keys)
                {
                    position = keypath.IndexOf(path + "\\");
                    if (position == 0)
                    {
                        subKeys.Add(GetSubKeyString(keypath, path));
                    }
                }
            }
            else if (hive == RegistryHive.Users)
            {
                // Users is the last branch; for any other hive the list stays empty.
                foreach (string keypath in m_hkuPathRegValues.Keys)
                {
                    position = keypath.IndexOf(path + "\\");
                    if (position == 0)
                    {
                        subKeys.Add(GetSubKeyString(keypath, path));
                    }
                }
            }
            // Distinct removes repeats that arise when several deeper paths share the same next
            // segment; no sorting is applied.
            return subKeys.Distinct().ToList();
        }

        /// <summary>
        /// True only when the path exists and holds a value with exactly this name. A path that
        /// appears only as a prefix of deeper paths gives false, as does a known path without this
        /// name. A name whose stored value is null still counts as existing.
        /// </summary>
        public bool DoesRegistryKeyExist(RegistryHive hive, string path, string key)
        {
            bool retVal = false;
            switch (hive)
            {
                case RegistryHive.ClassesRoot:
                    if (m_hkcrPathRegValues.ContainsKey(path) && m_hkcrPathRegValues[path].ContainsKey(key))
                    {
                        retVal = true;
                    }                    
                    break;
                case RegistryHive.CurrentConfig:
                    if (m_hkccPathRegValues.ContainsKey(path) && m_hkccPathRegValues[path].ContainsKey(key))
                    {
                        retVal = true;
                    }
                    break;
                case RegistryHive.CurrentUser:
                    if (m_hkcuPathRegValues.ContainsKey(path) && m_hkcuPathRegValues[path].ContainsKey(key))
                    {
                        retVal = true;
                    }
                    break;
                case RegistryHive.Users:
                    if (m_hkuPathRegValues.ContainsKey(path) && m_hkuPathRegValues[path].ContainsKey(key))
                    {
                        retVal = true;
                    }
                    break;
                case RegistryHive.LocalMachine:
                    if (m_hklmPathRegValues.ContainsKey(path) && m_hklmPathRegValues[path].ContainsKey(key))
                    {
                        retVal = true;
                    }
                    break;
            }
            return retVal;
        }

        //-------------------------------------------------------------------
        // Private methods
        //

        private void SetRegistryValue(RegistryHive hive, string path, string key, object value)
        {
            // Assigning through the indexer adds the name when new and replaces the old value when
            // present, whatever its type, so a DWORD can be overwritten by a string under the same
            // name.
            if (hive == RegistryHive.LocalMachine)
            {
                if (m_hklmPathRegValues.ContainsKey(path))
                {
                    m_hklmPathRegValues[path][key] = value;
                }
                else
                {
                    // The first value for a path creates its inner dictionary; this is the only
                    // way a path comes into existence in the mock.
                    Dictionary<string, object> pathValueSet = new Dictionary<string, object>();
                    pathValueSet.Add(key, value);
                    // Adding the path also makes it visible to GetSubKeyNames scans of each of its
                    // ancestor paths.
                    m_hklmPathRegValues.Add(path, pathValueSet);
                }
            }
            else if (hive == RegistryHive.ClassesRoot)
            {
                if (m_hkcrPathRegValues.ContainsKey(path))
                {
                    m_hkcrPathRegValues[path][key] = value;
                }
                else
                {
                    Dictionary<string, object> pathValueSet = new Dictionary<string, object>();
                    pathValueSet.Add(key, value);
                    m_hkcrPathRegValues.Add(path, pathValueSet);
                }
            }
            else if (hive == RegistryHive.CurrentConfig)
            {
                if (m_hkccPathRegValues.ContainsKey(path))
                {
                    m_hkccPathRegValues[path][key] = value;
                }
                else
                {
                    Dictionary<string, object> pathValueSet = new Dictionary<string, object>();
                    pathValueSet.Add(key, value);
                    m_hkccPathRegValues.Add(path, pathValueSet);
                }
            }
            else if (hive == RegistryHive.CurrentUser)
            {
                if (m_hkcuPathRegValues.ContainsKey(path))
                {
                    m_hkcuPathRegValues[path][key] = value;
                }
                else
                {
                    Dictionary<string, object> pathValueSet = new Dictionary<string, object>();
                    pathValueSet.Add(key, value);
                    m_hkcuPathRegValues.Add(path, pathValueSet);
                }
            }
            else if (hive == RegistryHive.Users)
            {
                // Users is the last branch; a value set for any other hive is not stored.
                if (m_hkuPathRegValues.ContainsKey(path))
                {
                    m_hkuPathRegValues[path][key] = value;
                }
                else
                {
                    Dictionary<string, object> pathValueSet = new Dictionary<string, object>();
                    pathValueSet.Add(key, value);
                    m_hkuPathRegValues.Add(path, pathValueSet);
                }
            }
        }

        /// <summary>
        /// Expects key to start with path plus a separator, which GetSubKeyNames checks first;
        /// skipping path.Length + 1 characters removes that prefix and its backslash. Example: key
        /// "Software\A\B" with path "Software" gives nextPath "A\B" and returns "A".
        /// </summary>
        private string GetSubKeyString(string key, string path)
        {
            String retValue = String.Empty;
            string nextPath = key.Substring(path.Length + 1);
            int position = nextPath.IndexOf('\\');
            if (position != -1)
            {
                retValue = nextPath.Substring(0, position);
            }
            else
            {
                // With no further backslash the remainder is already one segment; key "Software\C"
                // with path "Software" returns "C".
                retValue = nextPath;
            }
            return retValue;
        }
    }
}

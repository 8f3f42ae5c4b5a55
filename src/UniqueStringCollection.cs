/*
 * UniqueStringCollection is a StringCollection whose Add skips strings already present, with an
 * order-insensitive equality check and custom serialization that stores its contents as one string
 * array. PersistedString wraps a single string with a version that is written alongside it and
 * checked when it is read back, rejecting any major.minor other than 1.0.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.Serialization;

namespace Com.HP.App.HPTools
{
    /// <summary>
    /// String collection to hold unique string adhering to the collection set rule of unique item .
    /// </summary>
    [Serializable]
    public class UniqueStringCollection : StringCollection, IObjectPersistence
    {
        static Version _version = new Version(1,0);

        public UniqueStringCollection() : base()
        {           
        }

        /// <summary>
        /// Only adds if the string to be added is unique
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public Int32 Add( String str )
        {
            // This Add hides rather than overrides the base method, so calls through a
            // StringCollection reference, AddRange, Insert and the indexer skip the uniqueness
            // check; the comparison is case-sensitive.
            if ( Contains( str ) )
            {
                // Example: with "a" and "b" stored, Add("b") returns 1 and Count stays 2.
                return IndexOf( str ) ;
            }
            else
            {
                return base.Add( str );
            }
        }

        /// <summary>
        /// Equal counts plus every item of inList being present means the same contents regardless
        /// of order, e.g. {a,b} equals {b,a}; a null inList throws.
        /// </summary>
        public bool IsEqual(UniqueStringCollection inList)
        {
            if (inList.Count != Count)
            {
                return false;
            }

            foreach (string item in inList)
            {
                if (Contains(item) == false)
                {
                    return false;
                }
            }
            // If all the test passes then both collection are equal.
            return true;
        }
        

        #region IObjectPersistence Members
        public Version Version
        {
            get
            {
                // The field is static, so every instance reports 1.0 and the setter discards any
                // value.
                return _version;
            }
            set
            {
                
            }
        }

        /// <summary>
        /// Reads the array written by GetObjectData under the same key; AddRange keeps any
        /// duplicates it contains.
        /// </summary>
        public UniqueStringCollection(SerializationInfo info, StreamingContext context)
        {
            string[] cache = (string[])info.GetValue("UniqueStringCollection", typeof(string[]));

            AddRange(cache);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            string[] cache = new string[this.Count];

            this.CopyTo(cache, 0);
            info.AddValue("UniqueStringCollection", cache);
        }

        #endregion
    }

    /// <summary>
    /// Generic string holder class that implements IObjectPersistence
    /// can be used for string that goes into the bundle.
    /// </summary>
    [Serializable]
    public class PersistedString : IObjectPersistence
    {
        protected string _str;
        protected Version _version = new Version("1.0.0.0");		// Version of the _str member


        #region IObjectPersistence Members
        public Version Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }

        protected PersistedString(SerializationInfo info, StreamingContext context)
        {
            Version version = (Version)info.GetValue("Version", Version.GetType());
            switch (version.ToString(2))
            {
                case "1.0":
                    _str = info.GetString("StringValue");
                    break;

                default:
                    string msg = String.Format("PersistedString: Version {0} is not supported.", version.ToString(2));
                    throw new SerializationException(msg);
            }
        }

        public PersistedString()
        {
            _str = string.Empty;
        }

        public PersistedString(string str)
        {
            _str = str;
        }

        public string StringValue
        {
            get
            {
                return _str;
            }
            set
            {
                _str = value;
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These two keys must match the ones the serialization constructor reads.
            info.AddValue("Version", Version);
            info.AddValue("StringValue", _str);
        }
        #endregion
    }
}

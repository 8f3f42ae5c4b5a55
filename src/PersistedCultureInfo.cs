/*
 * Wraps a CultureInfo so that .NET serialization can write and read it, tagged with a version
 * number. GetObjectData stores the version and the culture. The protected serialization
 * constructor reads the version back and restores the culture only for version 1.0, throwing
 * SerializationException for any other version. New instances start with the thread's current
 * culture, which callers can replace through CurrentCulture.
 */
using System;
using System.Globalization;
using System.Security.Permissions;
using System.Runtime.Serialization;

namespace Com.HP.App.HPTools
{

    // persisted culture info class
    [Serializable]
        public class PersistedCultureInfo : IObjectPersistence, System.Runtime.Serialization.ISerializable
    {

        protected System.Globalization.CultureInfo _cultureInfo;

        #region IObject members
        // Persists our object to a storage object (like a file stream).
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Version", this.Version);
            info.AddValue("CultureInfo", this._cultureInfo);
        }
        #endregion //IObject members

        // Un-persists our object to a storage object (like a file stream).
        protected PersistedCultureInfo(SerializationInfo info, StreamingContext context)
        {
            // this.Version works here because field initializers run before the constructor body;
            // its type tells GetValue to read the stored entry back as a System.Version.
            Version version = (Version)info.GetValue("Version", this.Version.GetType());

            // ToString(2) keeps only the major and minor parts, so any stored 1.0.x.y matches
            // "1.0".
            switch (version.ToString(2))
            {
                case "1.0":
                    this._cultureInfo = (System.Globalization.CultureInfo)info.GetValue("CultureInfo", typeof(System.Globalization.CultureInfo));
                    break;

                default:
                    string s = String.Format("PersistedCultureInfo: Version {0} is not supported.", version.ToString(2));
                    throw new SerializationException(s);
            }

            return;
        }

        #region Public Members
        public PersistedCultureInfo()
        {
            this._cultureInfo = CultureInfo.CurrentCulture;
        }

        public CultureInfo CurrentCulture
        {
            get
            {
                return this._cultureInfo;
            }
            set
            {
                this._cultureInfo = value;
            }
        }

        public System.Version Version
        {
            get
            {
                _version = new Version("1.0.0.0");
                return _version;
            }
            set
            {
                _version = value;
            }
        }
        #endregion //Public Members

        #region Protected members
        protected System.Version _version = new Version("1.0.0.0");
        #endregion

    }
}

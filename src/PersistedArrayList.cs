/*
 * ArrayList that takes over its own serialization. GetObjectData stores a version and the items as
 * an object array, and the protected constructor reads them back, refusing any version whose
 * major.minor is not 1.0.
 */
using System;
using System.Runtime;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Soap;
using System.Collections;

namespace Com.HP.App.HPTools
{
	[Serializable]
	public class PersistedArrayList : System.Collections.ArrayList, IObjectPersistence, ISerializable
	{
		protected Version _version = new Version("1.0.0.0");

		/// <summary>
		/// Constructor for deserialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected PersistedArrayList(SerializationInfo info, StreamingContext context)
		{
			// Version.GetType() reads the already-initialized _version field, so this is
			// typeof(Version).
			Version version = (Version)info.GetValue("Version", Version.GetType());
			switch (version.ToString(2))
			{
				case "1.0":
					AddRange((object[])info.GetValue("Items", typeof(object[])));
					break;
				default:
					string message = string.Format("PersistedArrayList: Version {0} is not supported.", version.ToString(2));
					throw new SerializationException(message);
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public PersistedArrayList():base()
		{
		}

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

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Version", Version);
			info.AddValue("Items", ToArray());
		}
				
	}
}

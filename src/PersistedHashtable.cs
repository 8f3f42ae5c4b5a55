/*
 * Hashtable that adds its own version entry to the base serialization and checks it when read
 * back. Keys and values are stored and restored by Hashtable itself.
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
	public class PersistedHashtable : Hashtable, IObjectPersistence
	{
		protected Version _version = new Version("1.0.0.0");

		public PersistedHashtable():base()
		{
		}

		/// <summary>
		/// Constructor for deserialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected PersistedHashtable(SerializationInfo info, StreamingContext context):base(info,context)
		{
			// Read after base(info, context), under a key name distinct from the entries
			// base.GetObjectData writes. Only major.minor 1.0 is accepted.
			Version version = (Version)info.GetValue("PersistedHashtableVersion", Version.GetType());
			switch (version.ToString(2))
			{
				case "1.0":
					break;
				default:
					string message = string.Format("PersistedHashtable: Version {0} is not supported.", version.ToString(2));
					throw new SerializationException(message);
			}
		}

		/// <summary>
		/// There is no setter, so every instance writes 1.0.0.0.
		/// </summary>
		public Version Version
		{
			get
			{
				return _version;
			}
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("PersistedHashtableVersion", Version);
			base.GetObjectData(info, context);
		}
				
	}
}

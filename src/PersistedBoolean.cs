/*
 * Serializable wrapper around one bool that writes a version alongside the value. On reading, it
 * accepts only a version whose major.minor is 1.0. The Version property can be reassigned before
 * serializing, and that stored value is what the check later sees.
 */
using System;
using System.Runtime;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Soap;

namespace Com.HP.App.HPTools
{
	[Serializable]
	public class PersistedBoolean : IObjectPersistence, ISerializable
	{
		protected bool _boolean;
		protected Version _version = new Version("1.0.0.0");

		/// <summary>
		/// Constructor for deserialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected PersistedBoolean(SerializationInfo info, StreamingContext context)
		{
			Version version = (Version)info.GetValue("Version", Version.GetType());
			switch (version.ToString(2))
			{
				case "1.0":
					// GetBoolean throws if the stream holds no BooleanValue entry.
					_boolean = info.GetBoolean("BooleanValue");
					break;
				default:
					string message = string.Format("PersistedBoolean: Version {0} is not supported.", version.ToString(2));
					throw new SerializationException(message);
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="boolean"></param>
		public PersistedBoolean(bool boolean)
		{
			_boolean = boolean;
		}

		public bool BooleanValue
		{
			get
			{
				return _boolean;
			}
			set
			{
				_boolean = value;
			}		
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
			info.AddValue("BooleanValue", _boolean);
		}
				
	}
}

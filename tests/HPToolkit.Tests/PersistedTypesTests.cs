/*
 * Serializes each persisted type with BinaryFormatter into memory and reads it back, checking that
 * the values survive. Then it sets Version to 2.0 on three of the types and expects
 * deserialization to fail with a SerializationException that names that version.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace Com.HP.App.HPTools.Tests
{
    public class PersistedTypesTests
    {
        /// <summary>
        /// Position is reset to 0 so Deserialize reads from the start of what Serialize just wrote.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, value);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        [Fact]
        public void RoundTripsKeepValues()
        {
            Assert.True(RoundTrip(new PersistedBoolean(true)).BooleanValue);
            Assert.Equal("text", RoundTrip(new PersistedString("text")).StringValue);
            PersistedCultureInfo culture = new PersistedCultureInfo();
            culture.CurrentCulture = new CultureInfo("fr-FR");
            Assert.Equal("fr-FR", RoundTrip(culture).CurrentCulture.Name);

            UniqueStringCollection strings = new UniqueStringCollection();
            strings.Add("a");
            // A duplicate Add is expected to return 0 and add nothing, so adding "a", "a", "b"
            // leaves a count of 2.
            Assert.Equal(0, strings.Add("a"));
            strings.Add("b");
            Assert.Equal(2, strings.Count);
            Assert.True(RoundTrip(strings).IsEqual(strings));
            // This collection has the same count but different members, so IsEqual is expected to
            // compare content, not just size.
            UniqueStringCollection other = new UniqueStringCollection();
            other.Add("a");
            other.Add("c");
            Assert.False(other.IsEqual(strings));

            PersistedArrayList list = new PersistedArrayList();
            list.Add("one");
            // A string and an int in the same list both survive the round trip, with their types
            // kept.
            list.Add(2);
            Assert.Equal(new object[] { "one", 2 }, RoundTrip(list).ToArray());

            PersistedHashtable table = new PersistedHashtable();
            table["key"] = "value";
            PersistedHashtable tableBack = RoundTrip(table);
            ((IDeserializationCallback)tableBack).OnDeserialization(null);
            Assert.Equal("value", tableBack["key"]);
            // A table that never had a version set is expected to come back with version 1.0.0.0.
            Assert.Equal(new Version("1.0.0.0"), tableBack.Version);
        }

        [Fact]
        public void UnsupportedVersionIsRefused()
        {
            PersistedBoolean boolean = new PersistedBoolean(true);
            boolean.Version = new Version("2.0");
            PersistedString text = new PersistedString("text");
            text.Version = new Version("2.0");
            PersistedArrayList list = new PersistedArrayList();
            list.Version = new Version("2.0");

            // Each object goes through the same round trip, so every type is held to the same
            // refusal and message.
            foreach (object value in new object[] { boolean, text, list })
            {
                // Mono's formatter wraps what the deserialization constructor throws.
                Exception refused = Record.Exception(() => RoundTrip(value));
                if (refused is TargetInvocationException)
                {
                    refused = refused.InnerException;
                }
                // Once unwrapped, the exception must be a SerializationException itself, not a
                // subclass.
                Assert.IsType<SerializationException>(refused);
                Assert.Contains("Version 2.0 is not supported", refused.Message);
            }
        }
    }
}

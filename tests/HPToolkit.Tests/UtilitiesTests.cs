/*
 * Tests three helpers: LoggerTraceListener appending to the file at its LogPath, an XmlDataModel
 * subclass round-tripping a Sample through XML and reporting its errors, and the null and
 * case-insensitive string extensions.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Com.HP.App.HPTools.LogTools;
using Com.HP.HPXML;
using Xunit;

namespace Com.HP.App.HPTools.Tests
{
    public class Sample
    {
        public string Name;
        public int Count;
    }

    /// <summary>
    /// An XmlDataModel over Sample, as a product's data model would be.
    /// </summary>
    public class SampleModel : XmlDataModel
    {
        /// <summary>
        /// Exposes the base class's protected serialize, deserialize and tree members, so the tests
        /// can call them.
        /// </summary>
        public override string ExtractXmlData()
        {
            return SerializeObjectIntoXml();
        }

        public void Load(byte[] treeData)
        {
            DeserializeXmlIntoObject(treeData, typeof(Sample));
        }

        public Sample Tree
        {
            get { return (Sample)XmlTreeObject; }
            set { XmlTreeObject = value; }
        }
    }

    public class UtilitiesTests
    {
        [Fact]
        public void LoggerTraceListenerAppendsToLogPath()
        {
            LoggerTraceListener listener = new LoggerTraceListener();
            // A random marker lets the assertion find this run's text at the end of a file that
            // may hold lines from earlier runs.
            string marker = Guid.NewGuid().ToString("N");
            listener.Write(marker);
            listener.WriteLine(" written");

            Assert.EndsWith(marker + " written" + Environment.NewLine, File.ReadAllText(listener.LogPath));
        }

        [Fact]
        public void XmlDataModelRoundTripsAndNamesItsErrors()
        {
            SampleModel model = new SampleModel();
            // With no tree set, extraction is expected to give null.
            Assert.Null(model.ExtractXmlData());
            model.Tree = new Sample { Name = "toolkit", Count = 3 };

            SampleModel loaded = new SampleModel();
            // The XML text is turned into UTF-8 bytes, the form that Load takes.
            loaded.Load(Encoding.UTF8.GetBytes(model.ExtractXmlData()));
            Assert.Equal("toolkit", loaded.Tree.Name);
            Assert.Equal(3, loaded.Tree.Count);

            // A null byte array is expected to be refused with an InvalidOperationException
            // carrying this exact message.
            Assert.Equal("treeData parameter cannot be null",
                Assert.Throws<InvalidOperationException>(() => loaded.Load(null)).Message);
            // A root element that does not match Sample is expected to fail with a
            // SerializationException whose message starts with this prefix.
            Assert.StartsWith("Error while deserializing object: ",
                Assert.Throws<SerializationException>(() => loaded.Load(Encoding.UTF8.GetBytes("<Other />"))).Message);
        }

        [Fact]
        public void ExtensionsTestNullsAndContainIgnoringCase()
        {
            object nothing = null;
            Assert.True(nothing.IsNull());
            Assert.False(nothing.IsNotNull());
            Assert.True("text".IsNotNull());

            Assert.True("Hewlett Toolkit".ContainsCaseInsensitive("TOOLKIT"));
            Assert.False("Hewlett Toolkit".ContainsCaseInsensitive("printer"));
            // A null on either side is expected to give false rather than throw.
            Assert.False(((string)null).ContainsCaseInsensitive("a"));
            Assert.False("a".ContainsCaseInsensitive(null));
        }
    }
}

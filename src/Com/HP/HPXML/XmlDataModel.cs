using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Com.HP.HPXML
{
    /// <summary>
    /// This base class may be implemented to allow any arbitrary XML structure,
    /// to be ascribed to the object for deserialization and serialization
    /// </summary>
    public abstract class XmlDataModel
    {
        private Object _xmlTreeObject;

        /// <summary>
        /// This method will cause the object to be serialized into XML format
        /// </summary>
        /// <returns>A string representation of the object as an XML node</returns>
        public abstract string ExtractXmlData();

        /// <summary>
        /// This method will take and load the XML
        /// </summary>
        /// <param name="treeData">UTF-8 encoded xml as array of bytes.</param>
        /// <param name="type">The referencing type.</param>
        /// <exception cref="System.InvalidOperationException">treeData parameter cannot be null</exception>
        /// <exception cref="System.InvalidOperationException">type parameter cannot be null</exception>
        protected void DeserializeXmlIntoObject(byte[] treeData, Type type)
        {
            if (treeData == null)
            {
                throw new InvalidOperationException("treeData parameter cannot be null");
            }
            if (type == null)
            {
                throw new InvalidOperationException("type parameter cannot be null");
            }
            try
            {
                using (MemoryStream xmlStream = new MemoryStream(treeData))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(type);
                
                    // XmlTreeObject changes only when deserialization succeeds. After a failure
                    // the previously loaded object stays in place.
                    XmlTreeObject = xmlSerializer.Deserialize(xmlStream);
                }
            }
            catch (Exception se) {
                StringBuilder messages = new StringBuilder();
                messages.Append(se.Message);
                Exception e = se;
                while (e.InnerException != null) {
                    messages.Append("\r\n").Append(e.InnerException.Message);
                    e = GetInnerException(e.InnerException);
                    if (e == null) break;
                }
                throw new SerializationException("Error while deserializing object: "+messages.ToString());
            }
        }
                
        /// <summary>
        /// This method will cause an XML object to be serialized based upon
        /// its designated format.
        /// </summary>
        /// <returns>String representation of the XML tree as a UTF-8 encode document.</returns>
        protected string SerializeObjectIntoXml()
        {
            if (XmlTreeObject != null)
            {
                try
                {
                    using (MemoryStream outStream = new MemoryStream())
                    {
                        XmlSerializer xs = new XmlSerializer(XmlTreeObject.GetType());
                        xs.Serialize(outStream, XmlTreeObject);
                        outStream.Position = 0;
                        // The stream length is cast to int, so the output must stay under
                        // int.MaxValue bytes.
                        int outSize = (int) outStream.Length;
                        byte[] outBuffer = new byte[outSize];
                        int offset = 0;
                        int nbr_read = outStream.Read(outBuffer, offset, outSize);
                        offset += nbr_read;
                        // Read may return fewer bytes than asked for, so reading continues until
                        // the buffer is full.
                        while (offset < outSize)
                        {
                            nbr_read = outStream.Read(outBuffer, offset, outSize - offset);
                            offset += nbr_read;
                        }
                        // If the serializer wrote a byte-order mark, GetString keeps it as a
                        // leading character.
                        return System.Text.Encoding.UTF8.GetString(outBuffer);
                    }
                }
                catch(Exception se) {
                    StringBuilder messages = new StringBuilder();
                    messages.Append(se.Message);
                    Exception e = se;
                    while (e.InnerException != null) {
                        messages.Append("\r\n").Append(e.InnerException.Message);
                        e = GetInnerException(e.InnerException);
                        if (e == null) break;
                    }
                    throw new SerializationException("Error while serializing object: "+messages.ToString());
                }
            }
            else
            {
                return (null);
            }
        }

        /// <summary>
        /// Generic deserialized Object
        /// </summary>
        protected Object XmlTreeObject
        {
            get { return _xmlTreeObject; }
            set { _xmlTreeObject = value; }
        }

        private Exception GetInnerException(Exception e) {
            return e.InnerException;
        }
    }
}

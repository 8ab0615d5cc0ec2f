/*
 * Lets a sorted dictionary round-trip through XmlSerializer by writing each entry as an item
 * element that holds a key element and a value element. Each key and value is serialized with an
 * XmlSerializer for its own type. WriteXml emits only the items, so the enclosing element (named
 * dictionary at the root) comes from the outer serializer. ReadXml expects the reader to be
 * positioned on that same element and consumes it through its end tag.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace DataSpot.Util
{
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue>
        : SortedDictionary<TKey, TValue>, IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // An empty element such as <dictionary/> has no end tag, so after stepping past it the
            // method returns instead of calling ReadEndElement.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Add throws on a duplicate key, so XML that lists the same key twice makes the
                // whole read fail.
                this.Add(key, value);

                reader.ReadEndElement();
                // Skipping whitespace here lets the loop test see the enclosing end tag rather
                // than a text node.
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // Keys are enumerated in sorted order, so the written items are ordered by key.
            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Serializable extension of SortedDictionary(Of String, String)
    /// </summary>
    [Serializable()]
    public class ConnectionMap : SerializableDictionary<string, string>
    {

    }
}

/*
 * Makes a Dictionary that XmlSerializer can write and read by also implementing IXmlSerializable.
 * Each entry becomes an outer element that holds a key element and a value element, each filled by
 * an XmlSerializer built for TKey or TValue. ReadXml expects exactly the layout WriteXml produces,
 * so both must use the same element names, taken from StringCache.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

/// <summary>
/// Class to provide a serializable dictionary.
/// ==> Used for generic serialization/deserialization.
/// </summary>
/// <typeparam name="TKey">Key type.</typeparam>
/// <typeparam name="TValue">Value type.</typeparam>
[Serializable]
[XmlRoot("Dictionary")]
public sealed class SerializableDictionary<TKey, TValue>
    : Dictionary<TKey, TValue>, IXmlSerializable
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public SerializableDictionary()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="info">Serialization info.</param>
    /// <param name="context">Streaming context.</param>
    protected SerializableDictionary(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    /// <summary>
    /// Mandatory function because of IXmlSerializable.
    /// </summary>
    /// <returns>None.</returns>
    public System.Xml.Schema.XmlSchema GetSchema()
    {
        // No schema is supplied, so the XML layout is set only by ReadXml and WriteXml.
        return null;
    }

    /// <summary>
    /// Read from XML.
    /// </summary>
    /// <param name="reader">Reader.</param>
    public void ReadXml(System.Xml.XmlReader reader)
    {
        XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
        XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

        // This must be checked before Read: an empty wrapper has no end element, so returning
        // early avoids the ReadEndElement at the end.
        bool wasEmpty = reader.IsEmptyElement;
        reader.Read();

        if (wasEmpty)
        {
            return;
        }

        // Each pass reads one entry, until the wrapper's end element is reached.
        while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
        {
            reader.ReadStartElement(StringCache.GetString93());

            reader.ReadStartElement(StringCache.GetString94());
            TKey key = (TKey)keySerializer.Deserialize(reader);
            
            reader.ReadEndElement();

            reader.ReadStartElement(StringCache.GetString95());
            TValue value = (TValue)valueSerializer.Deserialize(reader);                
            
            reader.ReadEndElement();

            // Add throws on a duplicate key, so XML that repeats a key fails to load.
            this.Add(key, value);

            reader.ReadEndElement();
            // Skips whitespace so the loop test sees either the next entry or the wrapper's end.
            reader.MoveToContent();
        }

        reader.ReadEndElement();
    }

    /// <summary>
    /// Write to XML.
    /// </summary>
    /// <param name="writer">Writer.</param>
    public void WriteXml(System.Xml.XmlWriter writer)
    {
        XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
        XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

        // Only entries are written here; the wrapper element read by ReadXml comes from the
        // caller.
        foreach (TKey key in this.Keys)
        {
            writer.WriteStartElement(StringCache.GetString93());

            writer.WriteStartElement(StringCache.GetString94());
            keySerializer.Serialize(writer, key);
            writer.WriteEndElement();

            writer.WriteStartElement(StringCache.GetString95());
            TValue value = this[key];
            valueSerializer.Serialize(writer, value);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}

/*
 * Converts between TunerList objects and XML text using one XmlSerializer built for TunerList. A
 * string is wrapped in a StringReader and passed to the TextReader overload, which reads through
 * an XmlReader that ignores DTDs and resolves nothing external. Serialization writes into a
 * StringWriter and returns its text.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;         

namespace COM1000AudioStreamer
{
    public class ClsTunerListSerializer
    {
        private XmlSerializer s;
        Type type;

        public ClsTunerListSerializer()
        {
            type = typeof(TunerList);
            s = new XmlSerializer(type);
        }

        public TunerList Deserialize(string xml)
        {
            TextReader r = new StringReader(xml);
            return Deserialize(r);
        }

        public TunerList Deserialize(TextReader reader)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            TunerList list;
            using (XmlReader xmlReader = XmlReader.Create(reader, settings))
            {
                list = (TunerList)s.Deserialize(xmlReader);
            }
            // The caller's reader is closed here, so it cannot be reused after deserializing.
            reader.Close();
            return list;
        }

        public string Serialize(TunerList clstunerlist)
        {
            TextWriter r = new StringWriter();
            s = new XmlSerializer(type);
            s.Serialize(r, clstunerlist);
            r.Flush();
            return r.ToString();
        }
    }   
}

// Stand-in for the host program's SDK (namespace Mivolix.Action), which can't be had here:
// the XML reading helpers that the plug-in's ReadXml rests on.
using System.Collections.Generic;
using System.Xml;

namespace Mivolix.Action
{
    public static class SerializationUtility
    {
        /// <summary>Reads the element that the reader stands on.</summary>
        public delegate void XmlElementFoundEventHandler();

        /// <summary>
        /// Reads the root element: each child element goes to the handler registered under its
        /// name, and a child with no handler is skipped.
        /// </summary>
        public static void ParseTree(XmlReader reader, IDictionary<string, XmlElementFoundEventHandler> handlers, string rootName)
        {
            reader.MoveToContent();
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement(rootName);
            if (isEmpty)
            {
                return;
            }

            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                XmlElementFoundEventHandler handler;
                if (handlers.TryGetValue(reader.LocalName, out handler))
                {
                    handler();
                }
                else
                {
                    reader.Skip();
                }
            }

            reader.ReadEndElement();
        }

        /// <summary>Moves the reader past the end of the element that it is inside.</summary>
        public static void SkipElement(XmlReader reader)
        {
            while (reader.NodeType != XmlNodeType.EndElement && !reader.EOF)
            {
                reader.Skip();
            }

            reader.ReadEndElement();
        }
    }
}

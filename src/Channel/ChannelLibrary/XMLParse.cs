/*
 * Reads an XML list of channels from a text reader into XMLChannel objects. Parsing happens in the
 * constructor, so ChannelList is complete once construction returns. The expected layout is what
 * XMLChannel.ToXmlString produces inside a TVStations root. Each Channel element opens a fresh
 * object, each child element name picks the property that the following text or CDATA fills, and
 * the closing Channel tag appends the object. Element names match without regard to case, unknown
 * child elements are ignored, and any failure surfaces as a plain Exception with a fixed or
 * prefixed message.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;

namespace ChannelLibrary
{
    public class XMLParse
    {
        /// <summary>
        /// Forward-only reader over the caller's text, consumed once by ParseXML.
        /// </summary>
        private XmlTextReader reader;
        private List<XMLChannel> chanList;


        public XMLParse(System.IO.TextReader file)
        {
            try
            {
                reader = new XmlTextReader(file);
                // With no resolver, the reader does not fetch any external DTD or entity that the
                // text refers to.
                reader.XmlResolver = null;
                chanList = new List<XMLChannel>();
            }
            catch
            {
                // Only errors from creating the reader get this generic message; errors during
                // parsing come from ParseXML.
                throw new  Exception("Error opening channels file. Possibly due to corrupted file");
               
            }
            // Parsing runs inside the constructor, so a malformed document makes construction
            // throw and no object is returned.
            ParseXML();

        }

        public List<XMLChannel> ChannelList
        {
            get { return chanList; }
        }

        private void ParseXML()
        {
            try
            {
                XMLChannel chan = new XMLChannel();
                // inChannel is true only between <Channel> and </Channel>, so field elements
                // outside a channel are read but not stored.
                bool inChannel = false;
                // Holds the lowercased name of the last child element opened. It is cleared after
                // the first text node, so only that element's first text or CDATA run is used.
                string fieldName = "";

                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // The root element is skipped so it is not taken for a field name.
                            if (!reader.Name.ToUpper().Equals("TVSTATIONS"))
                            {
                                if (reader.Name.ToUpper().Equals("CHANNEL"))
                                {
                                    chan = new XMLChannel();
                                    inChannel = true;
                                }
                                else
                                {
                                    fieldName = reader.Name.ToLower();
                                }

                            }
                            break;
                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                            if (fieldName == "country")
                            {
                                if (inChannel)
                                   chan.Country = reader.Value;

                            }
                            if (fieldName == "name")
                            {
                                if (inChannel)
                                    chan.Name = reader.Value;

                            }
                            if (fieldName == "url")
                            {
                                if (inChannel)
                                    chan.URL = reader.Value;

                            }
                            if (fieldName == "category")
                            {
                                if (inChannel)
                                    chan.Category = reader.Value;

                            }

                            if (fieldName == "description")
                            {
                                if (inChannel)
                                    chan.Description = reader.Value;

                            }
                            if (fieldName == "lastaccess")
                            {
                                // Expects a decimal tick count as written by ToXmlString.
                                // Non-numeric text throws FormatException, which the outer catch
                                // wraps.
                                if (inChannel)
                                    chan.LastAccess = new DateTime(Int64.Parse( reader.Value));

                            }
                            if (fieldName == "infourl")
                            {
                                if (inChannel)
                                    chan.InfoURL = reader.Value;

                            }
                            if (fieldName == "type")
                            {
                                if (inChannel)
                                    chan.Type = XMLChannel.GetChannelType(reader.Value);


                            }
                            if (fieldName == "playmode")
                            {
                                if (inChannel)
                                    chan.Mode = XMLChannel.GetChannelPlayMode(reader.Value);

                            }
                            fieldName = "";

                            break;
                        case XmlNodeType.EndElement:
                            if (reader.Name.ToUpper().Equals("TVSTATIONS"))
                            {

                            }
                            if (reader.Name.ToUpper().Equals("CHANNEL"))
                            {
                                inChannel = false;
                                // A new object is created at the next <Channel>, so each list
                                // entry is a separate instance.
                                chanList.Add(chan);
                             
                            }
                            break;
                        case XmlNodeType.Attribute:
                            break;
                    }

                }

               
            }
            catch (Exception e)
            {
                // Every exception, including XmlException for malformed markup, is rethrown with
                // "Unknown error : " before its message. The original exception is not attached as
                // an inner exception.
                throw new Exception("Unknown error : " + e.Message);
            }


        }



    }
}

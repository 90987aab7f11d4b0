/*
 * Represents one user tag on a channel, which it identifies by channel name and type, with a kind,
 * a date and a description, and reads and writes lists of tags as XML. GetTagsFromFile walks a
 * TAGS document with the same state machine as XMLParse. Each TAG element opens a new object, a
 * child element name picks the field for the next text or CDATA node, and the closing TAG appends
 * the object. ToXmlString writes that layout with every value in CDATA, and XMLUtils.WriteXMLFile
 * wraps the output in the TAGS root.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Xml;


namespace ChannelLibrary
{
    public class XmlTag
    {

        private string tagChannelName;
        private string tagDescription;
        private ChannelTag tagType;
        private DateTime tagDate;
        private ChannelType tagChannelType; //television or radio
       


        public string TagDescription
        {
            get { return tagDescription; }
            set { tagDescription = value; }
        }

        public DateTime TagDate
        {
            get { return tagDate; }
            set { tagDate = value; }
        }

        public ChannelTag TagType
        {
            get { return tagType; }
            set { tagType = value; }
        }

        public string TagChannelName
        {
            get { return tagChannelName; }
            set { tagChannelName = value; }
        }

      
        public ChannelType TagChannelType
        {
            get { return tagChannelType; }
            set { tagChannelType = value; }
        }


        public XmlTag()
        { }

        /// <summary>
        /// Returns null only if the reader cannot be created. Otherwise it returns a list, which is
        /// empty if no TAG element closes. Parse errors, such as a non-numeric Date, are rethrown
        /// with an "Unknown error : " prefix.
        /// </summary>
        public static List<XmlTag> GetTagsFromFile(System.IO.TextReader file)
        {
            List<XmlTag> list =  new List<XmlTag>();
            XmlTextReader reader;
            try
            {
                reader = new XmlTextReader(file);
                // With no resolver, the reader does not fetch any external DTD or entity.
                reader.XmlResolver = null;
            }
            catch 
            {
                return null;
            }

             
   
            try
            {
                XmlTag tag = new XmlTag();
                bool inTag = false;
                // Cleared after each text node, so only the first text or CDATA run inside a field
                // is stored.
                string fieldName = "";

                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (!reader.Name.ToUpper().Equals("TAGS"))
                            {
                                if (reader.Name.ToUpper().Equals("TAG"))
                                {
                                    tag = new XmlTag();
                                    inTag = true;
                                }
                                else
                                {
                                    fieldName = reader.Name.ToLower();
                                }

                            }
                            break;
                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                            if (fieldName == "channelname")
                            {
                                if (inTag)
                                    tag.tagChannelName = reader.Value;

                            }
                            if (fieldName == "type")
                            {
                                if (inTag)
                                    tag.tagType = GetTagByName(reader.Value);

                            }
                            if (fieldName == "date")
                            {
                                if (inTag)
                                    tag.tagDate = new DateTime(Int64.Parse(reader.Value));

                            }

                            if (fieldName == "description")
                            {
                                if (inTag)
                                    tag.tagDescription = reader.Value;

                            }
                            if (fieldName == "chantype")
                            {
                                if (inTag)
                                    tag.tagChannelType = reader.Value == "Television" ? ChannelType.Television : ChannelType.Radio;

                            }
                           
                            fieldName = "";

                            break;
                        case XmlNodeType.EndElement:
                            if (reader.Name.ToUpper().Equals("TAGS"))
                            {

                            }
                            if (reader.Name.ToUpper().Equals("TAG"))
                            {
                                inTag = false;
                               list.Add( tag);

                            }
                            break;
                        case XmlNodeType.Attribute:
                            break;
                    }

                }

               
            }
            catch (Exception e)
            {
                throw new Exception("Unknown error : " + e.Message);
            }
            return list;


        }

        /// <summary>
        /// Only an empty channel name is rejected. Values go into CDATA unescaped, the date as
        /// ticks, and the tag kind and channel type as enum names. For example, a Dead radio tag
        /// writes &lt;Type&gt;&lt;![CDATA[Dead]]&gt;&lt;/Type&gt; and
        /// &lt;ChanType&gt;&lt;![CDATA[Radio]]&gt;&lt;/ChanType&gt;.
        /// </summary>
        public string ToXmlString()
        {
            if (tagChannelName == "")
                throw new Exception("Tag must contain a channel name");
            
            


            string crlf = Environment.NewLine;
           
                StringBuilder inside_cdata = new StringBuilder();
                inside_cdata.AppendFormat("<TAG>{0}", crlf);
                inside_cdata.AppendFormat("\t<ChannelName><![CDATA[{0}]]></ChannelName>{1}", tagChannelName, crlf);
                inside_cdata.AppendFormat("\t<Type><![CDATA[{0}]]></Type>{1}", tagType, crlf);
                inside_cdata.AppendFormat("\t<Date><![CDATA[{0}]]></Date>{1}", tagDate.Ticks, crlf);
                inside_cdata.AppendFormat("\t<Description><![CDATA[{0}]]></Description>{1}", tagDescription, crlf);
                inside_cdata.AppendFormat("\t<ChanType><![CDATA[{0}]]></ChanType>{1}", tagChannelType.ToString(), crlf);
                
                inside_cdata.AppendFormat("</TAG>{0}", crlf);

                return inside_cdata.ToString();
            
        }

        /// <summary>
        /// Trims and lowercases before matching, so " Always " maps to Always. Unrecognised text
        /// gives None, and null throws.
        /// </summary>
        public static ChannelTag GetTagByName(string name)
        {
            switch (name.ToLower().Trim())
            {
                case "none": return ChannelTag.None;
                case "always": return ChannelTag.Always;
                case "dead": return ChannelTag.Dead;
                case "occasionally": return ChannelTag.Occasionally;
            }
            return ChannelTag.None;

        }//GetTag by name


    }
}

/*
 * Holds one TV or radio channel record and turns it into a ListView row, an XML Channel block or a
 * comma-separated line, and builds one back from such a line. All three writers run the same check
 * that name, URL and country are non-empty, in that order, so the first empty one names the
 * exception. XMLParse reads the XML form back through the static GetChannelType and
 * GetChannelPlayMode helpers. GetStateImageIndex picks a row icon from the channel type and the
 * attached XmlTag, and Equals matches channels by name alone.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace ChannelLibrary
{
    /// <summary>
    /// Tag kinds attached to a channel through XmlTag.TagType; GetStateImageIndex and XmlTagBrief
    /// both branch on these four values.
    /// </summary>
    public enum ChannelTag { None, Dead, Always, Occasionally }

    public enum ChannelPlayMode { MediaPlayer, WebBrowser }

    public enum ChannelType { Television, Radio }

    public class XMLChannel
    {


        private string chCountry, chName, chURL, chInfoURL, chCategory, chDescription;
        private bool check;
        private DateTime chLastAccess;
        private ChannelType type;
        private ChannelPlayMode mode;
        /// <summary>
        /// Single tag that selects the row icon; null counts as untagged. None of the serializers
        /// here write it.
        /// </summary>
        private XmlTag tag;
        /// <summary>
        /// Per-kind tag counts for this channel; both constructors give each channel a fresh brief
        /// with every count at zero.
        /// </summary>
        private XmlTagBrief tagBrief;

        public XmlTag Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        public XmlTagBrief TagBrief
        {
            get { return tagBrief; }
            set { tagBrief = value; }
        }
        public ChannelType Type
        {
            get { return type; }
            set { type = value; }
        }

        public ChannelPlayMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }
        public string Country
        {
            get { return chCountry; }
            set { chCountry = value; }
        }


        public string Name
        {
            get { return chName; }
            set { chName = value; }
        }

        public string URL
        {
            get { return chURL; }
            set { chURL = value; }
        }

        public string InfoURL
        {
            get { return chInfoURL; }
            set { chInfoURL = value; }
        }
        public string Category
        {
            get { return chCategory; }
            set { chCategory = value; }
        }

        public string Description
        {
            get { return chDescription; }
            set { chDescription = value; }
        }
        public DateTime LastAccess
        {
            get { return chLastAccess; }
            set { chLastAccess = value; }
        }

        public bool Check
        {
            get { return check; }
            set { check = value; }
        }

        /// <summary>
        /// Text fields start as "" so the writers' emptiness checks apply, and last access starts
        /// at a fixed date of 1 Jan 2000, midnight.
        /// </summary>
        public XMLChannel()
        {
            Country = "";
            Name = "";
            URL = "";
            InfoURL = "";
            Description = "";
            Category = "";
            Type = ChannelType.Television;
            Mode = ChannelPlayMode.MediaPlayer;
            LastAccess = new DateTime(2000, 1, 1, 0, 0, 0);
            check = true;
            tagBrief = new XmlTagBrief();
        }
        //;Country Desc;ChannelName;URL;Category;ChannelDesc;Info URL;Another URL;?;?;
        public XMLChannel(string csvLine)
        {
            char[] delim = new char[] { ',' };
            string[] fields = csvLine.Split(delim);
            if (fields.Length < 10)
                throw new Exception("Invalid CSV string");

            Country = fields[1].Replace(":;:",","); //Country Desc    
            Name = fields[2].Replace(":;:", ",");//ChannelName;    
            URL = fields[3].Replace(":;:", ",");//URL;    
            Category = fields[4].Replace(":;:", ",");//Category;
            Description = fields[5].Replace(":;:", ",");//ChannelDesc;    
            InfoURL = fields[6].Replace(":;:", ",");
            Mode = GetChannelPlayMode(fields[8]);
            Type = GetChannelType(fields[9]);

            LastAccess = new DateTime(2000, 1, 1, 0, 0, 0);
            check = true;
            tagBrief = new XmlTagBrief();
        }


        /// <summary>
        /// Builds a row with the country in the first column and name, URL, category, description
        /// and info URL as subitems. Tag holds this channel so XMLChannelComparer can sort rows by
        /// it. The row starts unchecked regardless of Check, and its state image comes from
        /// GetStateImageIndex.
        /// </summary>
        public ListViewItem ToListViewItem()
        {
            if (chName == "")
                throw new Exception("Channel must have a name");
            else if (chURL == "")
                throw new Exception("Please enter a URL address for channel " + chName);
            else if (chCountry == "")
                throw new Exception("Please enter a country name for channel " + chName);

            ListViewItem item = new ListViewItem(chCountry);
            item.SubItems.Add(chName);
            item.SubItems.Add(chURL);
            item.SubItems.Add(chCategory);
            item.SubItems.Add(chDescription);
            item.SubItems.Add(chInfoURL);
            item.Tag = this;
            item.Checked = false;
            item.StateImageIndex = GetStateImageIndex(this);
            item.Font = new System.Drawing.Font("Segoi", 9);
            return item;
        }

        /// <summary>
        /// With withCDATA, each text value goes into a CDATA section verbatim. Without it,
        /// SecurityElement.Escape turns &amp;, &lt;, &gt;, quotes and apostrophes into entities. In
        /// both forms LastAccess is written as DateTime ticks and PlayMode and Type as enum names
        /// such as "MediaPlayer", which are the forms XMLParse converts back. Check, Tag and
        /// TagBrief are not written.
        /// </summary>
        public string ToXmlString(bool withCDATA)
        {
            if (chName == "")
                throw new Exception("Channel must have a name");
            else if (chURL == "")
                throw new Exception("Please enter a URL address for channel " + chName);
            else if (chCountry == "")
                throw new Exception("Please enter a country name for channel " + chName);


            string crlf = Environment.NewLine;
            if (withCDATA)
            {
                StringBuilder inside_cdata = new StringBuilder();
                inside_cdata.AppendFormat("<Channel>{0}", crlf);
                inside_cdata.AppendFormat("\t<Country><![CDATA[{0}]]></Country>{1}", chCountry, crlf);
                inside_cdata.AppendFormat("\t<Name><![CDATA[{0}]]></Name>{1}", chName, crlf);
                inside_cdata.AppendFormat("\t<URL><![CDATA[{0}]]></URL>{1}", chURL, crlf);
                inside_cdata.AppendFormat("\t<Category><![CDATA[{0}]]></Category>{1}", chCategory, crlf);
                inside_cdata.AppendFormat("\t<Description><![CDATA[{0}]]></Description>{1}", chDescription, crlf);
                inside_cdata.AppendFormat("\t<InfoURL><![CDATA[{0}]]></InfoURL>{1}", chInfoURL, crlf);
                inside_cdata.AppendFormat("\t<LastAccess><![CDATA[{0}]]></LastAccess>{1}", chLastAccess.Ticks.ToString(), crlf);
                inside_cdata.AppendFormat("\t<PlayMode><![CDATA[{0}]]></PlayMode>{1}", mode, crlf);
                inside_cdata.AppendFormat("\t<Type><![CDATA[{0}]]></Type>{1}", type, crlf);
                
                inside_cdata.AppendFormat("</Channel>{0}", crlf);

                return inside_cdata.ToString();
            }


            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<Channel>{0}", crlf);
            sb.AppendFormat("\t<Country>{0}</Country>{1}", System.Security.SecurityElement.Escape(chCountry), crlf);
            sb.AppendFormat("\t<Name>{0}</Name>{1}", System.Security.SecurityElement.Escape(chName), crlf);
            sb.AppendFormat("\t<URL>{0}</URL>{1}", System.Security.SecurityElement.Escape(chURL), crlf);
            sb.AppendFormat("\t<Category>{0}</Category>{1}", System.Security.SecurityElement.Escape(chCategory), crlf);
            sb.AppendFormat("\t<Description>{0}</Description>{1}", System.Security.SecurityElement.Escape(chDescription), crlf);
            sb.AppendFormat("\t<InfoURL>{0}</InfoURL>{1}", System.Security.SecurityElement.Escape(chInfoURL), crlf);
            sb.AppendFormat("\t<LastAccess>{0}</LastAccess>{1}", chLastAccess.Ticks.ToString(), crlf);
            sb.AppendFormat("\t<PlayMode>{0}</PlayMode>{1}", mode, crlf);
            sb.AppendFormat("\t<Type>{0}</Type>{1}", type, crlf);
            sb.AppendFormat("</Channel>{0}", crlf);

            return sb.ToString();

        }

        /// <summary>
        /// Writes the line the CSV constructor reads: a leading comma, then nine fields with a
        /// comma after every one except the last, then a newline. Commas inside text become ":;:"
        /// so they cannot split the line, e.g. name "A, B" is written as "A:;: B". Ticks and enum
        /// names contain no commas.
        /// </summary>
        public string ToCsvString()
        {
            if (chName == "")
                throw new Exception("Channel must have a name");
            else if (chURL == "")
                throw new Exception("Please enter a URL address for channel " + chName);
            else if (chCountry == "")
                throw new Exception("Please enter a country name for channel " + chName);


            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(",{0},", chCountry.Replace(",", ":;:"));
            sb.AppendFormat("{0},", chName.Replace(",", ":;:"));
            sb.AppendFormat("{0},", chURL.Replace(",", ":;:"));
            sb.AppendFormat("{0},", chCategory.Replace(",", ":;:"));
            sb.AppendFormat("{0},", chDescription.Replace(",", ":;:"));
            sb.AppendFormat("{0},", chInfoURL.Replace(",", ":;:"));
            sb.AppendFormat("{0},", chLastAccess.Ticks.ToString());
            sb.AppendFormat("{0},", mode);
            sb.AppendFormat("{0}{1}", type, Environment.NewLine);
            return sb.ToString();
        }

        /// <summary>
        /// Matches case-insensitively. Any other text, including "", gives Television, and a null
        /// argument throws from ToLower.
        /// </summary>
        public static ChannelType GetChannelType(string channelType)
        {
            switch (channelType.ToLower())
            {
                case "television": return ChannelType.Television;
                case "radio": return ChannelType.Radio;
            }

            return ChannelType.Television;
        }

        /// <summary>
        /// Matches case-insensitively. Any unrecognised text gives MediaPlayer, and null throws
        /// from ToLower.
        /// </summary>
        public static ChannelPlayMode GetChannelPlayMode(string channelPlayMode)
        {
            switch (channelPlayMode.ToLower())
            {
                case "mediaplayer": return ChannelPlayMode.MediaPlayer;
                case "webbrowser": return ChannelPlayMode.WebBrowser;
            }

            return ChannelPlayMode.MediaPlayer;
        }


        /// <summary>
        /// Radio uses icons 0, 3, 4 and 5, and every other type uses 1, 6, 7 and 8, for no tag or
        /// None, Always, Dead and Occasionally in that order. For example, a television channel
        /// tagged Dead gets 7 and an untagged radio channel gets 0. A TagType outside the four
        /// named values drops out of the switch and gets 0.
        /// </summary>
        public static int GetStateImageIndex(XMLChannel chan)
        {
            if (chan.Type == ChannelType.Radio)
            {
                if (chan.Tag == null)
                    return 0;
                switch (chan.Tag.TagType)
                {
                    case ChannelTag.Always: return 3;
                    case ChannelTag.Dead: return 4;
                    case ChannelTag.Occasionally: return 5;
                    case ChannelTag.None: return 0;

                }
            }
            else
            { // type is television
                if (chan.Tag == null)
                    return 1;
                switch (chan.Tag.TagType)
                {
                    case ChannelTag.Always: return 6;
                    case ChannelTag.Dead: return 7;
                    case ChannelTag.Occasionally: return 8;
                    case ChannelTag.None: return 1;

                }
            }
            return 0;
        }



        /// <summary>
        /// Equality uses only the case-sensitive Name, so list lookups such as Contains or Remove
        /// treat two channels with the same name as one. The argument is cast directly, so a
        /// non-XMLChannel argument throws InvalidCastException.
        /// </summary>
        public override bool Equals(object obj)
        {
            XMLChannel chan = (XMLChannel)obj;
             return (this.Name.Equals(chan.Name));
        }


        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


       
        
    }
}

/*
 * Orders tags with television tags before all others, then by the type's name, then by channel
 * name ignoring case. With the two declared ChannelType values, the name decides whenever the
 * types match, so radio "abc" sorts after television "Zed".
 */
using System;
using System.Collections.Generic;

namespace ChannelLibrary
{
    public class XmlTagComparer : IComparer<XmlTag>
    {


        public int Compare(XmlTag x, XmlTag y)
        {
            if ((x.TagChannelType == ChannelType.Television) && (y.TagChannelType != ChannelType.Television))
                return -1;
            else if ((y.TagChannelType == ChannelType.Television) && (x.TagChannelType != ChannelType.Television))
                return 1;


            int result = x.TagChannelType.ToString().CompareTo(y.TagChannelType.ToString());
            if (result == 0)
                return x.TagChannelName.ToLower().CompareTo(y.TagChannelName.ToLower());
            else
                return result;

        }
    }

}

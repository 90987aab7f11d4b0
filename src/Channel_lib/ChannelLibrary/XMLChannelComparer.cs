/*
 * Two sort orders for channels. XMLChannelComparer sorts ListView rows through the XMLChannel that
 * ToListViewItem stores in each row's Tag. Countries equal to "USA", in any case, come first,
 * followed by order of country and then name, using culture-aware, case-sensitive CompareTo.
 * XmlChannelComparer2 orders channels by lowercased name alone.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

namespace ChannelLibrary
{
    public class XMLChannelComparer : IComparer
    {
        public int Compare(object a, object b)
        {
            // Both arguments must be ListViewItems whose Tag is an XMLChannel, or the casts throw
            // InvalidCastException.
            XMLChannel channel1 = (XMLChannel)((ListViewItem)a).Tag;
            XMLChannel channel2 = (XMLChannel)((ListViewItem)b).Tag;

            if ((channel1.Country.ToUpper() == "USA") && (channel2.Country.ToUpper() != "USA"))
                return -1;
            else if ((channel2.Country.ToUpper() == "USA") && (channel1.Country.ToUpper() != "USA"))
                return 1;

            int result = channel1.Country.CompareTo(channel2.Country);
            if (result == 0)
                return channel1.Name.CompareTo(channel2.Name);
            else
                return result;

        }
    }

    public class XmlChannelComparer2 : IComparer<XMLChannel> 
    {
        public int Compare(XMLChannel x, XMLChannel y)
        {
          return x.Name.ToLower().CompareTo(y.Name.ToLower());
       }
    }
}

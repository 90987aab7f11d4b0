/*
 * These tests cover channels shown as Windows Forms ListView rows. They check the required-field
 * checks shared by the XML, CSV and ListView outputs, the columns and state icon of a row, and the
 * order produced by the two channel comparers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ChannelLibrary;
using Xunit;

namespace ChannelLibrary.Tests
{
    public class ChannelRowTests
    {
        [Theory]
        [InlineData("Name", "Channel must have a name")]
        [InlineData("URL", "Please enter a URL address for channel CNN")]
        [InlineData("Country", "Please enter a country name for channel CNN")]
        public void ChannelWithoutRequiredFieldIsRefused(string field, string message)
        {
            XMLChannel chan = Sample.Channel("USA", "CNN", ChannelType.Television);
            // Reflection blanks whichever string property the case names, so one theory covers
            // each required field. Since Name stays "CNN" in the other cases, their messages can
            // name the channel.
            typeof(XMLChannel).GetProperty(field).SetValue(chan, "");

            // All three outputs must refuse the channel with the identical message.
            Assert.Equal(message, Assert.Throws<Exception>(() => chan.ToXmlString(true)).Message);
            Assert.Equal(message, Assert.Throws<Exception>(() => chan.ToCsvString()).Message);
            Assert.Equal(message, Assert.Throws<Exception>(() => chan.ToListViewItem()).Message);
        }

        /// <summary>
        /// Expected icons: no tag or a None tag gives 0 for radio and 1 for television. Always,
        /// Dead and Occasionally give 3, 4 and 5 for radio, and 6, 7 and 8 for television.
        /// </summary>
        [Theory]
        [InlineData(ChannelType.Radio, null, 0)]
        [InlineData(ChannelType.Radio, ChannelTag.Always, 3)]
        [InlineData(ChannelType.Radio, ChannelTag.Dead, 4)]
        [InlineData(ChannelType.Radio, ChannelTag.Occasionally, 5)]
        [InlineData(ChannelType.Radio, ChannelTag.None, 0)]
        [InlineData(ChannelType.Television, null, 1)]
        [InlineData(ChannelType.Television, ChannelTag.Always, 6)]
        [InlineData(ChannelType.Television, ChannelTag.Dead, 7)]
        [InlineData(ChannelType.Television, ChannelTag.Occasionally, 8)]
        [InlineData(ChannelType.Television, ChannelTag.None, 1)]
        public void ListViewRowShowsTheChannelAndItsStateIcon(ChannelType type, ChannelTag? tagType, int icon)
        {
            XMLChannel chan = Sample.Channel("Germany", "ZDF", type);
            if (tagType.HasValue)
                chan.Tag = Sample.Tag(type, "ZDF", tagType.Value);

            ListViewItem item = chan.ToListViewItem();

            // The six columns must appear in this order, with the country as the first column.
            string[] columns = { chan.Country, chan.Name, chan.URL, chan.Category, chan.Description, chan.InfoURL };
            Assert.Equal(columns, item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            // The row keeps the very same channel object, which the sort test below reads back
            // through Tag.
            Assert.Same(chan, item.Tag);
            Assert.Equal(icon, item.StateImageIndex);
        }

        [Fact]
        public void ListViewRowsSortWithUsaFirstThenByCountryAndName()
        {
            ListViewItem[] rows =
            {
                Sample.Channel("Germany", "ZDF", ChannelType.Television).ToListViewItem(),
                Sample.Channel("USA", "NBC", ChannelType.Television).ToListViewItem(),
                Sample.Channel("Austria", "ORF", ChannelType.Television).ToListViewItem(),
                Sample.Channel("USA", "ABC", ChannelType.Television).ToListViewItem(),
                Sample.Channel("Germany", "ARD", ChannelType.Television).ToListViewItem(),
            };

            // XMLChannelComparer is applied here to ListViewItems, not to channels.
            Array.Sort(rows, new XMLChannelComparer());

            // USA comes first (ABC, NBC), then the other countries alphabetically: Austria's ORF,
            // then Germany's ARD and ZDF, with names alphabetical within a country.
            Assert.Equal(new[] { "ABC", "NBC", "ORF", "ARD", "ZDF" }, rows.Select(r => ((XMLChannel)r.Tag).Name));
        }

        [Fact]
        public void ChannelsSortByNameIgnoringCase()
        {
            List<XMLChannel> channels = new List<XMLChannel>
            {
                Sample.Channel("USA", "cnn", ChannelType.Television),
                Sample.Channel("France", "Arte", ChannelType.Television),
                Sample.Channel("UK", "BBC", ChannelType.Radio),
            };

            // XmlChannelComparer2 orders by name without regard to case, so "cnn" sorts after
            // "BBC".
            channels.Sort(new XmlChannelComparer2());

            Assert.Equal(new[] { "Arte", "BBC", "cnn" }, channels.Select(c => c.Name));
            // Names that differ only in case compare as equal.
            Assert.Equal(0, new XmlChannelComparer2().Compare(channels[2], Sample.Channel("USA", "CNN", ChannelType.Television)));
        }
    }
}

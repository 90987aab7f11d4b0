/*
 * These helpers build test channels and tags from a few arguments, with the remaining fields
 * derived from them. They also assert that two channels match field by field, and the channel,
 * file and tag tests all share them.
 */
using System;
using ChannelLibrary;
using Xunit;

namespace ChannelLibrary.Tests
{
    internal static class Sample
    {
        public static XMLChannel Channel(string country, string name, ChannelType type)
        {
            // Mode and LastAccess keep whatever the parameterless constructor gives them.
            XMLChannel chan = new XMLChannel();
            chan.Country = country;
            chan.Name = name;
            chan.URL = "http://stream.example/" + name.Length;
            chan.Category = "News";
            chan.Description = "Live from " + country;
            // Description and InfoURL both embed the country, so channels from different countries
            // differ in these fields.
            chan.InfoURL = "http://info.example/" + country;
            chan.Type = type;
            return chan;
        }

        public static XmlTag Tag(ChannelType type, string channelName, ChannelTag tagType)
        {
            XmlTag tag = new XmlTag();
            tag.TagChannelType = type;
            tag.TagChannelName = channelName;
            tag.TagType = tagType;
            return tag;
        }

        public static void AssertSameChannel(XMLChannel expected, XMLChannel actual, bool withLastAccess)
        {
            Assert.Equal(expected.Country, actual.Country);
            Assert.Equal(expected.Name, actual.Name);
            Assert.Equal(expected.URL, actual.URL);
            Assert.Equal(expected.Category, actual.Category);
            Assert.Equal(expected.Description, actual.Description);
            Assert.Equal(expected.InfoURL, actual.InfoURL);
            Assert.Equal(expected.Mode, actual.Mode);
            Assert.Equal(expected.Type, actual.Type);
            // LastAccess is compared only on request; the CSV round trip passes false.
            if (withLastAccess)
                Assert.Equal(expected.LastAccess, actual.LastAccess);
        }
    }
}

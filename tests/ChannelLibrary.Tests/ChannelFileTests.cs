/*
 * These are round-trip tests for channel persistence. XML fragments are read with XMLParse,
 * encrypted files are written by WriteXMLFile and opened with DecryptString, and CSV lines are
 * read by the XMLChannel constructor. Malformed XML, bytes that are not encrypted and short CSV
 * lines must throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ChannelLibrary;
using Xunit;

namespace ChannelLibrary.Tests
{
    public class ChannelFileTests
    {
        private static List<XMLChannel> TwoChannels()
        {
            // The commas in the country and name, and the ampersand and angle brackets set in the
            // description below, check escaping in both the XML and the CSV forms.
            XMLChannel radio = Sample.Channel("Congo, Republic of", "Radio, Classique", ChannelType.Radio);
            radio.Category = "Music, Talk";
            radio.Description = "Jazz & <blues>";
            radio.Mode = ChannelPlayMode.WebBrowser;
            // LastAccess is set explicitly so the XML round trips can compare it exactly.
            radio.LastAccess = new DateTime(2024, 5, 6, 7, 8, 9);
            return new List<XMLChannel> { radio, Sample.Channel("USA", "CNN", ChannelType.Television) };
        }

        private static void AssertSameList(List<XMLChannel> expected, List<XMLChannel> actual)
        {
            Assert.Equal(expected.Count, actual.Count);
            for (int i = 0; i < expected.Count; i++)
                Sample.AssertSameChannel(expected[i], actual[i], true);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void XMLParseReadsEveryFieldOfEachChannel(bool withCDATA)
        {
            List<XMLChannel> channels = TwoChannels();
            // Each ToXmlString call yields one channel element, and wrapping them in a TVStations
            // root gives XMLParse a whole document. Both CDATA settings must parse back to the
            // same fields, in the same order.
            string xml = "<TVStations>" + channels[0].ToXmlString(withCDATA) + channels[1].ToXmlString(withCDATA) + "</TVStations>";

            AssertSameList(channels, new XMLParse(new StringReader(xml)).ChannelList);
        }

        [Fact]
        public void XMLParseRefusesMalformedXml()
        {
            // The Name element is never closed, so the XML is malformed.
            Exception e = Assert.Throws<Exception>(() => new XMLParse(new StringReader("<TVStations><Channel><Name>CNN</Channel>")));
            Assert.StartsWith("Unknown error", e.Message);
        }

        [Fact]
        public void EncryptedChannelFileLoadsBackInOrder()
        {
            List<XMLChannel> channels = TwoChannels();
            string path = Path.GetTempFileName();
            try
            {
                Assert.True(XMLUtils.WriteXMLFile(path, channels, true));
                byte[] data = File.ReadAllBytes(path);
                // Decoding the raw bytes as UTF-8 must not reveal the root element name, which
                // shows the file is not stored as plain XML.
                Assert.DoesNotContain("TVStations", Encoding.UTF8.GetString(data));

                AssertSameList(channels, new XMLParse(new StringReader(XMLUtils.DecryptString(data))).ChannelList);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void DecryptStringRefusesBytesThatAreNotAnEncryptedFile()
        {
            Assert.Throws<Exception>(() => XMLUtils.DecryptString(Encoding.UTF8.GetBytes("<TVStations></TVStations>")));
        }

        [Fact]
        public void CsvLineGivesTheChannelBack()
        {
            XMLChannel chan = TwoChannels()[0];
            // ToCsvString ends its line with a line break, which is removed before the line is fed
            // back to the constructor.
            string line = chan.ToCsvString().TrimEnd('\r', '\n');

            // The comma inside "Radio, Classique" is written as ":;:", so it cannot split the
            // field.
            Assert.Contains("Radio:;: Classique", line);
            // false skips LastAccess, which this CSV round trip is not checked to keep.
            Sample.AssertSameChannel(chan, new XMLChannel(line), false);
        }

        [Fact]
        public void CsvLineOfFewerThanTenFieldsIsRefused()
        {
            // This line has nine comma-separated fields, one fewer than the ten the message refers
            // to.
            Exception e = Assert.Throws<Exception>(() => new XMLChannel(",USA,CNN,http://cnn.example,News,,,0,MediaPlayer"));
            Assert.Equal("Invalid CSV string", e.Message);
        }
    }
}

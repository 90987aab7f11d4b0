/*
 * These tests cover XmlTag: an encrypted round trip through WriteXMLFile, DecryptString and
 * XmlTag.GetTagsFromFile, the check for a missing channel name, and lookup by name. They also
 * check the order given by XmlTagComparer and the per-type counts and score kept by XmlTagBrief.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ChannelLibrary;
using Xunit;

namespace ChannelLibrary.Tests
{
    public class TagTests
    {
        [Fact]
        public void EncryptedTagFileLoadsBack()
        {
            XmlTag tag = Sample.Tag(ChannelType.Radio, "BBC Radio 1", ChannelTag.Occasionally);
            // The date includes seconds, so the full time must survive the file.
            tag.TagDate = new DateTime(2025, 1, 2, 3, 4, 5);
            tag.TagDescription = "news at nine";
            string path = Path.GetTempFileName();
            try
            {
                // WriteXMLFile takes a list of tags as well as a list of channels.
                Assert.True(XMLUtils.WriteXMLFile(path, new List<XmlTag> { tag, Sample.Tag(ChannelType.Television, "CNN", ChannelTag.Dead) }, true));

                // GetTagsFromFile reads the decrypted XML text and keeps the tags in file order.
                List<XmlTag> tags = XmlTag.GetTagsFromFile(new StringReader(XMLUtils.DecryptString(File.ReadAllBytes(path))));

                Assert.Equal(2, tags.Count);
                Assert.Equal("BBC Radio 1", tags[0].TagChannelName);
                Assert.Equal(ChannelTag.Occasionally, tags[0].TagType);
                Assert.Equal(tag.TagDate, tags[0].TagDate);
                Assert.Equal("news at nine", tags[0].TagDescription);
                Assert.Equal(ChannelType.Radio, tags[0].TagChannelType);
                Assert.Equal(ChannelType.Television, tags[1].TagChannelType);
                Assert.Equal(ChannelTag.Dead, tags[1].TagType);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TagWithoutChannelNameOrKnownTypeIsRefusedOrNone()
        {
            // A tag with an empty channel name cannot be written out.
            Exception e = Assert.Throws<Exception>(() => Sample.Tag(ChannelType.Radio, "", ChannelTag.Dead).ToXmlString());
            Assert.Equal("Tag must contain a channel name", e.Message);
            // An unknown name yields None instead of throwing.
            Assert.Equal(ChannelTag.None, XmlTag.GetTagByName("favourite"));
            // Lookup trims the name and ignores case.
            Assert.Equal(ChannelTag.Dead, XmlTag.GetTagByName(" DEAD "));
        }

        [Fact]
        public void TagsSortTelevisionFirstThenByChannelNameIgnoringCase()
        {
            List<XmlTag> tags = new List<XmlTag>
            {
                Sample.Tag(ChannelType.Radio, "zulu", ChannelTag.None),
                Sample.Tag(ChannelType.Television, "ZDF", ChannelTag.None),
                Sample.Tag(ChannelType.Radio, "Alpha", ChannelTag.None),
                Sample.Tag(ChannelType.Television, "ard", ChannelTag.None),
            };

            // Television tags come before radio tags, and within each type tags sort by channel
            // name without regard to case.
            tags.Sort(new XmlTagComparer());

            Assert.Equal(new[] { "ard", "ZDF", "Alpha", "zulu" }, tags.Select(t => t.TagChannelName));
            // The tag types differ (None against Dead), yet the result is 0, so only channel type
            // and name are compared.
            Assert.Equal(0, new XmlTagComparer().Compare(tags[0], Sample.Tag(ChannelType.Television, "ARD", ChannelTag.Dead)));
        }

        [Fact]
        public void TagBriefCountsEachTypeAndScores()
        {
            XmlTagBrief brief = new XmlTagBrief();
            // AddTag must accept every type, None included.
            foreach (ChannelTag type in new[] { ChannelTag.Always, ChannelTag.Always, ChannelTag.Occasionally, ChannelTag.Dead, ChannelTag.None })
                Assert.True(brief.AddTag(Sample.Tag(ChannelType.Radio, "BBC", type)));

            // The counter for Occasionally is spelled Occasionaly.
            Assert.Equal(new[] { 2, 1, 1, 1 }, new[] { brief.Always, brief.Occasionaly, brief.Dead, brief.None });
            // The expected score of 3 matches two points per Always plus one per Occasionally,
            // minus two per Dead, with None adding nothing: 4 + 1 - 2.
            Assert.Equal(2 * 2 + 1 - 1 * 2, brief.Brief);
        }
    }
}

/*
 * Main takes exactly two paths, a CSV input and an output file. Each non-blank CSV line becomes an
 * XMLChannel, and the whole list is written with XMLUtils.WriteXMLFile. The written bytes are then
 * read back through DecryptString and XMLParse, sorted with XmlChannelComparer2, and printed as
 * CSV lines. Any exception on the way ends the run with its message and exit code 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ChannelLibrary;

namespace ChannelExample
{
    // Reads channels from a CSV file, saves them encrypted, loads them back and prints them sorted by name.
    public class Program
    {
        public static int Main(string[] args)
        {
            // With any other argument count it exits with 1 before any file is read or written.
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: ChannelExample <channels.csv> <encrypted output file>");
                return 1;
            }

            try
            {
                List<XMLChannel> list = new List<XMLChannel>();
                // Whitespace-only lines are skipped; any other line that XMLChannel cannot parse
                // throws into the catch below.
                foreach (string line in File.ReadAllLines(args[0]))
                    if (line.Trim() != "")
                        list.Add(new XMLChannel(line));

                if (!XMLUtils.WriteXMLFile(args[1], list, true))
                    throw new Exception("Cannot write " + args[1]);

                // The list is reloaded from disk rather than reused, so the printed output
                // reflects what the file actually holds.
                XMLParse parse = new XMLParse(new StringReader(XMLUtils.DecryptString(File.ReadAllBytes(args[1]))));
                List<XMLChannel> loaded = parse.ChannelList;
                loaded.Sort(new XmlChannelComparer2());

                foreach (XMLChannel chan in loaded)
                    Console.Write(chan.ToCsvString());
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
            return 0;
        }
    }
}

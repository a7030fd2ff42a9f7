/*
 * Checks SeekableXmlParser against a small XML file in a fresh temporary folder. Reads report
 * success through a bool and an out value. A failure returns false and writes a tab-delimited line
 * with a SeekableXmlParser code to the error log instead of throwing. The log file appears only
 * after a failure. Setters add missing attributes, Append and Remove add and drop a child element,
 * and mismatched attribute and value arrays are refused.
 */
using System;
using System.IO;
using CylaTro.Xml;
using Xunit;

namespace KM_Calendario.Tests
{
    public class SeekableXmlParserTests : IDisposable
    {
        /// <summary>
        /// A random folder name gives each test instance its own files, and Dispose removes the
        /// folder together with the error log.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string errorLog;
        private readonly SeekableXmlParser parser;

        public SeekableXmlParserTests()
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "settings.xml");
            File.WriteAllText(path, "<root><item count=\"3\" empty=\"\" /></root>");
            errorLog = Path.Combine(folder, "error.log");
            parser = new SeekableXmlParser(path, errorLog, true);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ReadsAnIntAttribute()
        {
            int value;
            Assert.True(parser.GetNodeAttributeInt("/root/item", "count", out value));
            Assert.Equal(3, value);
            // Since the log is written only on failure, its absence shows that the read succeeded
            // cleanly.
            Assert.False(File.Exists(errorLog));
        }

        [Fact]
        public void MissingNodeOrEmptyAttributeReturnsFalseAndLogsItsCode()
        {
            int value;
            // A missing node puts two codes in the log, 002 and 008.
            Assert.False(parser.GetNodeAttributeInt("/root/missing", "count", out value));
            string log = File.ReadAllText(errorLog);
            Assert.Contains("\tSeekableXmlParser_002\t", log);
            Assert.Contains("\tSeekableXmlParser_008\t", log);

            // The empty string is not a number, so the read fails with code 006.
            Assert.False(parser.GetNodeAttributeInt("/root/item", "empty", out value));
            Assert.Contains("\tSeekableXmlParser_006\t", File.ReadAllText(errorLog));
        }

        [Fact]
        public void SettingAMissingAttributeAddsIt()
        {
            string label;
            int id;
            Assert.True(parser.SetNodeAttributeString("/root/item", "label", "seven"));
            Assert.True(parser.SetNodeAttributeInt("/root/item", "id", 7));

            Assert.True(parser.GetNodeAttributeString("/root/item", "label", out label));
            Assert.Equal("seven", label);
            Assert.True(parser.GetNodeAttributeInt("/root/item", "id", out id));
            Assert.Equal(7, id);
        }

        [Fact]
        public void AppendsAChildAndRemovesIt()
        {
            int value;
            Assert.True(parser.Append("/root", "child", new[] { "id", "label" }, new[] { "7", "seven" }));
            Assert.True(parser.GetNodeAttributeInt("/root/child", "id", out value));
            Assert.Equal(7, value);

            Assert.True(parser.Remove("/root/child"));
            // After Remove the same lookup fails, which also writes to the error log.
            Assert.False(parser.GetNodeAttributeInt("/root/child", "id", out value));
        }

        [Fact]
        public void AttributesAndValuesOfDifferentCountsReturnFalse()
        {
            // Two names against one value, and then one name against no value: both calls return
            // false, and the test accepts 017 and 009 without tying each code to a call.
            Assert.False(parser.Append("/root", "child", new[] { "id", "label" }, new[] { "7" }));
            Assert.False(parser.SetNodeAttributeString("/root/item", new[] { "count" }, new string[0]));
            string log = File.ReadAllText(errorLog);
            Assert.Contains("\tSeekableXmlParser_017\t", log);
            Assert.Contains("\tSeekableXmlParser_009\t", log);
        }
    }
}

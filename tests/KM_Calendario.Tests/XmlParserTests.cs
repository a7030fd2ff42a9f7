/*
 * Checks XmlParser, which loads an XML file, reads node text and attributes as strings, ints or
 * bools, changes them in memory and writes them out with Save. Unlike SeekableXmlParser, which
 * returns false and logs, a file that fails to load raises ExceptionInformation with code
 * XmlParser_001. Each test starts from the same small file in its own temporary folder. The round
 * trip reloads that file both with a new XmlParser and with a plain XmlDocument, so the saved file
 * is checked directly and not only through the parser's own view. The remaining tests cover adding
 * attributes an element lacks and the array overload that can append a missing node.
 */
using System;
using System.IO;
using System.Xml;
using CylaTro.Exception;
using CylaTro.Xml;
using Xunit;

namespace KM_Calendario.Tests
{
    public class XmlParserTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string path;

        public XmlParserTests()
        {
            Directory.CreateDirectory(folder);
            path = Path.Combine(folder, "settings.xml");
            // item has inner text and three attributes covering the string, int and bool getters,
            // and the empty other element is the target for RemoveNode.
            File.WriteAllText(path, "<root><item name=\"a\" count=\"3\" enabled=\"true\">text</item><other /></root>");
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ReadsChangesRemovesAddsAndSaves()
        {
            XmlParser parser = new XmlParser(path);
            Assert.Equal("text", parser.GetNodeText("/root/item"));
            Assert.Equal("a", parser.GetNodeAttribute("/root/item", "name"));
            Assert.Equal(3, parser.GetNodeAttributeInt("/root/item", "count"));
            Assert.True(parser.GetNodeAttributeBool("/root/item", "enabled"));

            parser.SetNodeText("/root/item", "changed");
            parser.SetNodeAttribute("/root/item", "name", "b");
            parser.SetNodeAttributeInt("/root/item", "count", 4);
            parser.SetNodeAttributeBool("/root/item", "enabled", false);
            parser.RemoveNode("/root/other");
            // AddChild returns 0 here, after adding a child element with id 7 and label seven
            // under root.
            Assert.Equal(0, parser.AddChild("/root", "child", new[] { "id", "label" }, new[] { "7", "seven" }));
            parser.Save();

            // A second parser on the same path shows that Save wrote every change made above.
            XmlParser reread = new XmlParser(path);
            Assert.Equal("changed", reread.GetNodeText("/root/item"));
            Assert.Equal("b", reread.GetNodeAttribute("/root/item", "name"));
            Assert.Equal(4, reread.GetNodeAttributeInt("/root/item", "count"));
            Assert.False(reread.GetNodeAttributeBool("/root/item", "enabled"));
            Assert.Equal(7, reread.GetNodeAttributeInt("/root/child", "id"));
            Assert.Equal("seven", reread.GetNodeAttribute("/root/child", "label"));
            // A plain XmlDocument confirms the removal without relying on XmlParser.
            XmlDocument document = new XmlDocument();
            document.Load(path);
            Assert.Null(document.SelectSingleNode("/root/other"));
        }

        [Fact]
        public void SettingAttributesTheElementLacksAddsThemAndKeepsItsText()
        {
            XmlParser parser = new XmlParser(path);
            parser.SetNodeAttribute("/root/item", "colour", "red");
            parser.SetNodeAttributeInt("/root/item", "size", 2);
            parser.SetNodeAttributeBool("/root/item", "hidden", true);

            Assert.Equal("red", parser.GetNodeAttribute("/root/item", "colour"));
            Assert.Equal(2, parser.GetNodeAttributeInt("/root/item", "size"));
            Assert.True(parser.GetNodeAttributeBool("/root/item", "hidden"));
            // Adding attributes leaves the element's inner text unchanged.
            Assert.Equal("text", parser.GetNodeText("/root/item"));
        }

        [Fact]
        public void ArrayOverloadSetsEachAttributeAndAppendsAMissingNode()
        {
            XmlParser parser = new XmlParser(path);
            // With false, the listed attributes of an existing node are overwritten pairwise, name
            // to value.
            parser.SetNodeAttribute("/root/item", false, new[] { "name", "count" }, new[] { "b", "5" });
            // With true, /root/added does not exist yet and is created with both attributes.
            parser.SetNodeAttribute("/root/added", true, new[] { "id", "label" }, new[] { "1", "one" });

            Assert.Equal("b", parser.GetNodeAttribute("/root/item", "name"));
            Assert.Equal(5, parser.GetNodeAttributeInt("/root/item", "count"));
            Assert.Equal(1, parser.GetNodeAttributeInt("/root/added", "id"));
            Assert.Equal("one", parser.GetNodeAttribute("/root/added", "label"));
        }

        [Fact]
        public void FileThatDoesNotLoadRaisesXmlParser001()
        {
            // Here the constructor throws instead of returning, and the load failure is kept as
            // the inner exception.
            ExceptionInformation exception = Assert.Throws<ExceptionInformation>(() => new XmlParser(Path.Combine(folder, "missing.xml")));

            Assert.Equal(ExceptionInformation.ERROR, exception.ErrorLevel);
            Assert.Equal("XmlParser_001", exception.MessageCode);
            Assert.IsType<FileNotFoundException>(exception.InnerException);
        }
    }
}

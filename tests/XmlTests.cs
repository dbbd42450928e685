/*
 * Round-trips an object through the XML file helper and checks that failures come back as false
 * from Serialize and null from Deserialize, not as exceptions.
 */
namespace Tests
{
    using System.Collections.Generic;
    using System.IO;
    using Xml_deserializer;
    using Xunit;

    /// <summary>
    /// The XML file helper.
    /// </summary>
    public class XmlTests
    {
        [Fact]
        public void SerializeThenDeserializeGivesTheObjectBack()
        {
            string file = Path.GetTempFileName();
            Assert.True(Xml.Serialize(new Sample { Name = "trip", Count = 3 }, file));
            // A dictionary can't be written, so this call fails; the read below still gets the
            // Sample saved before it.
            Assert.False(Xml.Serialize(new Dictionary<string, int>(), file));
            Sample read = Xml.Deserialize<Sample>(file);
            File.Delete(file);
            Assert.Equal("trip", read.Name);
            Assert.Equal(3, read.Count);
        }

        [Fact]
        public void FailuresGiveFalseAndNull()
        {
            // The random directory is never created, so both writing and reading this path fail.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "missing.xml");
            Assert.False(Xml.Serialize(new Sample(), file));
            Assert.Null(Xml.Deserialize<Sample>(file));
        }

        /// <summary>
        /// An object to save.
        /// </summary>
        public class Sample
        {
            public string Name { get; set; }

            public int Count { get; set; }
        }
    }
}

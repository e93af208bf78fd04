/*
 * Writes a temporary config file, opens it through ConfigurationManager's mapped-file API and
 * checks the int-valued and string-valued key/value sections. The tests cover reading entries and
 * looking them up by name, applying clear and remove elements, failing on values that do not
 * convert, and saving edits made in code so that a fresh open reads them back. Collections are
 * compared as name=value strings in collection order.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using CommonLib.Configuration;
using Xunit;
using StringElement = Utilities.Configuration.KeyValuePairConfigurationElement;
using StringSection = DDay.Update.Configuration.KeyValuePairConfigurationSection;

namespace CommonLib.Tests
{
    public class ConfigurationTests : IDisposable
    {
        /// <summary>
        /// The first type names the generic section closed over int in CLR syntax, and the second
        /// names the string section; both are in the CommonLib assembly, and GetSection finds a
        /// section only through these declarations.
        /// </summary>
        private const string Declarations =
            "<configSections>" +
            "<section name='limits' type='CommonLib.Configuration.KeyValuePairConfigurationSection`1[[System.Int32, mscorlib]], CommonLib' />" +
            "<section name='names' type='DDay.Update.Configuration.KeyValuePairConfigurationSection, CommonLib' />" +
            "</configSections>";

        /// <summary>
        /// There is one file per test instance, and File.Delete does nothing when no file was
        /// written, as in the test that never opens one.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), "CommonLibTests" + Guid.NewGuid() + ".config");

        public void Dispose()
        {
            File.Delete(path);
        }

        /// <summary>
        /// With contents, the file is rewritten inside a configuration root; without contents, the
        /// file already on disk is opened again, which is how saved edits are read back through a
        /// new Configuration object.
        /// </summary>
        private System.Configuration.Configuration Open(string contents = null)
        {
            if (contents != null)
                File.WriteAllText(path, "<?xml version='1.0' encoding='utf-8'?><configuration>" + contents + "</configuration>");
            var map = new ExeConfigurationFileMap { ExeConfigFilename = path };
            return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
        }

        private static string[] Entries<TValue>(KeyValuePairConfigurationElementCollection<TValue> items)
        {
            return items.Cast<KeyValuePairConfigurationElement<TValue>>().Select(item => item.Name + "=" + item.Value).ToArray();
        }

        private static string[] Entries(KeyValuePairConfigurationElementCollection items)
        {
            return items.Cast<StringElement>().Select(item => item.Name + "=" + item.Value).ToArray();
        }

        [Fact]
        public void TypedSectionReadsEntriesFromAConfigFile()
        {
            var section = (KeyValuePairConfigurationSection<int>)Open(Declarations +
                "<limits><add name='retries' value='3' /><add name='timeout' value='30' /></limits>").GetSection("limits");

            Assert.Equal(30, section["timeout"].Value);
            // The name indexer returns null for an unknown name instead of throwing.
            Assert.Null(section["missing"]);
            Assert.Equal(new[] { "retries=3", "timeout=30" }, Entries(section.Items));
        }

        [Fact]
        public void RemoveAndClearEntriesInAConfigFileApply()
        {
            var section = (KeyValuePairConfigurationSection<int>)Open(Declarations +
                "<limits><add name='a' value='1' /><clear /><add name='b' value='2' /><add name='c' value='3' />" +
                "<remove name='b' /></limits>").GetSection("limits");

            // The entries apply in order: a is added and then cleared, b and c are added, and
            // remove drops b, which leaves c=3.
            Assert.Equal(new[] { "c=3" }, Entries(section.Items));
        }

        [Fact]
        public void TypedValueThatDoesNotConvertFails()
        {
            var configuration = Open(Declarations + "<limits><add name='retries' value='three' /></limits>");

            // GetSection and the value read are both inside the lambda, so the conversion error is
            // caught wherever it is raised.
            Assert.Throws<ConfigurationErrorsException>(
                () => ((KeyValuePairConfigurationSection<int>)configuration.GetSection("limits"))["retries"].Value);
        }

        [Fact]
        public void StringSectionReadsEntriesFromAConfigFile()
        {
            var section = (StringSection)Open(Declarations +
                "<names><add name='owner' value='CommonLib' /><add name='site' value='example' /></names>").GetSection("names");

            Assert.Equal("example", section["site"].Value);
            Assert.Null(section["missing"]);
            Assert.Equal(new[] { "owner=CommonLib", "site=example" }, Entries(section.Items));
        }

        [Fact]
        public void TypedSectionEditedInCodeIsSavedAndReadBack()
        {
            var configuration = Open("");
            var section = new KeyValuePairConfigurationSection<int>();
            configuration.Sections.Add("limits", section);
            var items = section.Items;

            // Trace: gone is cleared, and a to e are added; setting index 1 replaces b with x,
            // giving a,x,c,d,e. Removing c by name, d by element and a by its index 0 then leaves
            // x,e, which Save writes to the file.
            items.Add("gone", 0);
            items.Clear();
            items.Add(new KeyValuePairConfigurationElement<int> { Name = "a", Value = 1 });
            items.Add("b", 2);
            items.Add("c", 3);
            items.Add("d", 4);
            items.Add("e", 5);
            items[1] = new KeyValuePairConfigurationElement<int> { Name = "x", Value = 9 };
            items.Remove("c");
            items.Remove(items["d"]);
            items.RemoveAt(items.IndexOf(items["a"]));
            configuration.Save();

            Assert.Equal(new[] { "x=9", "e=5" }, Entries(((KeyValuePairConfigurationSection<int>)Open().GetSection("limits")).Items));
        }

        [Fact]
        public void StringSectionEditedInCodeIsSavedAndReadBack()
        {
            var configuration = Open("");
            var section = new StringSection();
            configuration.Sections.Add("names", section);
            var items = section.Items;

            // The string collection is filled with element objects only, and the same steps as in
            // the typed test end in x=9 and e=5.
            items.Add(new StringElement { Name = "gone", Value = "0" });
            items.Clear();
            items.Add(new StringElement { Name = "a", Value = "1" });
            items.Add(new StringElement { Name = "b", Value = "2" });
            items.Add(new StringElement { Name = "c", Value = "3" });
            items.Add(new StringElement { Name = "d", Value = "4" });
            items.Add(new StringElement { Name = "e", Value = "5" });
            items[1] = new StringElement { Name = "x", Value = "9" };
            items.Remove("c");
            items.Remove(items["d"]);
            items.RemoveAt(items.IndexOf(items["a"]));
            configuration.Save();

            Assert.Equal(new[] { "x=9", "e=5" }, Entries(((StringSection)Open().GetSection("names")).Items));
        }

        [Fact]
        public void SameNameReplacesOnAddAndRemoveTakesOnlyThatElement()
        {
            // These sections are made in code with no file and are used only for their
            // collections. A second Add of a keeps one entry with the later value, and removing a
            // different element named a with value 3 leaves a=2 in place.
            var typed = new KeyValuePairConfigurationSection<int>().Items;
            typed.Add("a", 1);
            typed.Add("a", 2);
            typed.Remove(new KeyValuePairConfigurationElement<int> { Name = "a", Value = 3 });
            Assert.Equal(new[] { "a=2" }, Entries(typed));

            var strings = new StringSection().Items;
            strings.Add(new StringElement { Name = "a", Value = "1" });
            strings.Add(new StringElement { Name = "a", Value = "2" });
            strings.Remove(new StringElement { Name = "a", Value = "3" });
            Assert.Equal(new[] { "a=2" }, Entries(strings));
        }
    }
}

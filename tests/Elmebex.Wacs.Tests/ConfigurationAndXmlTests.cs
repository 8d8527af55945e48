/*
 * Tests for the configuration manager, which loads or creates Configuration.xml in the current
 * working directory, and for XmlFileManager, which reads and writes elements and attributes of
 * named XML documents. Each ConfigurationManager test runs inside a TempFolder, so the file is
 * written to and read from an empty throwaway directory. TempFolder changes the process-wide
 * current directory, so the assembly attribute turns off parallel test runs. XmlFileManager tests
 * keep their documents apart by giving each manager a fresh ApplicationName built from a Guid. The
 * tests cover defaults written when no file exists, an existing file read as it is, saving, and
 * elements and attributes being set, changed, removed or ignored.
 */
using System;
using System.IO;
using Elmebex.Wacs.Common.Util.Data;
using Elmebex.Wacs.Common.Utilities.Serializers;
using Elmebex.Wacs.Wave.TransactionServer.ConfigurationManager.Model;
using Xunit;
using Manager = Elmebex.Wacs.Wave.TransactionServer.ConfigurationManager.ConfigurationManager;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Elmebex.Wacs.Tests
{
    /// <summary>
    /// Runs a test in a fresh working folder, since Configuration.xml is read from there.
    /// </summary>
    public sealed class TempFolder : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the directory the
        /// test started in, before the constructor moves away from it.
        /// </summary>
        private readonly string _previous = Directory.GetCurrentDirectory();
        /// <summary>
        /// A Guid-named folder under the temp directory, so each instance gets its own folder.
        /// </summary>
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString());

        public TempFolder()
        {
            Directory.CreateDirectory(Path);
            Directory.SetCurrentDirectory(Path);
        }

        public void Dispose()
        {
            // Steps out of the folder before deleting it, and the recursive delete removes
            // Configuration.xml and anything else the test wrote.
            Directory.SetCurrentDirectory(_previous);
            Directory.Delete(Path, true);
        }
    }

    public class ConfigurationManagerTests
    {
        [Fact]
        public void InitializeWritesTheDefaultFileWhenNoneExists()
        {
            using (new TempFolder())
            {
                var manager = new Manager();
                // The temp folder is empty, so Initialize finds no Configuration.xml; the checks
                // below show it wrote one holding the default values.
                manager.Initialize();

                Assert.True(File.Exists("Configuration.xml"));
                // Reads the file back through the serializer rather than through the manager, so
                // this checks what is actually on disk.
                var written = XmlSerializerUtility.Deserialize<WAVETransactionServerSettings>("Configuration.xml");
                Assert.Equal("127.0.0.1", written.GatewayServerAddress);
                Assert.Equal(8080u, written.GatewayServerPort);
                Assert.Equal(8088u, written.WaveTSPort);
                Assert.Equal(5000, written.NetworkRecoveryRetryIntervalInMilliSeconds);
                // The on-disk check above doesn't cover WaveTSAddress, but the manager's settings
                // must still hold a non-blank address.
                Assert.False(string.IsNullOrWhiteSpace(manager.GetSettings().WaveTSAddress));
            }
        }

        [Fact]
        public void AnExistingFileIsReadAsItIsAndAnEmptyAddressIsFilled()
        {
            using (new TempFolder())
            {
                // Writes only the gateway address and port; every other property keeps the type's
                // default, for example WaveTSPort stays 0.
                XmlSerializerUtility.Serialize(new WAVETransactionServerSettings { GatewayServerAddress = "gw.local", GatewayServerPort = 9443 }, "Configuration.xml");
                var manager = new Manager();
                manager.Initialize();

                var settings = manager.GetSettings();
                Assert.Equal("gw.local", settings.GatewayServerAddress);
                Assert.Equal(9443u, settings.GatewayServerPort);
                // The result is 0 rather than the default 8088, so an existing file is not merged
                // with defaults.
                Assert.Equal(0u, settings.WaveTSPort);
                // The empty address is filled with whatever GetLocalIPAddress returns.
                Assert.Equal(Manager.GetLocalIPAddress(), settings.WaveTSAddress);
            }
        }

        [Fact]
        public void SaveSettingsWritesWhatGetSettingsReturns()
        {
            using (new TempFolder())
            {
                var manager = new Manager();
                manager.Initialize();
                // A second manager reads the saved object back from disk below.
                manager.SaveSettings(new WAVETransactionServerSettings { GatewayServerAddress = "10.0.0.9", WaveTSAddress = "ts.local", WaveTSPort = 7001 });

                var reread = new Manager();
                reread.Initialize();
                Assert.Equal("10.0.0.9", reread.GetSettings().GatewayServerAddress);
                Assert.Equal("ts.local", reread.GetSettings().WaveTSAddress);
                // Checked on the first manager: its GetSettings returns the saved values without a
                // reload.
                Assert.Equal(7001u, manager.GetSettings().WaveTSPort);
            }
        }
    }

    public class XmlFileManagerTests
    {
        private static XmlFileManager NewManager()
        {
            // Each call gives the manager a distinct ApplicationName.
            return new XmlFileManager { ApplicationName = "Tests " + Guid.NewGuid() };
        }

        [Fact]
        public void TheDefaultDocumentIsWrittenOnFirstUse()
        {
            var manager = NewManager();
            Assert.Equal("127.0.0.1", manager.GetAttribute(@"C:\app\config.xml", "server", "host"));
            // client.xml has a default document of its own; the filter must find exactly one
            // attribute named fontnm on the font element whose id is report.
            Assert.Equal("fontnm", Assert.Single(manager.GetAttributes("client.xml", "font", "id", "report"), a => a.Key == "fontnm").Key);
        }

        [Fact]
        public void ElementsAreSetReadChangedAndRemoved()
        {
            var manager = NewManager();
            var attributes = new XmlFileManager.StarXmlAttributeList { { "id", "7" }, { "name", "front" } };
            manager.SetElement("config.xml", "dvrs", new XmlFileManager.StarXmlElement("dvr", attributes));
            // A second dvr with the same id 7 replaces the first rather than being added, so dvrs
            // ends with one child named back.
            manager.SetElement("config.xml", "dvrs", new XmlFileManager.StarXmlElement("dvr",
                new XmlFileManager.StarXmlAttributeList { { "id", "7" }, { "name", "back" } }));

            var children = manager.GetChildElementList("config.xml", "dvrs");
            Assert.Equal("back", Assert.Single(children).AttributeList["name"]);
            Assert.Equal("back", manager.GetElement("config.xml", "dvr", "id", "7").AttributeList["name"]);

            // Removal matches on the id attribute; afterwards the list is empty, and GetElement
            // returns null rather than throwing.
            manager.RemoveElement("config.xml", "dvr", "id", "7");
            Assert.Empty(manager.GetChildElementList("config.xml", "dvrs"));
            Assert.Null(manager.GetElement("config.xml", "dvr", "id", "7"));

            // A list for a parent that the stored document lacks makes the parent under its root.
            manager.SetElement("config.xml", "cameras", new XmlFileManager.StarXmlElementList { new XmlFileManager.StarXmlElement("camera", attributes) });
            // The camera reuses the attribute list from the first dvr, so its name is front.
            Assert.Equal("front", Assert.Single(manager.GetChildElementList("config.xml", "cameras")).AttributeList["name"]);
        }

        [Fact]
        public void AttributesAreChangedButNeverAdded()
        {
            var manager = NewManager();
            // server already has a port attribute, so it becomes 9090. The missing attribute on
            // the next line is absent, so nothing is added and reading it gives null.
            manager.SetAttribute("config.xml", "server", "port", "9090");
            manager.SetAttribute("config.xml", "server", "missing", "x");
            // Picks the site element whose id is 1 and sets its connect attribute to false.
            manager.ChangeAttribute("config.xml", "site", "id", "1", "connect", "false");

            Assert.Equal("9090", manager.GetAttribute("config.xml", "server", "port"));
            Assert.Null(manager.GetAttribute("config.xml", "server", "missing"));
            Assert.Equal("false", manager.GetAttribute("config.xml", "site", "id", "1", "connect"));
        }

        [Fact]
        public void APathThatNamesNoKnownFileReadsNothingAndStoresNothing()
        {
            var manager = NewManager();
            var list = new XmlFileManager.StarXmlElementList { new XmlFileManager.StarXmlElement("x", new XmlFileManager.StarXmlAttributeList()) };
            // other.xml is not a document the manager knows, so nothing is stored; the reads below
            // give null and an empty list instead of an error.
            manager.SetElement("other.xml", "setup", list);

            Assert.Null(manager.GetElement("other.xml", "x"));
            Assert.Empty(manager.GetChildElementList("other.xml", "setup"));
        }
    }
}

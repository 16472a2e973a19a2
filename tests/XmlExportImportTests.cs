/*
 * Round-trips the CSV consumer, its connection and its settings through XML. RoundTrip sets values
 * on one host's objects, exports a node with CsvGetXmls and imports it with CsvSetXmls into a
 * second, fresh host. It then checks both the node's fields and the restored attribute sets. Other
 * tests cover objects that lack optional attribute sets, null arguments and unreadable nodes.
 */
using System;
using System.Xml;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CSV.Common;
using Xunit;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Tests
{
    public class XmlExportImportTests
    {
        /// <summary>Exports with the first host's objects and imports the node into a fresh host's.</summary>
        private static void RoundTrip(Action<CsvConsumerExample.SampleHost> set, Func<CsvConsumerExample.SampleHost, XmlNode> export,
            Action<CsvConsumerExample.SampleHost, XmlNode> import, Action<CsvConsumerExample.SampleHost, XmlNode> check)
        {
            // Two separate hosts make the imported values come only from the node; both are
            // disposed when the check ends, even if it fails.
            using (var from = new CsvConsumerExample.SampleHost())
            using (var to = new CsvConsumerExample.SampleHost())
            {
                set(from);
                XmlNode node = export(from);
                import(to, node);
                // The check also gets the node, so a test can assert its raw fields besides the
                // imported values.
                check(to, node);
            }
        }

        [Fact]
        public void ConsumerRoundTrips()
        {
            string folder = Ui.Folder();
            // The folder is the connection's Data Source, and the import is expected to yield it
            // back as CSVPath.
            string connection = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + folder + ";Extended Properties=\"text;HDR=Yes;FMT=Delimited\"";
            RoundTrip(host => Ui.Attributes<ICSVConsumerData>(host.Consumer).ConnectionString = connection,
                host => (XmlNode)new CsvGetXmls().GetConsumerXmlNode(host.Consumer),
                (host, node) => Assert.True(new CsvSetXmls().SetConsumerCoreObject(host.Consumer, node)),
                (host, node) =>
                {
                    // These are constant identifiers the consumer node is expected to carry.
                    Assert.Equal("SITBCDB2.IDBConsumer", node.Attributes["ProgID"].Value);
                    Assert.Equal("ConfigDBC", node.Attributes["Name"].Value);
                    // The node stores the connection with a ';' appended, encrypted by the common
                    // helper; the import is expected to restore it without that ';'.
                    Assert.Equal(CommonHelper.SingletonInstance.EncryptString(connection + ";"), node["ConfigConsumerDB2"]["ProviderDBString"].InnerText);
                    Assert.Equal("DB2", node["ConfigConsumerDB2"]["DBType"].InnerText);
                    Assert.Equal("One data record per call - recordset", node["ConfigConsumerDB2"]["Description"].InnerText);
                    Assert.Equal(connection, Ui.Attributes<ICSVConsumerData>(host.Consumer).ConnectionString);
                    Assert.Equal(folder, Ui.Attributes<ICSVConsumerData>(host.Consumer).CSVPath);
                });
        }

        /// <summary>
        /// Each view maps to its own TagFileNameConn value: UseFileNameFromTagGroup to "-1" and
        /// RuntimeValues to "0".
        /// </summary>
        [Theory]
        [InlineData(ActiveConsumerView.UseFileNameFromTagGroup, "-1")]
        [InlineData(ActiveConsumerView.RuntimeValues, "0")]
        public void ConnectionRoundTrips(ActiveConsumerView view, string tagFileNameConn)
        {
            RoundTrip(host =>
                {
                    Ui.Attributes<IActiveConsumer>(host.Connection).ActiveConsumer = view;
                    Ui.Attributes<IColumnName>(host.Connection).ColumnName = "Pressure";
                    // The file name is set on the consumer, yet only the connection node is
                    // imported, so the last check expects the connection export to carry it to the
                    // fresh host's consumer.
                    Ui.Attributes<ICSVConsumerConnectionData>(host.Consumer).CsvFileName = "plant.csv";
                },
                host => (XmlNode)new CsvGetXmls().GetConsumerConnectionXmlNode(host.Connection),
                (host, node) => Assert.True(new CsvSetXmls().SetConsumerConnectionCoreObject(host.Connection, node)),
                (host, node) =>
                {
                    Assert.Equal(tagFileNameConn, node.Attributes["TagFileNameConn"].Value);
                    // The data type is never set here; the node is expected to hold code "8", and
                    // the import is expected to hold the string type name checked below.
                    Assert.Equal("8", node["DataType"].InnerText);
                    Assert.Equal(view, Ui.Attributes<IActiveConsumer>(host.Connection).ActiveConsumer);
                    Assert.Equal("Pressure", Ui.Attributes<IColumnName>(host.Connection).ColumnName);
                    Assert.Equal("OLE/Binary Automation string (VT_BSTR)", Ui.Attributes<IDataType>(host.Connection).DataType);
                    Assert.Equal("plant.csv", Ui.Attributes<ICSVConsumerConnectionData>(host.Consumer).CsvFileName);
                });
        }

        [Fact]
        public void SettingsRoundTrip()
        {
            string folder = Ui.Folder();
            // Sets each archive, naming, entry-limit and timestamp setting so that all of them
            // must survive the round trip.
            RoundTrip(host =>
                {
                    var settings = Ui.Attributes<ICSVConsumerConnectionData>(host.Consumer);
                    settings.ArchieveFileatMaximumEntry = true;
                    settings.ArchiveFileNameGenerationEnum = ArchiveFileNameGenerationOption.UseSerialNumber;
                    settings.UseDedicatedFileName = true;
                    settings.CustomFileName = "day.csv";
                    settings.ArchivePath = folder;
                    settings.FileNameType = Resources.CSV_UseFileNameFromWinccTagComboBoxIteamResX;
                    Ui.Attributes<IMaxEntries>(host.Consumer).MaxEntries = 500;
                    Ui.Attributes<IColumnTimeStamp>(host.Consumer).ColumnForTimeStamp = "Time";
                    Ui.Attributes<IColumnTimeStamp>(host.Consumer).Active = true;
                },
                host => (XmlNode)new CsvGetXmls().GetConsumerSettingsXmlNode(host.Consumer),
                (host, node) => Assert.True(new CsvSetXmls().SetConsumerSettingsCoreObject(host.Consumer, node)),
                (host, node) =>
                {
                    // The node stores the naming option and the file name type as numeric codes;
                    // these assertions pin the codes written for UseSerialNumber and for the
                    // tag-based file name type.
                    Assert.Equal("3", node["FileSuffix"].InnerText);
                    Assert.Equal("2", node["DedicatedFileNameType"].InnerText);
                    var settings = Ui.Attributes<ICSVConsumerConnectionData>(host.Consumer);
                    Assert.True(settings.ArchieveFileatMaximumEntry);
                    Assert.Equal(ArchiveFileNameGenerationOption.UseSerialNumber, settings.ArchiveFileNameGenerationEnum);
                    Assert.True(settings.UseDedicatedFileName);
                    Assert.Equal("day.csv", settings.CustomFileName);
                    Assert.Equal(folder, settings.ArchivePath);
                    Assert.Equal(Resources.CSV_UseFileNameFromWinccTagComboBoxIteamResX, settings.FileNameType);
                    Assert.Equal(500, Ui.Attributes<IMaxEntries>(host.Consumer).MaxEntries);
                    Assert.Equal("Time", Ui.Attributes<IColumnTimeStamp>(host.Consumer).ColumnForTimeStamp);
                    Assert.True(Ui.Attributes<IColumnTimeStamp>(host.Consumer).Active);
                });
        }

        [Fact]
        public void ObjectsWithoutActiveConsumerOrTimeStampAreExported()
        {
            using (var host = new CsvConsumerExample.SampleHost())
            {
                // This connection is created under the same parent with IColumnName but not
                // IActiveConsumer among its types; its export falls back to TagFileNameConn "0",
                // the value RuntimeValues also gets.
                var connection = new CoreObject(null, (CoreObject)host.Connection.GetParent(), typeof(IColumnName));
                Assert.Equal("0", ((XmlNode)new CsvGetXmls().GetConsumerConnectionXmlNode(connection)).Attributes["TagFileNameConn"].Value);
                // Likewise, a consumer created without IColumnTimeStamp exports
                // TimeStampColumnActive as "0" rather than failing.
                var consumer = new CoreObject(typeof(ICSVConsumerData), (CoreObject)host.Consumer.GetParent(), typeof(ICSVConsumerConnectionData), typeof(IMaxEntries));
                Assert.Equal("0", ((XmlNode)new CsvGetXmls().GetConsumerSettingsXmlNode(consumer))["TimeStampColumnActive"].InnerText);
            }
        }

        [Fact]
        public void NullObjectOrNodeIsRefused()
        {
            using (var host = new CsvConsumerExample.SampleHost())
            {
                // This is a real, empty element, so in the import calls only the null object or
                // the null node can cause the throw.
                var node = new XmlDocument().CreateElement("Consumer");
                // Export takes only the object, so null there is the only case to test; import is
                // checked once with a null object and twice with a null node.
                Assert.Throws<ArgumentNullException>(() => new CsvGetXmls().GetConsumerXmlNode(null));
                Assert.Throws<ArgumentNullException>(() => new CsvGetXmls().GetConsumerConnectionXmlNode(null));
                Assert.Throws<ArgumentNullException>(() => new CsvGetXmls().GetConsumerSettingsXmlNode(null));
                Assert.Throws<ArgumentNullException>(() => new CsvSetXmls().SetConsumerCoreObject(null, node));
                Assert.Throws<ArgumentNullException>(() => new CsvSetXmls().SetConsumerConnectionCoreObject(host.Connection, null));
                Assert.Throws<ArgumentNullException>(() => new CsvSetXmls().SetConsumerSettingsCoreObject(host.Consumer, null));
            }
        }

        [Fact]
        public void UnreadableNodeThrowsIdbcsException()
        {
            using (var host = new CsvConsumerExample.SampleHost())
            {
                var document = new XmlDocument();
                // An element with no child nodes, which both the consumer and the connection
                // import are expected to reject.
                XmlElement withoutConnection = document.CreateElement("Consumer");
                XmlElement settings = document.CreateElement("GroupDBConsumerSetting");
                // "daily" is not numeric, unlike the code the export writes for FileSuffix, so
                // reading it is expected to fail.
                settings.AppendChild(document.CreateElement("FileSuffix")).InnerText = "daily";
                // Assert.Throws requires exactly IdbcsException, so a derived or different
                // exception type fails the test.
                Assert.Throws<IdbcsException>(() => new CsvSetXmls().SetConsumerCoreObject(host.Consumer, withoutConnection));
                Assert.Throws<IdbcsException>(() => new CsvSetXmls().SetConsumerConnectionCoreObject(host.Connection, withoutConnection));
                Assert.Throws<IdbcsException>(() => new CsvSetXmls().SetConsumerSettingsCoreObject(host.Consumer, settings));
            }
        }
    }
}

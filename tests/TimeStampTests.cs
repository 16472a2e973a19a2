/*
 * Tests the timestamp adapters in a consumer's property container, which are looked up by the full
 * names of the properties they edit. Consumer writes name and content pairs as CSV files into a
 * new folder and points the consumer at that folder. Choose then selects one file. The tests check
 * which header columns the column adapter offers, when each adapter is enabled, and that changes
 * reach a listener once.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Xunit;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Tests
{
    public class TimeStampTests
    {
        /// <summary>
        /// These are keys into the property container; each is the full name of the attribute-set
        /// property that its adapter edits.
        /// </summary>
        private const string Active = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnTimeStamp.Active";
        private const string Column = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnTimeStamp.ColumnForTimeStamp";
        private const string ArchiveOption = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ArchiveFileNameGenerationExt.ArchiveFileNameGenerationOption";

        /// <summary>The consumer's container as the host builds it, with the folder holding these files (name, content).</summary>
        private static IPropertyContainer Consumer(CsvConsumerExample.SampleHost host, params string[] files)
        {
            string folder = Ui.Folder();
            // Files come in name and content pairs, so an odd count throws on the last name, which
            // has no content after it.
            for (int i = 0; i < files.Length; i += 2)
            {
                File.WriteAllText(Path.Combine(folder, files[i]), files[i + 1]);
            }
            ((ICSVConsumerData)host.Consumer.GetAttributeSet(typeof(ICSVConsumerData))).CSVPath = folder;
            return (IPropertyContainer)host.Consumer.GetService(typeof(IPropertyContainer));
        }

        private static void Choose(CsvConsumerExample.SampleHost host, string file) =>
            ((ICSVConsumerConnectionData)host.Consumer.GetAttributeSet(typeof(ICSVConsumerConnectionData))).CsvFileName = file;

        [Fact]
        public void TimeStampColumnOffersTheHeaderColumnsOnceActive()
        {
            using (var host = Ui.Host())
            {
                // The header "1:Time,2:Temperature" is expected to be offered as Time and
                // Temperature without the numeric prefixes; other.csv gives a second header to
                // switch to.
                IPropertyContainer container = Consumer(host, "plant.csv", "1:Time,2:Temperature\n", "other.csv", "Stamp\n");
                IPropertyAdapter active = container[Active], column = container[Column];
                var changes = new List<string>();
                active.PropertyChanged += (s, e) => changes.Add("active");
                column.PropertyChanged += (s, e) => changes.Add("column");
                Choose(host, "plant.csv");
                Assert.True(active.Enable);
                Assert.Equal(new[] { "Time", "Temperature" }, column.TypeConverter.GetStandardValues().Cast<string>());
                // Once a file with columns is chosen and before Active is set, Active is editable
                // but the column choice stays disabled.
                Assert.False(column.Enable);

                // Clearing drops the notifications raised by choosing the file, so the checks
                // below see only those from setting Active.
                changes.Clear();
                active.PropertyValue = true;
                var timeStamp = (IColumnTimeStamp)host.Consumer.GetAttributeSet(typeof(IColumnTimeStamp));
                Assert.True(timeStamp.Active);
                // Writing through the adapter is expected to commit exactly one project
                // transaction.
                Assert.True(host.Project.Transactions.Single().IsCommitted);
                Assert.Contains("active", changes);
                Assert.Contains("column", changes);
                Assert.True(column.Enable);

                timeStamp.ColumnForTimeStamp = "Time";
                Assert.Equal("Time", column.PropertyValue);
                // A value written through the column adapter is expected to leave the stored
                // column at Time.
                column.PropertyValue = "Temperature";
                Assert.Equal("Time", timeStamp.ColumnForTimeStamp);

                // Switching files refreshes the offered columns to the new file's header.
                Choose(host, "other.csv");
                Assert.Equal(new[] { "Stamp" }, column.TypeConverter.GetStandardValues().Cast<string>());
            }
        }

        [Fact]
        public void BusinessLogicAdaptersTellAListenerOnceAndNotAfterItsRemoval()
        {
            using (var host = Ui.Host())
            {
                IPropertyContainer container = Consumer(host, "plant.csv", "Time\n", "other.csv", "Stamp\n");
                var settings = (ICSVConsumerConnectionData)host.Consumer.GetAttributeSet(typeof(ICSVConsumerConnectionData));
                var timeStamp = (IColumnTimeStamp)host.Consumer.GetAttributeSet(typeof(IColumnTimeStamp));
                // Each change flips state: the file switches between the two, Active turns on or
                // off, and the archive flag toggles. That makes the second call inside
                // TellsAListenerOnce a real change, which the removed listener must not hear.
                Ui.TellsAListenerOnce(container[Active], () => Choose(host, settings.CsvFileName == "plant.csv" ? "other.csv" : "plant.csv"));
                Ui.TellsAListenerOnce(container[Column], () => container[Active].PropertyValue = !timeStamp.Active);
                Ui.TellsAListenerOnce(container[ArchiveOption], () => settings.ArchieveFileatMaximumEntry = !settings.ArchieveFileatMaximumEntry);
            }
        }

        [Fact]
        public void ActiveIsDisabledWithoutHeaderColumns()
        {
            using (var host = Ui.Host())
            {
                // An empty file has no header, so Active stays disabled both before any file is
                // chosen and after choosing it.
                IPropertyContainer container = Consumer(host, "empty.csv", "");
                Assert.False(container[Active].Enable);
                Choose(host, "empty.csv");
                Assert.False(container[Active].Enable);
                Assert.Empty(container[Column].TypeConverter.GetStandardValues());
            }
        }
    }
}

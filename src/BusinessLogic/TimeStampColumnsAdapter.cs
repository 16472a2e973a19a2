/*
 * Adapter for the time stamp column of a CSV column time stamp, offering the header columns of the
 * consumer's CSV file as combobox choices. The value is read from the IColumnTimeStamp attribute
 * set, and the setter ignores assignments. Enable follows the Active flag adapter from the same
 * property container. When the first handler subscribes, the adapter listens to both the Active
 * and the CsvFileName adapters. A file change also discards the cached column list, so the next
 * TypeConverter read reloads the header from disk.
 */
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.BusinessLogic;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.BusinessLogic
{
    /// <summary>
    /// Implements the PropertyAdapter for the property
    ///Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnTimeStamp.ColumnForTimeStamp
    /// </summary>
    public class TimeStampColumnsAdapter : DefaultAdapter
    {
        #region Members

        private ICoreObject m_CoreObject;
        private IPropertyContainer m_ConfigPropCont;
        /// <summary>
        /// Active flag adapter; its value decides Enable, and its changes are forwarded to
        /// subscribers.
        /// </summary>
        private IPropertyAdapter m_ActiveAdap;
        /// <summary>
        /// File name adapter; each of its changes invalidates m_Columns.
        /// </summary>
        private IPropertyAdapter m_FileNameComboboxAdap;
        /// <summary>
        /// Cached header columns. Null means not loaded yet, and TypeConverter then loads them on
        /// demand.
        /// </summary>
        private List<string> m_Columns;
        #endregion

        #region Construction

        /// <summary>
        /// Initialize the new instance of TimeStampColumnsAdapter.
        /// </summary>
        /// <param name="coreObject">Core object instance this adapter provides.</param>
        public TimeStampColumnsAdapter(ICoreObject coreObject)
        {
            // A null core object leaves all fields null, so PropertyValue returns an empty string,
            // Enable returns false and TypeConverter offers an empty list.
            if (coreObject == null)
            {
                return;
            }
            m_CoreObject = coreObject;
            m_Columns = null;
            IServiceProvider serviceProvider = m_CoreObject as IServiceProvider;
            m_ConfigPropCont = serviceProvider.GetService(typeof(IPropertyContainer)) as IPropertyContainer;
            // Both sibling adapters are looked up by full property name in the core object's
            // container.
            m_ActiveAdap = m_ConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnTimeStamp.Active"];
            m_FileNameComboboxAdap = m_ConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.CsvFileName"];
        }

        #endregion // Construction

        #region IPropertyAdapter

        /// <summary>
        /// Gets the property name that this adapter encapsulates.
        /// </summary>
        public override string PropertyName
        {
            get { return "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnTimeStamp.ColumnForTimeStamp"; }
        }

        event EventHandler<PropertyAdapterUpdateEventArgs> m_PropertyChanged;
        public override event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged
        {
            add
            {
                // Both sibling adapters are hooked only when the first subscriber attaches.
                if (m_PropertyChanged == null && m_FileNameComboboxAdap != null)
                {
                    m_FileNameComboboxAdap.PropertyChanged += FileNameComboboxAdapter_PropertyChanged;
                }
                if (m_PropertyChanged == null && m_ActiveAdap != null)
                {
                    m_ActiveAdap.PropertyChanged += ActiveAdap_PropertyChanged;
                }
                // A delegate already in the invocation list is not added again.
                if (m_PropertyChanged == null ||
                   (m_PropertyChanged.GetInvocationList() == null ||
                    !m_PropertyChanged.GetInvocationList().Contains(value)))
                {
                    m_PropertyChanged += value;
                }
            }
            remove
            {
                if (m_PropertyChanged != null)
                {
                    m_PropertyChanged -= value;
                }
                // Once the last subscriber is removed, both sibling subscriptions are released.
                if (m_PropertyChanged == null && m_FileNameComboboxAdap != null)
                {
                    m_FileNameComboboxAdap.PropertyChanged -= FileNameComboboxAdapter_PropertyChanged;
                }
                if (m_PropertyChanged == null && m_ActiveAdap != null)
                {
                    m_ActiveAdap.PropertyChanged -= ActiveAdap_PropertyChanged;
                }
            }
        }
        private void FileNameComboboxAdapter_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            // Clearing the cache forces the next TypeConverter read to load the header of the
            // newly selected file.
            m_Columns = null;
            m_PropertyChanged(sender, new PropertyAdapterUpdateEventArgs(true, false));
        }
        private void ActiveAdap_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            // Active changes only affect Enable, so the column cache is kept and only the
            // notification is forwarded.
            m_PropertyChanged(sender, new PropertyAdapterUpdateEventArgs(true, false));
        }
        /// <summary>
        /// Gets/Sets the property value.
        /// </summary>
        public override object PropertyValue
        {
            get
            {
                // Returns an empty string when there is no core object or no IColumnTimeStamp
                // attribute set.
                if (m_CoreObject != null && m_CoreObject.GetAttributeSet(typeof(IColumnTimeStamp)) != null)
                {
                    IColumnTimeStamp columnTimeStampData = (m_CoreObject.GetAttributeSet(typeof(IColumnTimeStamp)) as IColumnTimeStamp);
                    return columnTimeStampData.ColumnForTimeStamp;
                }
                return string.Empty;
            }

            // The selected column is never stored through this adapter, whatever value is
            // assigned.
            set
            {
                // do nothing
            }
        }

        /// <summary>
        ///Gets Enabled flag to support Readonly flags.
        /// </summary>
        public override bool Enable
        {
            get
            {
                bool bStatus;
                // Without an Active adapter the combobox is disabled.
                if (m_ActiveAdap != null)
                {
                    try
                    {
                        // Converts with CommonConstants.FormatProviderCultureInfo. True or "True"
                        // enables the combobox. Text such as "abc" (FormatException), or a value
                        // with no bool conversion (InvalidCastException), disables it.
                        bStatus = Convert.ToBoolean(m_ActiveAdap.PropertyValue, CommonConstants.FormatProviderCultureInfo);
                    }
                    catch (FormatException)
                    {
                        bStatus = false;
                    }
                    catch (InvalidCastException)
                    {
                        bStatus = false;
                    }
                }
                else
                    return false;
                return bStatus;
            }
        }

        /// <summary>
        /// Gets the type converter which will be used to map the property value to UI element and vice verse.
        /// </summary>
        public override System.ComponentModel.TypeConverter TypeConverter
        {
            get
            {
                // Columns are loaded once and kept until the file name changes, whereas
                // TimeStampActiveAdapter re-reads them on every Enable query.
                if (m_Columns == null)
                {
                    GetColumnNames();
                }
                // A new converter is built on every read from the cached column names.
                return new ComboTypeConverter(m_Columns.ToArray(), true);
            }
        }
        /// <summary>
        /// Gets the Column values from csv file header and saves in a variable
        /// </summary>
        private void GetColumnNames()
        {
            // The list is replaced before reading, so a failed read yields an empty list rather
            // than null, which TypeConverter relies on when calling ToArray.
            m_Columns = new List<string>();
            ICoreObject coreObject = null;
            if (m_CoreObject != null)
            {
                // The CSV file is found through the parent object's link to its consumer, which
                // holds the folder and the file name.
                coreObject = m_CoreObject.GetParent();
                if (coreObject != null)
                {
                    ICoreObject consumer = coreObject.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Consumer", GetLinkedObjectsFlags.Referenced | GetLinkedObjectsFlags.SearchAllTypes);
                    if (consumer != null && consumer.GetAttributeSet(typeof(ICSVConsumerData)) != null && consumer.GetAttributeSet(typeof(ICSVConsumerConnectionData)) != null)
                    {
                        // Argument, I/O and out-of-memory errors are caught and leave the list as
                        // built so far. An empty path or file name skips the read and leaves the
                        // list empty.
                        try
                        {
                            string strPath = (consumer.GetAttributeSet(typeof(ICSVConsumerData)) as ICSVConsumerData).CSVPath;
                            string strFileName = (consumer.GetAttributeSet(typeof(ICSVConsumerConnectionData)) as ICSVConsumerConnectionData).CsvFileName;
                            if(!string.IsNullOrEmpty(strPath) && !string.IsNullOrEmpty(strFileName))
                            {
                                // Uses the current culture's ANSI code page unless a byte order
                                // mark at the start of the file names another encoding.
                                StreamReader file = new StreamReader(Path.Combine(strPath, strFileName), System.Text.Encoding.GetEncoding(System.Globalization.CultureInfo.CurrentCulture.TextInfo.ANSICodePage), true);
                                // Only the header line is read.
                                string line = file.ReadLine();
                                if (!string.IsNullOrEmpty(line))
                                {
                                    FileSeparator fileSeparator = new FileSeparator();
                                    Char separator = fileSeparator.FindSeparator();
                                    // Fields are split on the separator returned by
                                    // FileSeparator.FindSeparator and trimmed.
                                    string[] arrColumns = line.Split(separator).Select(sValue => sValue.Trim()).ToArray();
                                    foreach (string column in arrColumns)
                                    {
                                        // Blank fields are skipped.
                                        if (!string.IsNullOrEmpty(column))
                                        {
                                            string strData = column;
                                            // Drops the text through the first colon, so
                                            // "Tag:Pressure" becomes "Pressure". Without a colon,
                                            // IndexOf gives -1 and nothing is removed.
                                            int indexPos = column.IndexOf(":", 0);
                                            strData = strData.Remove(0, indexPos + 1);
                                            // Names are kept in header order, which becomes the
                                            // combobox order.
                                            m_Columns.Add(strData);
                                        }
                                    }
                                }
                                file.Close();
                            }
                        }
                        catch (ArgumentException) { consumer = null; }
                        catch (IOException) { consumer = null; }
                        catch (OutOfMemoryException) { consumer = null; }
                    }
                }
            }
        }

        #endregion IPropertyAdapter
    }
}

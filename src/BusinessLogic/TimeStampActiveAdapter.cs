/*
 * Adapter for the Active flag of a CSV column time stamp, backed by the core object's
 * IColumnTimeStamp attribute set. The flag is editable only while the CSV file configured on the
 * linked consumer has a non-empty header. GetColumnNames re-reads that header from disk on every
 * Enable query and after each file name change. Writes go through a transaction on the current
 * project, obtained from the ProjectManager loaded through the working context. When the first
 * handler subscribes, the adapter starts listening to the CsvFileName adapter so its own
 * subscribers hear about file switches.
 */
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.Basics;
using Siemens.Automation.ObjectFrame.CoreNav;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Automation.CommonServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.BusinessLogic;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.AttributeDomain;
using Siemens.Automation.ObjectFrame.ObjectSet;
using System.Globalization;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.BusinessLogic
{
    /// <summary>
    /// Implements the PropertyAdapter for the property
    ///Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnTimeStamp.Active
    /// </summary>
    public class TimeStampActiveAdapter : DefaultAdapter
    {
        #region Members

        /// <summary>
        /// Object that carries the IColumnTimeStamp attribute set; it stays null when either
        /// constructor argument was null.
        /// </summary>
        private ICoreObject m_CoreObject;
        /// <summary>
        /// Property container of the core object, used only to find the file name adapter.
        /// </summary>
        private IPropertyContainer m_ConfigPropCont;
        private IPropertyAdapter m_FileNameComboboxAdap;
        /// <summary>
        /// Header column names from the last GetColumnNames call; only their count is used, to
        /// decide Enable.
        /// </summary>
        private List<string> m_Columns;
        /// <summary>
        /// Supplies the DLC manager used to load the ProjectManager for transactional writes.
        /// </summary>
        private IWorkingContext m_WorkingContext;
        #endregion

        #region Construction

        /// <summary>
        /// Initialize the new instance of TimeStampActiveAdapter.
        /// </summary>
        /// <param name="coreObject">Core object instance this adapter provides.</param>
        public TimeStampActiveAdapter(ICoreObject coreObject, IWorkingContext workingContext)
        {
            // With a null argument every field stays null, so the setter only raises the change
            // event and Enable returns false.
            if ((coreObject == null) || (workingContext == null))
            {
                return;
            }
            m_CoreObject = coreObject;
            m_WorkingContext = workingContext;
            m_Columns = null;
            IServiceProvider serviceProvider = m_CoreObject as IServiceProvider;
            m_ConfigPropCont = serviceProvider.GetService(typeof(IPropertyContainer)) as IPropertyContainer;
            // Without a container the file name adapter stays null and file changes are not
            // forwarded.
            if(m_ConfigPropCont != null)
                m_FileNameComboboxAdap = m_ConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.CsvFileName"];
        }
        

        #endregion // Construction

        #region IPropertyAdapter

        /// <summary>
        /// Gets the property name that this adapter encapsulates.
        /// </summary>
        public override string PropertyName
        {
            get { return "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnTimeStamp.Active"; }
        }

        event EventHandler<PropertyAdapterUpdateEventArgs> m_PropertyChanged;
        public override event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged
        {
            add
            {
                // The file name adapter is hooked once, for the first subscriber only.
                if (m_PropertyChanged == null && m_FileNameComboboxAdap != null)
                {
                    m_FileNameComboboxAdap.PropertyChanged += FileNameComboboxAdapter_PropertyChanged;
                }
                // A delegate that is already subscribed is not added again.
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
                // The file name adapter is unhooked once the last subscriber is gone.
                if (m_PropertyChanged == null && m_FileNameComboboxAdap != null)
                {
                    m_FileNameComboboxAdap.PropertyChanged -= FileNameComboboxAdapter_PropertyChanged;
                }
            }
        }
        private void FileNameComboboxAdapter_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            // The column list is rebuilt from the newly selected file before notifying. The event
            // arguments pass true for both flags, unlike the setter's notification.
            GetColumnNames();
            m_PropertyChanged(sender, new PropertyAdapterUpdateEventArgs(true, true));
        }

        /// <summary>
        /// Gets/Sets the property value.
        /// </summary>
        public override object PropertyValue
        {
            get
            {

                // Reads the flag directly from the IColumnTimeStamp attribute set of the core
                // object.
                IColumnTimeStamp columnTimeStampData = (m_CoreObject.GetAttributeSet(typeof(IColumnTimeStamp)) as IColumnTimeStamp);
                return columnTimeStampData.Active;

            }

            set
            {

                if (m_CoreObject != null && m_WorkingContext != null)
                {
                    // The ProjectManager is loaded by name through the working context's DLC
                    // manager; without it, or without an open project, nothing is written.
                    ProjectManager pm = (m_WorkingContext.DlcManager.Load("Siemens.Automation.CommonServices.ProjectManager", false)) as ProjectManager;
                    if (pm != null && ((IProjectManager)pm).CurrentProject != null)
                    {
                        // The assignment happens inside a transaction on the current project and
                        // is then committed. If the attribute set is missing, the transaction is
                        // committed with no change.
                        Transaction transaction = ((IProjectManager)pm).CurrentProject.BeginTransaction();
                        if (m_CoreObject.GetAttributeSet(typeof(IColumnTimeStamp)) != null)
                        {
                            IColumnTimeStamp columnTimeStampData = (m_CoreObject.GetAttributeSet(typeof(IColumnTimeStamp)) as IColumnTimeStamp);
                            // Converts with the en-US culture, so a bool or the strings "True" and
                            // "False" are accepted. Other text makes Convert.ToBoolean throw
                            // FormatException before the commit.
                            columnTimeStampData.Active = Convert.ToBoolean(value, new CultureInfo("en-US"));

                        }
                        transaction.Commit();
                    }
                }
                // Subscribers are notified after every set, including when nothing could be
                // written.
                m_PropertyChanged?.Invoke(this, new PropertyAdapterUpdateEventArgs(true, false));

            }
        }

        /// <summary>
        ///Gets Enabled flag to support Readonly flags.
        /// </summary>
        public override bool Enable
        {
            get
            {
                // Re-reads the CSV header on every query. A header with two non-blank fields gives
                // two columns and enables the flag, while a missing or empty file leaves the list
                // empty and disables it.
                GetColumnNames();
                if (m_Columns != null && m_Columns.Count > 0)
                    return true;
                return false;
            }
        }
        /// <summary>
        /// Gets the Column values from csv file header and saves in a variable
        /// </summary>
        private void GetColumnNames()
        {
            // The list is replaced up front, so a failure below never leaves the previous file's
            // columns in place.
            m_Columns = new List<string>();
            ICoreObject coreObject = null;
            if (m_CoreObject != null)
            {
                // The file is located through the parent's link to its consumer object, which
                // carries the CSV folder and the file name.
                coreObject = m_CoreObject.GetParent();
                if (coreObject != null)
                {
                    ICoreObject consumer = coreObject.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Consumer", GetLinkedObjectsFlags.Referenced | GetLinkedObjectsFlags.SearchAllTypes);
                    // Argument, I/O, access and out-of-memory errors are caught. They leave the
                    // list as built so far, which is empty when opening fails.
                    try
                    {
                        if (consumer != null && consumer.GetAttributeSet(typeof(ICSVConsumerData)) != null && consumer.GetAttributeSet(typeof(ICSVConsumerConnectionData)) != null)
                        {
                            string strPath = (consumer.GetAttributeSet(typeof(ICSVConsumerData)) as ICSVConsumerData).CSVPath;
                            string strFileName = (consumer.GetAttributeSet(typeof(ICSVConsumerConnectionData)) as ICSVConsumerConnectionData).CsvFileName;
                            // Opens with the current culture's ANSI code page; the true argument
                            // lets a byte order mark at the start of the file override that
                            // encoding.
                            System.IO.StreamReader file = new System.IO.StreamReader(Path.Combine(strPath, strFileName), System.Text.Encoding.GetEncoding(System.Globalization.CultureInfo.CurrentCulture.TextInfo.ANSICodePage), true);
                            // Only the first line, the header, is read.
                            string line = file.ReadLine();
                            if (!string.IsNullOrEmpty(line))
                            {
                                FileSeparator fileSeparator = new FileSeparator();
                                Char separator = fileSeparator.FindSeparator();
                                // Fields are split on the separator returned by
                                // FileSeparator.FindSeparator and trimmed before use.
                                string[] arrColumns = line.Split(separator).Select(sValue => sValue.Trim()).ToArray();
                                foreach (string column in arrColumns)
                                {
                                    // Blank fields, such as one after a trailing separator, are
                                    // skipped.
                                    if (!string.IsNullOrEmpty(column))
                                    {
                                        string strData = column;
                                        // Everything up to and including the first colon is
                                        // removed, so "Tag:Temp" becomes "Temp". With no colon,
                                        // IndexOf returns -1, Remove(0, 0) changes nothing, and
                                        // "Temp" stays "Temp".
                                        int indexPos = column.IndexOf(":", 0);
                                        strData = strData.Remove(0, indexPos + 1);
                                        m_Columns.Add(strData);
                                    }
                                }
                            }
                            file.Close();
                        }
                    }
                    catch (ArgumentException) { consumer = null; }
                    catch (IOException) { consumer = null; }
                    catch (UnauthorizedAccessException) { consumer = null; }
                    catch (OutOfMemoryException) { consumer = null; }
                }
            }
        }

        #endregion IPropertyAdapter
    }
}

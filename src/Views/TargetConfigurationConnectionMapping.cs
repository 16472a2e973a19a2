/*
 * Provides the mapping view for a CSV consumer connection, where the user picks a CSV file and
 * sees its header columns. The constructor resolves the consumer configuration from the connection
 * object, binds the file name combo box and UTF check box to that configuration's properties, and
 * then builds a ColumnBrowser over a two-column DataTable. UpdateDataTable fills the table from
 * the first line of the selected file. RefreshGrid reruns it and pushes the result to the browser
 * whenever the file name property or the GUI language changes, or a new file is created through
 * the dialog. Dispose removes both subscriptions.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using System.ComponentModel;
using Siemens.Automation.Basics;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrame.Meta;
using Siemens.Automation.UI.Controls;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.CommonServices.Document;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.CommonServices.TypeManager;
using Siemens.Automation.CommonServices.SettingsService;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CSV.BusinessLogic;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Views
{
    /// <summary>
    /// This class represents the Mapping View.
    /// </summary>
    internal partial class TargetConfigurationConnectionMapping
    : Siemens.Automation.UI.Controls.UserControl
    {

        /// <summary>
        /// ICoreObject of the CSV consumer connection.
        /// </summary>
        private ICoreObject m_CoreObject;

        /// <summary>
        /// ICoreObject of the CSV consumer configuration.
        /// </summary>
        private ICoreObject m_CsvConfigCoreObject;

        /// <summary>
        /// IWorkingContext is used for getting the ActionService and ObjectService.
        /// </summary>
        private IWorkingContext m_WorkingContext;

        /// <summary>
        /// This member holds the ViewAdapter.
        /// </summary>
        private ViewAdapter m_ViewAdapter;

        /// <summary>
        /// Property container of the connection object itself, as opposed to
        /// m_ConnectionConfigPropCont, which belongs to the consumer configuration.
        /// </summary>
        private IPropertyContainer m_ConsumerPropertyContainer;

        /// <summary>
        /// This member holds the connection PropertyContainer.
        /// </summary>
        private IPropertyContainer m_ConnectionConfigPropCont;

        /// <summary>
        /// This member holds the Csv Adapter.
        /// </summary>
        private IPropertyAdapter m_CsvFileAdap;

        /// <summary>
        /// This member holds the Csv DataTable.
        /// </summary>
        private DataTable m_CsvMappingDataTable;

        /// <summary>
        /// This member holds the New Dialog.
        /// </summary>
        private NewCSVDialogWindow m_NewCSV;

        /// <summary>
        /// This member holds the CSV consumer data with the Csv Path.
        /// </summary>
        private ICSVConsumerData m_CsvConsumerData;

        /// <summary>
        /// This member holds the ColumnBrowser.
        /// </summary>
        private ColumnBrowser m_ColumnBrowser;

        /// <summary>
        /// This member holds the Local ColumnName PropertyAdapter.
        /// </summary>
        private IPropertyAdapter m_LocalColumnNameAdap;

        /// <summary>
        /// This member holds the Local Datatype PropertyAdapter.
        /// </summary>
        private IPropertyAdapter m_LocalDatatypeAdap;

        /// <summary>
        /// This member holds the ColumnName PropertyAdapter.
        /// </summary>
        private IPropertyAdapter m_ColumnNameAdap;

        /// <summary>
        /// This member holds the settings service.
        /// </summary>
        private ISettingsService m_SettingsService;

        /// <summary>
        /// TargetConfigurationConnectionMapping constructor.
        /// </summary>
        /// <param name="workingContext">IWorkingContext instance.</param>
        /// <param name="coreObj">ICoreObject instance.</param>
        public TargetConfigurationConnectionMapping(IWorkingContext workingContext, ICoreObject coreObj)
        {
            InitializeComponent();

            // The designer controls already exist at this point, so a missing argument yields an
            // empty, unbound view. No handlers are registered, and m_SettingsService stays null,
            // so Dispose skips its removal.
            if (coreObj == null || workingContext == null)
            {
                return;
            }

            m_CoreObject = coreObj;
            m_WorkingContext = workingContext;
            // The configuration object is derived from the connection, and all file-related
            // properties below are read from its container.
            m_CsvConfigCoreObject = CommonHelper.SingletonInstance.ConsumerConfigFromConsumerConnection(m_CoreObject);
            m_ConnectionConfigPropCont = CommonHelper.SingletonInstance.RetrievePropertyContainer(m_CsvConfigCoreObject);

            if (m_ConnectionConfigPropCont != null)
            {
                // An undefined file name generation option is replaced with day basis as soon as
                // the view opens, so the configuration always holds a concrete option.
                if ((ArchiveFileNameGenerationOption)(m_ConnectionConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchiveFileNameGenerationEnum"].PropertyValue) == ArchiveFileNameGenerationOption.NotDefined)
                {
                    m_ConnectionConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchiveFileNameGenerationEnum"].PropertyValue = ArchiveFileNameGenerationOption.DayBasis;
                }

                IPropertyAdapter utfAdap = m_ConnectionConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.IsUtfFileFormat"];
                IPropertyAdapter csvPathAdap = m_ConnectionConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerData.CSVPath"];
                m_CsvFileAdap = m_ConnectionConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.CsvFileName"];
                
                // The combo box adapter combines the file name with the CSV path and the
                // configuration object, so the file list and the stored name stay tied to that
                // path.
                ComboBoxFacade csvFileNameFacade = new ComboBoxFacade(this.CSVFileNameComboBox);
                csvFileNameFacade.Adapter = new FileNamePropAdapter(m_CsvFileAdap, csvPathAdap, m_CsvConfigCoreObject);

                CheckBoxFacade utfCheckBoxFacade = new CheckBoxFacade(this.UtfFileFormatCheckBox);
                // The UTF check box is bound through an adapter that also receives the file name
                // adapter, so its state depends on the chosen file as well as on the stored flag.
                utfCheckBoxFacade.Adapter = new FileTypePropAdapter(utfAdap, m_CsvFileAdap, m_CsvConfigCoreObject);

                // Supplies CSVPath to UpdateDataTable; the 'as' cast leaves it null if the
                // attribute set is absent, and then no rows are loaded.
                m_CsvConsumerData = m_CsvConfigCoreObject.GetAttributeSet(typeof(ICSVConsumerData)) as ICSVConsumerData;

                // Get the PropertyContainer of the consumer connection
                IServiceProvider provider = (IServiceProvider)coreObj;
                // The connection is queried as an IServiceProvider for its own container;
                // LoadColumnBrowser and SetItemIDAndDataType read the ColumnName, DataType, Name
                // and ActiveConsumer adapters from it.
                m_ConsumerPropertyContainer = provider.GetService(typeof(IPropertyContainer)) as IPropertyContainer;

                if (m_ConsumerPropertyContainer != null)
                {
                    // set the PropertyAdapter for the Column name.
                    m_ColumnNameAdap = m_ConsumerPropertyContainer[typeof(IColumnName).FullName + ".ColumnName"];
                }

                m_ViewAdapter = new ViewAdapter();
                // The ViewAdapter creates facades for this control against the configuration
                // container and is disposed in Dispose.
                m_ViewAdapter.CreateFacades(this, m_ConnectionConfigPropCont);

                if (m_CsvFileAdap != null)
                {
                    // Reloads the column grid whenever the stored file name changes, including
                    // changes made through the combo box.
                    m_CsvFileAdap.PropertyChanged += new EventHandler<PropertyAdapterUpdateEventArgs>(CsvFileAdap_PropertyChanged);
                }
            }

            try
            {
                // Any failure while building the browser surfaces as IdbcsException and is
                // swallowed here, so the view still opens, only without a column browser in the
                // panel.
                LoadColumnBrowser();
            }
            catch (IdbcsException)
            {
                coreObj = null;
            }

            // Display texts are replaced by multi-language resources after the designer defaults
            // have been applied.
            UpdateUI();

            // Load Setting Service and add an event handler
            // in order to update DataGrid after UILanguage change
            m_SettingsService = workingContext.DlcManager.Load("Siemens.Automation.CommonServices.SettingsService") as ISettingsService;
            // A language change triggers RefreshGrid because the trailing add-column row takes its
            // text from resources, which follow the current UI language.
            m_SettingsService.AddSettingChangedEventHandler("_PREDEFINED/LANGUAGE/CURRENT_GUI_LANGUAGE", SettingsService_UILanguageSettingChanged);
        }

        private void RefreshGrid()
        {            
            // Rows are rebuilt first, then handed to the browser; the browser is null when its
            // construction failed, and only the table is updated then.
            UpdateDataTable();            

            if (m_ColumnBrowser != null)
            {
                m_ColumnBrowser.UpdateGrid(m_CsvMappingDataTable);
            }
        }

        /// <summary>
        /// Updates UI.
        /// </summary>
        private void UpdateUI()
        {
            // Each control gets a resource key together with the assembly and resource base name
            // used to look it up.
            this.CSVTxtGroupBox.MultiLanguageText = new MultiLanguageString("COM_CSVTxtResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.CSVFileNameLabel.MultiLanguageText = new MultiLanguageString("CSV_CSVFileNameLabelResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.NewCSVFileButton.MultiLanguageText = new MultiLanguageString("COM_NewCSVFileResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.UtfFileFormatCheckBox.MultiLanguageText = new MultiLanguageString("CSV_UtfFileFormatRadioButtonResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
        }

        /// <summary>
        /// upates the columnbrowserdatatable
        /// </summary>
        private void LoadColumnBrowser()
        {
            try
            {
                m_CsvMappingDataTable = new DataTable();
                // A fixed culture keeps the table's behaviour independent of the user's locale.
                m_CsvMappingDataTable.Locale = new System.Globalization.CultureInfo("en-US");
                // The browser is offered exactly one data type choice.
                string[] csvDataTypes = new string[1] {
                        "OLE/Binary Automation string (VT_BSTR)"
                        };
                // Add columns.
                m_CsvMappingDataTable.Columns.Add("Column Name");
                // Both columns are read-only, and their captions are resource key names rather
                // than display text.
                m_CsvMappingDataTable.Columns["Column Name"].Caption = "COM_ColumnNameLabelResX";
                m_CsvMappingDataTable.Columns["Column Name"].ReadOnly = true;
                m_CsvMappingDataTable.Columns.Add("Data Type");
                m_CsvMappingDataTable.Columns["Data Type"].Caption = "COM_DataTypeResX";
                m_CsvMappingDataTable.Columns["Data Type"].ReadOnly = true;
                m_CsvMappingDataTable.Rows.Clear();
                try
                {
                    // A file that cannot be read must not stop the browser from being created; the
                    // browser is still built below over whatever the table holds.
                    UpdateDataTable();
                }
                catch (IdbcsException)
                {
                    this.m_ColumnBrowser = null;
                }

                // Passes the ColumnName and DataType adapters of the connection. If
                // m_ConsumerPropertyContainer is null, the indexer throws, and the catch below
                // turns that into IdbcsException.
                m_ColumnBrowser = new ColumnBrowser(m_CsvMappingDataTable, m_CoreObject, m_WorkingContext,
                    this.m_ConsumerPropertyContainer[typeof(IColumnName).FullName + ".ColumnName"],
                    this.m_ConsumerPropertyContainer[typeof(IDataType).FullName + ".DataType"],
                    null, csvDataTypes);
                if (m_ColumnBrowser != null)
                {
                    this.CSVColumnBrowserPanel.Controls.Add(m_ColumnBrowser);
                }
            }
            catch
            {
                // Every failure is reported to the caller as IdbcsException, which is the type the
                // constructor catches.
                throw (new IdbcsException());
            }
        }

        /// <summary>
        /// Update Document's DataTable
        /// </summary>
        private void UpdateDataTable()
        {
            try
            {
                // Clearing first makes each call a full replacement. Unless a readable file
                // exists, the table stays empty and gets no add-column row.
                this.m_CsvMappingDataTable.Rows.Clear();
                if (m_CsvFileAdap != null)
                {
                    if (m_CsvFileAdap.PropertyValue != null)
                    {
                        if (m_CsvConsumerData != null)
                        {
                            // Both the stored file name and the consumer's CSV path must be
                            // non-empty before they are combined.
                            if (!string.IsNullOrEmpty(Convert.ToString(m_CsvFileAdap.PropertyValue, new System.Globalization.CultureInfo("en-US")))
                                && !string.IsNullOrEmpty(m_CsvConsumerData.CSVPath))
                            {
                                string csvNameWithPath = Path.Combine(m_CsvConsumerData.CSVPath, Convert.ToString(m_CsvFileAdap.PropertyValue, new System.Globalization.CultureInfo("en-US")));
                                if (!string.IsNullOrEmpty(csvNameWithPath) && File.Exists(csvNameWithPath))
                                {
                                    // Reads with the current culture's ANSI code page. Byte order
                                    // mark detection is enabled, so files that start with a UTF-8
                                    // or UTF-16 mark are decoded by that encoding instead.
                                    using (StreamReader srFile = new StreamReader(csvNameWithPath, System.Text.Encoding.GetEncoding(System.Globalization.CultureInfo.CurrentCulture.TextInfo.ANSICodePage), true))
                                    {
                                        // Only the first line is read; it is treated as the header
                                        // row of column names.
                                        string line = srFile.ReadLine();
                                        if (!string.IsNullOrEmpty(line))
                                        {
                                            FileSeparator sepObj = new FileSeparator();
                                            char separator = sepObj.FindSeparator();
                                            // Splits on the separator from FileSeparator and trims
                                            // each name. For example, with ';' the line "Time;
                                            // Value ;Quality" gives "Time", "Value" and "Quality".
                                            string[] columnNames = line.Split(separator).Select(sValue => sValue.Trim()).ToArray();

                                            foreach (var columnName in columnNames)
                                            {
                                                // Empty fields are dropped, so "A;;B" gives two
                                                // rows, and a trailing separator adds no row.
                                                if (!string.IsNullOrEmpty(columnName))
                                                {
                                                    // Every header column is listed with the type
                                                    // "System.String", matching the single type offered
                                                    // to the browser.
                                                    m_CsvMappingDataTable.Rows.Add(columnName, "System.String");
                                                }
                                            }
                                        }
                                    }
                                    // The add-column row is appended whenever the file exists,
                                    // even if its header line is empty.
                                    m_CsvMappingDataTable.Rows.Add(Siemens.Welrator.Hmi.WinCCIDB.Common.Resources.COM_AddNewColumnResX, string.Empty);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // For the listed I/O, access, data and memory failures the table is simply left
                // empty.
                if (
                     ex is ArgumentException ||
                     ex is AccessViolationException ||
                       ex is IOException ||
                       ex is UnauthorizedAccessException ||
                       ex is NotSupportedException ||
                       ex is ObjectDisposedException ||
                       ex is System.Security.SecurityException ||
                       ex is DataException ||         // parent exception class for all kinds of datatable exceptions
                       ex is OutOfMemoryException ||  // Occurs, if data table grows too big
                       ex is RowNotInTableException
                   )
                {
                    this.m_CsvMappingDataTable.Rows.Clear();
                }
                else
                {
                    // Any other exception is wrapped with the "CSV" tag. During loading,
                    // LoadColumnBrowser catches it; during RefreshGrid, it propagates to the event
                    // that triggered the refresh.
                    throw new IdbcsException("CSV", ex);
                }
            }
        }
        /// <summary>
        /// Set ItemID from PropertyAdapter.
        /// </summary>
        internal void SetItemIDAndDataType()
        {
            // Nothing is written unless the column name adapter and the DataType, Name and
            // ActiveConsumer adapters of the connection container are all present.
            if ((this.m_ColumnNameAdap != null)
                 && (this.m_ConsumerPropertyContainer != null)
                  && (this.m_ConsumerPropertyContainer[typeof(IDataType).FullName + ".DataType"] != null)
                   && (this.m_ConsumerPropertyContainer[typeof(ICoreAttributes).FullName + ".Name"] != null)
                   && (this.m_ConsumerPropertyContainer[typeof(IActiveConsumer).FullName + ".ActiveConsumer"] != null))
            {
                if ((this.m_LocalColumnNameAdap != null)
                    && (this.m_LocalDatatypeAdap != null))
                {
                    // Local column name and data type values are copied to the connection only
                    // when both local adapters are set.
                    this.m_ColumnNameAdap.PropertyValue = this.m_LocalColumnNameAdap.PropertyValue;
                    this.m_ConsumerPropertyContainer[typeof(IDataType).FullName + ".DataType"].PropertyValue =
                     this.m_LocalDatatypeAdap.PropertyValue;
                }
                // The connection's Name is set to its column name, so the object name follows the
                // mapped column.
                this.m_ConsumerPropertyContainer[typeof(ICoreAttributes).FullName + ".Name"].PropertyValue =
                    this.m_ColumnNameAdap.PropertyValue;

                // The connection is always marked as an active consumer of runtime values.
                this.m_ConsumerPropertyContainer[typeof(IActiveConsumer).FullName + ".ActiveConsumer"].PropertyValue =
                   ActiveConsumerView.RuntimeValues;
            }
        }

        /// <summary>
        /// New button click event handler.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void NewCSVFileButton_Click(object sender, EventArgs e)
        {
            ICoreObject consumerObj = null;
            string directoryPath = string.Empty;
            if (m_CoreObject != null)
            {
                if (m_CoreObject.GetParent() != null)
                {
                    // The CSV directory is found by going two levels up from the connection,
                    // following the Consumer link and reading that consumer's CSVPath. A break
                    // anywhere in this chain leaves the path empty or null.
                    ICoreObject csvConsumerObj = m_CoreObject.GetParent().GetParent();
                    if (csvConsumerObj != null)
                    {
                        consumerObj = csvConsumerObj.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Consumer");
                        ICSVConsumerData csvConsumerData = consumerObj?.GetAttributeSet(typeof(ICSVConsumerData), false) as ICSVConsumerData;
                        directoryPath = csvConsumerData?.CSVPath;
                    }
                }
            }
            m_NewCSV = new NewCSVDialogWindow(m_CoreObject,m_WorkingContext);
            // Directory.Exists returns false for a null or empty path, so a missing consumer or
            // path leads to the message box below.
            if ((m_NewCSV != null) && Directory.Exists(directoryPath))
            {
                // The grid is reloaded only when the dialog is confirmed; after a cancel, the
                // table keeps its current rows.
                if (m_NewCSV.ShowDialog() == DialogResult.OK)
                {
                    RefreshGrid();
                }
                m_NewCSV.Close();
                m_NewCSV.Dispose();
            }
            else
            {
                // The message combines resource texts with the rejected path so the user sees
                // which directory was checked.
                Siemens.Automation.UI.Controls.MessageBox.Show(Siemens.Welrator.Hmi.WinCCIDB.Common.Resources.CSV_ConnectionRefused,
                    Siemens.Welrator.Hmi.WinCCIDB.Common.Resources.CSV_DataSource + directoryPath + ";" +
                    Siemens.Welrator.Hmi.WinCCIDB.Common.Resources.CSV_IsNotAValidPath,
                    Siemens.Welrator.Hmi.WinCCIDB.Common.Resources.CSV_ConfigCsvText,
                    Siemens.Automation.UI.Controls.MessageBoxButtons.OK, Siemens.Automation.UI.Controls.MessageBoxIcon.Information);
            }
        }

        private void CsvFileAdap_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            // Keeps the displayed columns in line with the newly stored file name.
            RefreshGrid();
        }

        private void SettingsService_UILanguageSettingChanged(object sender, SettingChangedEventArgs e)
        {
            // Rebuilds the rows so the add-column row text matches the new language.
            RefreshGrid();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_ViewAdapter != null)
                {
                    m_ViewAdapter.Dispose();
                }

                if (m_CsvFileAdap != null)
                {
                    // Removes the file name subscription, so that later property changes no longer
                    // call into this disposed control.
                    m_CsvFileAdap.PropertyChanged -= new EventHandler<PropertyAdapterUpdateEventArgs>(this.CsvFileAdap_PropertyChanged);
                }

                if (m_SettingsService != null)
                {
                    // Removes the language handler registered in the constructor; it is skipped
                    // when construction returned early.
                    m_SettingsService.RemoveSettingChangedEventHandler("_PREDEFINED/LANGUAGE/CURRENT_GUI_LANGUAGE", SettingsService_UILanguageSettingChanged);
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class is disposed last, after all own resources and subscriptions have been
            // released.
            base.Dispose(disposing);
        }
    }
}

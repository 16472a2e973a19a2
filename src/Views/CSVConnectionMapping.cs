/*
 * Builds the archive settings panel for one delimited-text consumer connection and binds its
 * controls to two property containers. One container comes from the consumer connection object and
 * the other from its configuration object, which CommonHelper finds. The constructor fetches both
 * containers, CreateFacade pairs each text box, check box and combo box with a property adapter
 * and seeds defaults, and UpdateUI loads the localized captions. Two adapter change handlers keep
 * the consumer's Name, column name and data type in step with the archive-at-maximum,
 * dedicated-file-name and file-name-type settings, and SetItemIDAndDataType applies the same rule
 * on demand. Dispose detaches those handlers.
 */
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using System;
using Siemens.Automation.Basics;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Siemens.Automation.ObjectFrame;
using System.Globalization;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using System.Drawing;
using Siemens.Automation.Basics.DataBinding;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Views
{
    #region CSVConnectionMapping Class

    /// <summary>
    /// User control for one consumer connection. All settings are read and written through property
    /// adapters, so the control itself keeps only adapter references and the fallback archive path.
    /// </summary>
    internal class CSVConnectionMapping : Siemens.Automation.UI.Controls.UserControl
    {
        #region Data members

        /// <summary>
        /// Consumer connection object passed to the constructor; the configuration object and the
        /// consumer property container are both derived from it.
        /// </summary>
        private ICoreObject m_CoreObject;
        /// <summary>
        /// Configuration object returned by ConsumerConfigFromConsumerConnection. Its
        /// ICSVConsumerData attribute set supplies the default archive path, and it is handed to
        /// every field adapter.
        /// </summary>
        private ICoreObject m_CsvConfigCoreObject;
        private ViewAdapter m_ViewAdapter;
        /// <summary>
        /// Properties of the consumer connection itself, such as Name, DataType and ActiveConsumer,
        /// which the handlers rewrite.
        /// </summary>
        private IPropertyContainer m_ConsumerPropertyContainer;
        /// <summary>
        /// Properties of the connection configuration, such as ArchivePath, MaxEntries and
        /// FileNameType. It is null when no configuration object is found, and then no facades or
        /// handlers are set up.
        /// </summary>
        private IPropertyContainer m_ConnectionConfigPropCont;
        /// <summary>
        /// Set in CreateFacade; this and the next two adapters stay null if CreateFacade returns
        /// early or fails before reaching them.
        /// </summary>
        private IPropertyAdapter m_ArchiveFileatMaximumEntryAdap;
        private IPropertyAdapter m_UseDedicatedFileNameAdap;
        private IPropertyAdapter m_SelectFileNameTypeAdap;
        /// <summary>
        /// Column name of the consumer, read from the consumer container in the constructor. It is
        /// set to FileNameTag when a tag supplies the file name and cleared for a custom name.
        /// </summary>
        private IPropertyAdapter m_ColumnNameAdap;

        #endregion
        #region private String CsvPath

        /// <summary>
        /// CSVPath of the configuration, used as the archive path when the stored one is empty; it
        /// stays empty when the configuration lacks ICSVConsumerData.
        /// </summary>
        private string m_CsvPath = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Default /C'tors
        /// </summary>
        /// <param name="coreObj">as IcoreObject</param>
        /// <param name="workingContext">as IWorkingContext</param>
        public CSVConnectionMapping(IWorkingContext workingContext, ICoreObject coreObj)
        {
            // The designer controls must exist before anything below touches them, so this runs
            // ahead of the null check.
            InitializeComponent();
            // With a null argument the constructor returns here, so UpdateUI never runs and the
            // captions keep their designer texts.
            if ((coreObj == null) || (workingContext == null))
            {
                return;
            }
            m_CoreObject = coreObj;
            // Only the max entries box gets its error provider here; the path and custom name
            // boxes share one that CreateFacade registers.
            Siemens.Automation.UI.Controls.ErrorProvider.RegisterErrorProvider(MaxEntriesTextBox, new Siemens.Automation.UI.Controls.ErrorProvider());
            IServiceProvider objectProvider = (IServiceProvider)coreObj;
            m_ConsumerPropertyContainer = objectProvider.GetService(typeof(IPropertyContainer)) as IPropertyContainer;
            m_ColumnNameAdap = m_ConsumerPropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"];
            // The configuration object is looked up from the consumer connection, and its
            // container drives all the facades below.
            m_CsvConfigCoreObject = CommonHelper.SingletonInstance.ConsumerConfigFromConsumerConnection(m_CoreObject);
            m_ConnectionConfigPropCont = CommonHelper.SingletonInstance.RetrievePropertyContainer(m_CsvConfigCoreObject);
            // Facades and handlers need the configuration container; without it the panel shows
            // only the captions.
            if (m_ConnectionConfigPropCont != null)
            {
                try
                {
                    // CreateFacade wraps any failure in IdbcsException, which is caught here so
                    // that construction continues with UpdateUI.
                    CreateFacade(coreObj);
                }
                catch (IdbcsException)
                {
                    coreObj = null;
                }
                // Handlers are attached only after CreateFacade, because that is where these
                // adapters are fetched.
                if (m_SelectFileNameTypeAdap != null)
                {
                    m_SelectFileNameTypeAdap.PropertyChanged += new System.EventHandler<PropertyAdapterUpdateEventArgs>(SelectFileNameAdap_PropertyChanged);
                }

                if (m_ArchiveFileatMaximumEntryAdap != null)
                {
                    m_ArchiveFileatMaximumEntryAdap.PropertyChanged += new System.EventHandler<PropertyAdapterUpdateEventArgs>
                        (ArchieveFileatMaximumEntryAdap_PropertyChanged);
                }
            }
            UpdateUI();
            // Caps the max entries input at ten characters; the designer sets no limit on this
            // box.
            MaxEntriesTextBox.MaxLength = 10;
            // Switches the path box to editor style; its DropDown event is wired to
            // ArchivePathTextBox_DropDown in InitializeComponent.
            ArchivePathTextBox.TypeEditorStyle = TextBoxEditorStyle.Editor;
        }

        #endregion

        #region private Events Handler
        /// <summary>
        /// Keeps the consumer Name in step when the archive-at-maximum flag changes. Name becomes
        /// "FileNameTag (Tag)" only when archiving at maximum and a dedicated file name are both on
        /// and the file name type is not the custom one; in every other case it is cleared.
        /// Example: both flags true with a tag type selected gives "FileNameTag (Tag)", and turning
        /// the flag off then gives an empty Name.
        /// </summary>
        private void ArchieveFileatMaximumEntryAdap_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {

            if (null != m_ConsumerPropertyContainer)
            {
                // Both flags are converted with en-US culture, so a stored "True" parses the same
                // under any system locale.
                if (Convert.ToBoolean(m_ArchiveFileatMaximumEntryAdap.PropertyValue, new CultureInfo("en-US")) == true
                    && Convert.ToBoolean(m_UseDedicatedFileNameAdap.PropertyValue, new CultureInfo("en-US")) == true)
                {

                    // The file name type is compared with the localized custom item text after
                    // both are lowercased with en-US rules and trimmed, so case and surrounding
                    // spaces do not matter.
                    if (m_SelectFileNameTypeAdap.PropertyValue.ToString().ToLower(new CultureInfo("en-US")).Trim()
                     .Equals(Resources.CSV_UseCustomFileNameComboBoxIteamResX.ToLower(new CultureInfo("en-US")).Trim()) == false)
                    {
                        if (null != m_ConsumerPropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"])
                        {
                            m_ConsumerPropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"].PropertyValue = "FileNameTag (Tag)";
                        }
                    }
                    else
                    {
                        if (null != m_ConsumerPropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"])
                        {
                            m_ConsumerPropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"].PropertyValue = string.Empty;
                        }

                    }
                }
                else
                {
                    // Leaving archive-at-maximum or the dedicated file name off always clears
                    // Name.
                    if (null != m_ConsumerPropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"])
                    {
                        m_ConsumerPropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"].PropertyValue = string.Empty;
                    }

                }
            }

        }

        /// <summary>
        /// Runs when the file name type changes and switches between two modes. A custom name
        /// clears the column name and the consumer Name and relabels the name box for a custom file
        /// name. Any other type maps the name to a tag: column name FileNameTag, Name "FileNameTag
        /// (Tag)" and a string data type, with the label switched to tag mapping. Nothing happens
        /// when the column name adapter or the consumer container is missing.
        /// </summary>
        private void SelectFileNameAdap_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            if (m_ColumnNameAdap != null &&
                m_ConsumerPropertyContainer != null)
            {

                if (m_SelectFileNameTypeAdap.PropertyValue.ToString().ToLower(new CultureInfo("en-US")).Trim()
                    .Equals(Resources.CSV_UseCustomFileNameComboBoxIteamResX.ToLower(new CultureInfo("en-US")).Trim()) == true)
                {
                    // The column name is cleared only when the Name adapter exists, so the two are
                    // always cleared together.
                    if (null != m_ConsumerPropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"])
                    {
                        m_ColumnNameAdap.PropertyValue = string.Empty;
                        m_ConsumerPropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"].PropertyValue = string.Empty;
                    }

                    CustomFileNameLabel.MultiLanguageText = new MultiLanguageString("CSV_CustomFileNameLabelResX",
                            "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
                }
                else
                {
                    // Tag values are written only when both the DataType and Name adapters exist.
                    if (m_ConsumerPropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"] != null &&
                        m_ConsumerPropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"] != null)
                    {
                        m_ColumnNameAdap.PropertyValue = "FileNameTag";
                        // Name is built from the column name just set, giving "FileNameTag (Tag)",
                        // the same text the max-entry handler writes.
                        m_ConsumerPropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"].PropertyValue = m_ColumnNameAdap.PropertyValue + " (Tag)";
                        m_ConsumerPropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"].PropertyValue = "OLE/Binary Automation string (VT_BSTR)";
                    }
                    // The label changes even when the DataType or Name adapter is absent.
                    CustomFileNameLabel.MultiLanguageText = new MultiLanguageString("CSV_MapTheTagToLabelResX",
                            "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
                }

                }
        }

        /// <summary>
        /// Opens a folder picker and writes the chosen folder to the ArchivePath property. A
        /// cancelled dialog, an empty selection or a missing ArchivePath adapter leaves the stored
        /// path unchanged.
        /// </summary>
        private void ArchivePathTextBox_DropDown(object sender, DropDownDialogEventArgs e)
        {
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                if (folderDialog.ShowDialog() == DialogResult.OK)
                {
                    if (false == String.IsNullOrEmpty(folderDialog.SelectedPath))
                    {
                        if (null != m_ConnectionConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchivePath"])
                        {
                            m_ConnectionConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchivePath"].PropertyValue = folderDialog.SelectedPath;
                        }
                    }
                }
            }
        }

        #endregion

        #region private Function CreateFacade
        /// <summary>
        /// Binds the controls to the configuration properties and seeds the defaults. Any exception
        /// is rethrown as IdbcsException tagged "CSV", which the constructor catches. A null object
        /// returns at once and leaves every adapter unset.
        /// </summary>
        private void CreateFacade(ICoreObject coreObj)
        {
            IPropertyAdapter utfFileFormatAdap = null;
            IPropertyAdapter archivePathAdap = null;
            IPropertyAdapter maxEntriesAdap = null;
            IPropertyAdapter customFileNameAdap = null;
            try
            {
                if (coreObj == null)
                {
                    return;
                }
                if (m_ConnectionConfigPropCont != null)
                {
                    archivePathAdap = m_ConnectionConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchivePath"];
                    // The file name generation option is set to UseCurrentDateandTime every time
                    // the panel is built, whatever value was stored before.
                    m_ConnectionConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchiveFileNameGenerationEnum"].PropertyValue = ArchiveFileNameGenerationOption.UseCurrentDateandTime;

                    // ToString needs both the ArchivePath adapter and its value; any exception
                    // here surfaces as IdbcsException.
                    string archivePath = archivePathAdap.PropertyValue.ToString();
                    if (m_CsvConfigCoreObject != null)
                    {
                        // The attribute set is probed with false before the cast, so without it
                        // m_CsvPath simply stays empty.
                        if (m_CsvConfigCoreObject.GetAttributeSet(typeof(ICSVConsumerData), false) != null)
                        {
                            m_CsvPath = (m_CsvConfigCoreObject.GetAttributeSet(typeof(ICSVConsumerData)) as ICSVConsumerData).CSVPath;
                        }
                    }

                    // Only an empty stored path is replaced. Example: a stored empty path with a
                    // configured CSVPath takes that CSVPath, while any non-empty stored path is
                    // kept.
                    if (string.IsNullOrEmpty(archivePath) == true)
                    {
                        archivePathAdap.PropertyValue = m_CsvPath;
                    }



                    // Each Tag holds a property path in the configuration container and is set
                    // before CreateFacades receives this control. Radio button Tags add the enum
                    // member after "##" to mark the option each button stands for.
                    ArchiveFileatMaximumEntryCheckBox.Tag = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchieveFileatMaximumEntry";
                    UseCurrentDateandTimeRadioButton.Tag = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ArchiveFileNameGenerationExt.ArchiveFileNameGenerationOption##UseCurrentDateandTime";
                    UseCurrentDateandSerialNoRadioButton.Tag = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ArchiveFileNameGenerationExt.ArchiveFileNameGenerationOption##UseCurrentDateandSerialNo";
                    UseSerialNumberRadioButton.Tag = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ArchiveFileNameGenerationExt.ArchiveFileNameGenerationOption##UseSerialNumber";

                    utfFileFormatAdap = m_ConnectionConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.IsUtfFileFormat"];
                    // These adapters are kept in fields because the change handlers,
                    // SetItemIDAndDataType and Dispose all use them.
                    m_ArchiveFileatMaximumEntryAdap = m_ConnectionConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchieveFileatMaximumEntry"];
                    m_UseDedicatedFileNameAdap = m_ConnectionConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.UseDedicatedFileName"];
                    m_SelectFileNameTypeAdap = m_ConnectionConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.FileNameType"];
                    customFileNameAdap = m_ConnectionConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.CustomFileName"];
                    maxEntriesAdap = m_ConnectionConfigPropCont["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IMaxEntries.MaxEntries"];


                    TextBoxFacade maxEntriesFacade =
                        new TextBoxFacade(MaxEntriesTextBox);
                    // The max entries box uses ArchivePathTextBoxAdapter over the MaxEntries
                    // adapter, the same adapter type and archive-at-maximum adapter that the path
                    // box uses.
                    maxEntriesFacade.Adapter = new ArchivePathTextBoxAdapter(maxEntriesAdap, m_ArchiveFileatMaximumEntryAdap, m_CsvConfigCoreObject);


                    TextBoxFacade archivePathFacade = new TextBoxFacade(
                       ArchivePathTextBox);
                    archivePathFacade.Adapter = new ArchivePathTextBoxAdapter(archivePathAdap,
                        m_ArchiveFileatMaximumEntryAdap, m_CsvConfigCoreObject);



                    CheckBoxFacade checkBoxFacade = new CheckBoxFacade(UseDedicatedFileNameCheckBox);
                    checkBoxFacade.Adapter = new UseDedicatedFileNameCheckboxAdapter(m_UseDedicatedFileNameAdap, m_CsvConfigCoreObject);

                    ComboBoxFacade comboBoxFacade = new ComboBoxFacade(SelectFileNameTypeComboBox);
                    comboBoxFacade.Adapter = new SelectFileNameTypeComboBoxAdapter(m_SelectFileNameTypeAdap,
                        m_CsvConfigCoreObject);


                    TextBoxFacade customFileNameFacade = new TextBoxFacade(
                       CustomFileNameTextBox);
                    customFileNameFacade.Adapter = new CustomeFileNameTextBoxAdapter(customFileNameAdap,
                        m_CsvConfigCoreObject);

                    // The generic view adapter is built after the explicit facades and is released
                    // in Dispose.
                    m_ViewAdapter = new ViewAdapter();
                    m_ViewAdapter.CreateFacades(this, m_ConnectionConfigPropCont);
                    // One error provider instance is shared by the path and custom name boxes.
                    Siemens.Automation.UI.Controls.ErrorProvider errorProvider = new Siemens.Automation.UI.Controls.ErrorProvider();
                    Siemens.Automation.UI.Controls.ErrorProvider.RegisterErrorProvider(ArchivePathTextBox, errorProvider);
                    Siemens.Automation.UI.Controls.ErrorProvider.RegisterErrorProvider(CustomFileNameTextBox, errorProvider);

                }
            }
            catch (Exception exception)
            {
                throw new IdbcsException("CSV", exception);
            }
        }

        #endregion

        #region private Function UpdateUI
        /// <summary>
        /// Loads localized captions for every label, check box, radio button and the group box from
        /// the shared Common resources. The custom name label starts with the custom file name
        /// text, which SelectFileNameAdap_PropertyChanged swaps when the type changes.
        /// </summary>
        private void UpdateUI()
        {
            this.ArchiveFileatMaximumEntryCheckBox.MultiLanguageText = new MultiLanguageString(
                "COM_ArchiveFileMaximumEntryResX", "Siemens.Welrator.Hmi.WinCCIDB.Common",
                "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.ArchiveFileNameGenerationGroupBox.MultiLanguageText = new MultiLanguageString(
                "COM_ArchiveFileNameGenerationResX", "Siemens.Welrator.Hmi.WinCCIDB.Common",
                "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.MaxEntriesLabel.MultiLanguageText = new MultiLanguageString(
                "COM_MaxEntriesResX", "Siemens.Welrator.Hmi.WinCCIDB.Common",
                "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.ZeroEqualInfiniteLabel.MultiLanguageText = new MultiLanguageString(
                "CSV_ZeroEqualInfiniteLabelResX", "Siemens.Welrator.Hmi.WinCCIDB.Common",
                "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.UseCurrentDateandTimeRadioButton.MultiLanguageText = new MultiLanguageString(
                "COM_UseCurrentDateTimeResX", "Siemens.Welrator.Hmi.WinCCIDB.Common",
                "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.UseCurrentDateandSerialNoRadioButton.MultiLanguageText = new MultiLanguageString(
                "COM_UseCurrentDateSerialNumberResX", "Siemens.Welrator.Hmi.WinCCIDB.Common",
                "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.UseSerialNumberRadioButton.MultiLanguageText = new MultiLanguageString(
                "COM_UseSerialNumberResX", "Siemens.Welrator.Hmi.WinCCIDB.Common",
                "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.ArchivePathLabel.MultiLanguageText = new MultiLanguageString(
                "CSV_ArchivePathLabelResX", "Siemens.Welrator.Hmi.WinCCIDB.Common",
                "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.UseDedicatedFileNameCheckBox.MultiLanguageText = new MultiLanguageString(
                "CSV_UseDedicatedFileNameCheckBoxResX", "Siemens.Welrator.Hmi.WinCCIDB.Common",
                "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.SelectFileNameTypeLabel.MultiLanguageText = new MultiLanguageString(
                "CSV_FileNameTypeLabelResX", "Siemens.Welrator.Hmi.WinCCIDB.Common",
                "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.CustomFileNameLabel.MultiLanguageText = new MultiLanguageString(
                "CSV_CustomFileNameLabelResX", "Siemens.Welrator.Hmi.WinCCIDB.Common",
                "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
        }
        /// <summary>
        /// Marks the consumer as tag mapped and then applies the same naming rule as the change
        /// handlers. With archive-at-maximum and dedicated file name on and a non-custom type, the
        /// column name, Name and data type are set for FileNameTag. Otherwise only Name is cleared,
        /// and the column name and data type keep their values. It does nothing unless the column
        /// name adapter, the consumer container and its DataType, Name and ActiveConsumer adapters
        /// all exist.
        /// </summary>
        internal void SetItemIDAndDataType()
        {
            if (m_ColumnNameAdap != null &&
                m_ConsumerPropertyContainer != null &&
                       m_ConsumerPropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"] != null &&
                m_ConsumerPropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"] != null &&
                m_ConsumerPropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer.ActiveConsumer"] != null)
            {
                // ActiveConsumer is set before the name check, so it becomes TagMapping in both
                // branches.
                m_ConsumerPropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer.ActiveConsumer"].PropertyValue = ActiveConsumerView.TagMapping;


                // Reads the three configuration adapters without null checks, so CreateFacade must
                // already have filled them.
                if (Convert.ToBoolean(m_ArchiveFileatMaximumEntryAdap.PropertyValue, new CultureInfo("en-US")) == true
                    && Convert.ToBoolean(m_UseDedicatedFileNameAdap.PropertyValue, new CultureInfo("en-US")) == true
                    && m_SelectFileNameTypeAdap.PropertyValue.ToString().ToLower(new CultureInfo("en-US")).Trim()
                    .Equals(Resources.CSV_UseCustomFileNameComboBoxIteamResX.ToLower(new CultureInfo("en-US")).Trim()) == false)
                {
                    m_ColumnNameAdap.PropertyValue = "FileNameTag";
                    m_ConsumerPropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"].PropertyValue = m_ColumnNameAdap.PropertyValue + " (Tag)";
                    m_ConsumerPropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"].PropertyValue = "OLE/Binary Automation string (VT_BSTR)";
                }
                else
                {
                    m_ConsumerPropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"].PropertyValue = string.Empty;
                }


            }
        }
        #endregion

        #region protected function Dispose

        /// <summary>
        /// Detaches both change handlers so the adapters no longer reach this control through their
        /// events, then disposes the view adapter and the designer components. Removal works with a
        /// new delegate because delegates compare equal by target and method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_ViewAdapter != null)
                {
                    m_ViewAdapter.Dispose();
                }
                if (m_SelectFileNameTypeAdap != null)
                {
                    m_SelectFileNameTypeAdap.PropertyChanged -= new System.EventHandler<PropertyAdapterUpdateEventArgs>(SelectFileNameAdap_PropertyChanged);
                }
                if (m_ArchiveFileatMaximumEntryAdap != null)
                {
                    m_ArchiveFileatMaximumEntryAdap.PropertyChanged -=
                    new System.EventHandler<PropertyAdapterUpdateEventArgs>
                           (ArchieveFileatMaximumEntryAdap_PropertyChanged);
                }

                if (null != components)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region private function Initialize Component

        /// <summary>
        /// Designer-built layout: the archive-at-maximum check box sits on top, and the group box
        /// below it holds the count, naming option, path and custom name controls. MaxEntries
        /// starts at "0", which the caption beside it marks as infinite, and the path and custom
        /// name boxes are limited to 260 characters. Layout is suspended while the controls are
        /// added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSVConnectionMapping));
            this.ArchiveFileNameGenerationGroupBox = new Siemens.Automation.UI.Controls.GroupBox();
            this.ZeroEqualInfiniteLabel = new Siemens.Automation.UI.Controls.Label();
            this.CustomFileNameTextBox = new Siemens.Automation.UI.Controls.TextBox();
            this.SelectFileNameTypeComboBox = new Siemens.Automation.UI.Controls.ComboBox();
            this.MaxEntriesTextBox = new Siemens.Automation.UI.Controls.TextBox();
            this.CustomFileNameLabel = new Siemens.Automation.UI.Controls.Label();
            this.MaxEntriesLabel = new Siemens.Automation.UI.Controls.Label();
            this.SelectFileNameTypeLabel = new Siemens.Automation.UI.Controls.Label();
            this.UseDedicatedFileNameCheckBox = new Siemens.Automation.UI.Controls.CheckBox();
            this.ArchivePathTextBox = new Siemens.Automation.UI.Controls.TextBox();
            this.ArchivePathLabel = new Siemens.Automation.UI.Controls.Label();
            this.UseSerialNumberRadioButton = new Siemens.Automation.UI.Controls.RadioButton();
            this.UseCurrentDateandSerialNoRadioButton = new Siemens.Automation.UI.Controls.RadioButton();
            this.UseCurrentDateandTimeRadioButton = new Siemens.Automation.UI.Controls.RadioButton();
            this.ArchiveFileatMaximumEntryCheckBox = new Siemens.Automation.UI.Controls.CheckBox();
            this.label1 = new Siemens.Automation.UI.Controls.Label();
            this.groupBox1 = new Siemens.Automation.UI.Controls.GroupBox();
            this.ArchiveFileNameGenerationGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CustomFileNameTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxEntriesTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ArchivePathTextBox)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ArchiveFileNameGenerationGroupBox
            // 
            this.ArchiveFileNameGenerationGroupBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.ArchiveFileNameGenerationGroupBox.Controls.Add(this.ZeroEqualInfiniteLabel);
            this.ArchiveFileNameGenerationGroupBox.Controls.Add(this.CustomFileNameTextBox);
            this.ArchiveFileNameGenerationGroupBox.Controls.Add(this.SelectFileNameTypeComboBox);
            this.ArchiveFileNameGenerationGroupBox.Controls.Add(this.MaxEntriesTextBox);
            this.ArchiveFileNameGenerationGroupBox.Controls.Add(this.CustomFileNameLabel);
            this.ArchiveFileNameGenerationGroupBox.Controls.Add(this.MaxEntriesLabel);
            this.ArchiveFileNameGenerationGroupBox.Controls.Add(this.SelectFileNameTypeLabel);
            this.ArchiveFileNameGenerationGroupBox.Controls.Add(this.UseDedicatedFileNameCheckBox);
            this.ArchiveFileNameGenerationGroupBox.Controls.Add(this.ArchivePathTextBox);
            this.ArchiveFileNameGenerationGroupBox.Controls.Add(this.ArchivePathLabel);
            this.ArchiveFileNameGenerationGroupBox.Controls.Add(this.UseSerialNumberRadioButton);
            this.ArchiveFileNameGenerationGroupBox.Controls.Add(this.UseCurrentDateandSerialNoRadioButton);
            this.ArchiveFileNameGenerationGroupBox.Controls.Add(this.UseCurrentDateandTimeRadioButton);
            this.ArchiveFileNameGenerationGroupBox.GroupBoxStyle = Siemens.Automation.UI.Controls.GroupBoxStyles.GroupBoxStyle1;
            this.ArchiveFileNameGenerationGroupBox.Location = new System.Drawing.Point(14, 45);
            this.ArchiveFileNameGenerationGroupBox.Name = "ArchiveFileNameGenerationGroupBox";
            this.ArchiveFileNameGenerationGroupBox.Size = new System.Drawing.Size(816, 258);
            this.ArchiveFileNameGenerationGroupBox.TabIndex = 3;
            this.ArchiveFileNameGenerationGroupBox.TabStop = false;
            this.ArchiveFileNameGenerationGroupBox.Text = "Archive filename generation";
            // 
            // ZeroEqualInfiniteLabel
            // 
            this.ZeroEqualInfiniteLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.MultiLines;
            this.ZeroEqualInfiniteLabel.Location = new System.Drawing.Point(484, 30);
            this.ZeroEqualInfiniteLabel.Name = "ZeroEqualInfiniteLabel";
            this.ZeroEqualInfiniteLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.Default;
            this.ZeroEqualInfiniteLabel.Size = new System.Drawing.Size(318, 18);
            this.ZeroEqualInfiniteLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Default;
            this.ZeroEqualInfiniteLabel.TabIndex = 4;
            this.ZeroEqualInfiniteLabel.Text = "(0=Infinite)";
            // 
            // CustomFileNameTextBox
            // 
            this.CustomFileNameTextBox.Location = new System.Drawing.Point(246, 228);
            this.CustomFileNameTextBox.MaxLength = 260;
            this.CustomFileNameTextBox.Name = "CustomFileNameTextBox";
            this.CustomFileNameTextBox.ShouldValidateValue = true;
            this.CustomFileNameTextBox.Size = new System.Drawing.Size(556, 18);
            this.CustomFileNameTextBox.TabIndex = 8;
            this.CustomFileNameTextBox.Text = "";
            // 
            // SelectFileNameTypeComboBox
            // 
            this.SelectFileNameTypeComboBox.ComoBoxDropDownListWidth = Siemens.Automation.UI.Controls.ComboBoxDropDownListWidth.ComboBoxWidth;
            this.SelectFileNameTypeComboBox.DisplayContextMenu = true;
            this.SelectFileNameTypeComboBox.FormattingEnabled = true;
            this.SelectFileNameTypeComboBox.ImageList = null;
            this.SelectFileNameTypeComboBox.ItemHeight = 12;
            this.SelectFileNameTypeComboBox.Items.AddRange(new object[] {
            "Use Custom File Nmae"});
            this.SelectFileNameTypeComboBox.Location = new System.Drawing.Point(246, 198);
            this.SelectFileNameTypeComboBox.MaxDropDownItems = 12;
            this.SelectFileNameTypeComboBox.MaxLength = 128;
            this.SelectFileNameTypeComboBox.MouseHover = false;
            this.SelectFileNameTypeComboBox.MultiLanguageText = null;
            this.SelectFileNameTypeComboBox.Name = "SelectFileNameTypeComboBox";
            this.SelectFileNameTypeComboBox.PromptText = null;
            this.SelectFileNameTypeComboBox.SeparatorsList = ((System.Collections.Generic.List<int>)(resources.GetObject("SelectFileNameTypeComboBox.SeparatorsList")));
            this.SelectFileNameTypeComboBox.ShowPromptText = false;
            this.SelectFileNameTypeComboBox.ShowUnitText = false;
            this.SelectFileNameTypeComboBox.Size = new System.Drawing.Size(556, 18);
            this.SelectFileNameTypeComboBox.TabIndex = 7;
            this.SelectFileNameTypeComboBox.UnitText = null;
            // 
            // MaxEntriesTextBox
            // 
            this.MaxEntriesTextBox.Location = new System.Drawing.Point(246, 30);
            this.MaxEntriesTextBox.Name = "MaxEntriesTextBox";
            this.MaxEntriesTextBox.ShouldValidateValue = true;
            this.MaxEntriesTextBox.Size = new System.Drawing.Size(232, 18);
            this.MaxEntriesTextBox.TabIndex = 1;
            this.MaxEntriesTextBox.Text = "0";
            // 
            // CustomFileNameLabel
            // 
            this.CustomFileNameLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.MultiLines;
            this.CustomFileNameLabel.Location = new System.Drawing.Point(12, 228);
            this.CustomFileNameLabel.Name = "CustomFileNameLabel";
            this.CustomFileNameLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.Default;
            this.CustomFileNameLabel.Size = new System.Drawing.Size(228, 18);
            this.CustomFileNameLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Default;
            this.CustomFileNameLabel.TabIndex = 8;
            this.CustomFileNameLabel.Text = "Custom filename:";
            this.CustomFileNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // MaxEntriesLabel
            // 
            this.MaxEntriesLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.MultiLines;
            this.MaxEntriesLabel.Location = new System.Drawing.Point(12, 30);
            this.MaxEntriesLabel.Name = "MaxEntriesLabel";
            this.MaxEntriesLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.Default;
            this.MaxEntriesLabel.Size = new System.Drawing.Size(228, 18);
            this.MaxEntriesLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Default;
            this.MaxEntriesLabel.TabIndex = 1;
            this.MaxEntriesLabel.Text = "Max entries:";
            this.MaxEntriesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SelectFileNameTypeLabel
            // 
            this.SelectFileNameTypeLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.MultiLines;
            this.SelectFileNameTypeLabel.Location = new System.Drawing.Point(12, 198);
            this.SelectFileNameTypeLabel.Name = "SelectFileNameTypeLabel";
            this.SelectFileNameTypeLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.Default;
            this.SelectFileNameTypeLabel.Size = new System.Drawing.Size(228, 18);
            this.SelectFileNameTypeLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Default;
            this.SelectFileNameTypeLabel.TabIndex = 7;
            this.SelectFileNameTypeLabel.Text = "Select filename type:";
            this.SelectFileNameTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // UseDedicatedFileNameCheckBox
            // 
            this.UseDedicatedFileNameCheckBox.AreaRectangle = new System.Drawing.Rectangle(0, 0, 425, 21);
            this.UseDedicatedFileNameCheckBox.LabelLines = Siemens.Automation.UI.Controls.LabelLine.MultiLines;
            this.UseDedicatedFileNameCheckBox.Location = new System.Drawing.Point(246, 168);
            this.UseDedicatedFileNameCheckBox.Name = "UseDedicatedFileNameCheckBox";
            this.UseDedicatedFileNameCheckBox.ReadOnly = false;
            this.UseDedicatedFileNameCheckBox.Size = new System.Drawing.Size(406, 21);
            this.UseDedicatedFileNameCheckBox.TabIndex = 6;
            this.UseDedicatedFileNameCheckBox.Text = "Use dedicated Filename";
            this.UseDedicatedFileNameCheckBox.UseVisualStyleBackColor = true;
            // 
            // ArchivePathTextBox
            // 
            this.ArchivePathTextBox.Location = new System.Drawing.Point(246, 138);
            this.ArchivePathTextBox.MaxLength = 260;
            this.ArchivePathTextBox.Name = "ArchivePathTextBox";
            this.ArchivePathTextBox.ShouldValidateValue = true;
            this.ArchivePathTextBox.Size = new System.Drawing.Size(556, 18);
            this.ArchivePathTextBox.TabIndex = 5;
            this.ArchivePathTextBox.Text = "";
            this.ArchivePathTextBox.DropDown += new Siemens.Automation.UI.Controls.TextBoxDropDownEventHandler(this.ArchivePathTextBox_DropDown);
            // 
            // ArchivePathLabel
            // 
            this.ArchivePathLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.MultiLines;
            this.ArchivePathLabel.Location = new System.Drawing.Point(12, 138);
            this.ArchivePathLabel.Name = "ArchivePathLabel";
            this.ArchivePathLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.Default;
            this.ArchivePathLabel.Size = new System.Drawing.Size(228, 18);
            this.ArchivePathLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Default;
            this.ArchivePathLabel.TabIndex = 3;
            this.ArchivePathLabel.Text = "Archive path:";
            this.ArchivePathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // UseSerialNumberRadioButton
            // 
            this.UseSerialNumberRadioButton.AreaRectangle = new System.Drawing.Rectangle(0, 0, 575, 21);
            this.UseSerialNumberRadioButton.LabelLines = Siemens.Automation.UI.Controls.LabelLine.MultiLines;
            this.UseSerialNumberRadioButton.Location = new System.Drawing.Point(246, 108);
            this.UseSerialNumberRadioButton.Name = "UseSerialNumberRadioButton";
            this.UseSerialNumberRadioButton.Size = new System.Drawing.Size(556, 21);
            this.UseSerialNumberRadioButton.TabIndex = 4;
            this.UseSerialNumberRadioButton.TabStop = true;
            this.UseSerialNumberRadioButton.Text = "Use serial number";
            this.UseSerialNumberRadioButton.UseVisualStyleBackColor = true;
            // 
            // UseCurrentDateandSerialNoRadioButton
            // 
            this.UseCurrentDateandSerialNoRadioButton.AreaRectangle = new System.Drawing.Rectangle(0, 0, 575, 21);
            this.UseCurrentDateandSerialNoRadioButton.LabelLines = Siemens.Automation.UI.Controls.LabelLine.MultiLines;
            this.UseCurrentDateandSerialNoRadioButton.Location = new System.Drawing.Point(246, 84);
            this.UseCurrentDateandSerialNoRadioButton.Name = "UseCurrentDateandSerialNoRadioButton";
            this.UseCurrentDateandSerialNoRadioButton.Size = new System.Drawing.Size(556, 21);
            this.UseCurrentDateandSerialNoRadioButton.TabIndex = 3;
            this.UseCurrentDateandSerialNoRadioButton.TabStop = true;
            this.UseCurrentDateandSerialNoRadioButton.Text = "Use current date and serial number";
            this.UseCurrentDateandSerialNoRadioButton.UseVisualStyleBackColor = true;
            // 
            // UseCurrentDateandTimeRadioButton
            // 
            this.UseCurrentDateandTimeRadioButton.AreaRectangle = new System.Drawing.Rectangle(0, 0, 575, 21);
            this.UseCurrentDateandTimeRadioButton.LabelLines = Siemens.Automation.UI.Controls.LabelLine.MultiLines;
            this.UseCurrentDateandTimeRadioButton.Location = new System.Drawing.Point(246, 60);
            this.UseCurrentDateandTimeRadioButton.Name = "UseCurrentDateandTimeRadioButton";
            this.UseCurrentDateandTimeRadioButton.Size = new System.Drawing.Size(556, 21);
            this.UseCurrentDateandTimeRadioButton.TabIndex = 2;
            this.UseCurrentDateandTimeRadioButton.TabStop = true;
            this.UseCurrentDateandTimeRadioButton.Text = "Use current date and time";
            this.UseCurrentDateandTimeRadioButton.UseVisualStyleBackColor = true;
            // 
            // ArchiveFileatMaximumEntryCheckBox
            // 
            this.ArchiveFileatMaximumEntryCheckBox.AreaRectangle = new System.Drawing.Rectangle(0, 0, 835, 21);
            this.ArchiveFileatMaximumEntryCheckBox.LabelLines = Siemens.Automation.UI.Controls.LabelLine.MultiLines;
            this.ArchiveFileatMaximumEntryCheckBox.Location = new System.Drawing.Point(14, 15);
            this.ArchiveFileatMaximumEntryCheckBox.Name = "ArchiveFileatMaximumEntryCheckBox";
            this.ArchiveFileatMaximumEntryCheckBox.ReadOnly = false;
            this.ArchiveFileatMaximumEntryCheckBox.Size = new System.Drawing.Size(816, 21);
            this.ArchiveFileatMaximumEntryCheckBox.TabIndex = 0;
            this.ArchiveFileatMaximumEntryCheckBox.Text = "Archive file at maximum entry";
            this.ArchiveFileatMaximumEntryCheckBox.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.LabelLines = Siemens.Automation.UI.Controls.LabelLine.MultiLines;
            this.label1.Location = new System.Drawing.Point(119, 72);
            this.label1.Name = "label1";
            this.label1.SchemaType = Siemens.Automation.UI.Controls.SchemaType.Default;
            this.label1.Size = new System.Drawing.Size(376, 18);
            this.label1.Style = Siemens.Automation.UI.Controls.LabelStyle.Default;
            this.label1.TabIndex = 2;
            this.label1.Text = "PE Grid Will Populate Here";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.GroupBoxStyle = Siemens.Automation.UI.Controls.GroupBoxStyles.GroupBoxStyle1;
            this.groupBox1.Location = new System.Drawing.Point(12, 102);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(583, 149);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // CSVConnectionMapping
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.Controls.Add(this.ArchiveFileNameGenerationGroupBox);
            this.Controls.Add(this.ArchiveFileatMaximumEntryCheckBox);
            this.Name = "CSVConnectionMapping";
            this.Size = new System.Drawing.Size(846, 318);
            this.ArchiveFileNameGenerationGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CustomFileNameTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxEntriesTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ArchivePathTextBox)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region private Components
        /// <summary>
        /// Designer fields; the captions assigned in InitializeComponent are replaced by UpdateUI.
        /// </summary>
        private Siemens.Automation.UI.Controls.GroupBox ArchiveFileNameGenerationGroupBox;
        private Siemens.Automation.UI.Controls.Label ZeroEqualInfiniteLabel;
        private Siemens.Automation.UI.Controls.TextBox CustomFileNameTextBox;
        private Siemens.Automation.UI.Controls.ComboBox SelectFileNameTypeComboBox;
        private Siemens.Automation.UI.Controls.TextBox MaxEntriesTextBox;
        private Siemens.Automation.UI.Controls.Label CustomFileNameLabel;
        private Siemens.Automation.UI.Controls.Label MaxEntriesLabel;
        private Siemens.Automation.UI.Controls.Label SelectFileNameTypeLabel;
        private Siemens.Automation.UI.Controls.CheckBox UseDedicatedFileNameCheckBox;
        private Siemens.Automation.UI.Controls.TextBox ArchivePathTextBox;
        private Siemens.Automation.UI.Controls.Label ArchivePathLabel;
        private Siemens.Automation.UI.Controls.RadioButton UseSerialNumberRadioButton;
        private Siemens.Automation.UI.Controls.RadioButton UseCurrentDateandSerialNoRadioButton;
        private Siemens.Automation.UI.Controls.RadioButton UseCurrentDateandTimeRadioButton;
        private Siemens.Automation.UI.Controls.CheckBox ArchiveFileatMaximumEntryCheckBox;
        private System.ComponentModel.IContainer components;
        private Siemens.Automation.UI.Controls.Label label1;
        private Siemens.Automation.UI.Controls.GroupBox groupBox1;
        #endregion
    }
    #endregion
}

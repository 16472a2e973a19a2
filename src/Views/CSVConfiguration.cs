/*
 * Provides the CSV consumer settings panel and a helper adapter for the archive path and
 * maximum-entry fields. The panel binds its text box to the CSVPath property through a ViewAdapter
 * over the core object's property container. Folder selection writes CSVPath, and every CSVPath
 * change rebuilds ConnectionString as a Jet OLE DB text-driver string. ArchivePathTextBoxAdapter
 * wraps one property adapter and enables it only while the ArchieveFileatMaximumEntry flag is set.
 * It validates MaxEntries and ArchivePath input, and forwards change events from both the wrapped
 * adapter and the flag adapter to its own subscribers.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.ObjectFrame;
using System.IO;
using Siemens.Automation.UI.Controls;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.Basics;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Automation.ObjectFrame.Meta;
using Siemens.Welrator.Hmi.WinCCIDB.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Views
{
  /// <summary>
  /// Represents the CSV user control
  /// </summary>
  internal class CSVConfiguration : Siemens.Automation.UI.Controls.UserControl
  {
    #region Private Members
    /// <summary>
    /// Taken from the core object's service provider and shared by the constructor, folder dialog,
    /// test button and change handler; stays null if the constructor returns early or the service
    /// is not found.
    /// </summary>
    private IPropertyContainer m_PropertyContainer;
    /// <summary>
    /// Adapter for the CSVPath property; the constructor subscribes to its PropertyChanged and
    /// Dispose unsubscribes, so it must be set before either runs.
    /// </summary>
    private IPropertyAdapter m_CsvPathAdap;
    /// <summary>
    /// Created only when a property container exists; it is disposed in Dispose.
    /// </summary>
    private ViewAdapter m_ViewAdapter;
    private ICoreObject m_CoreObject;
    #endregion

    #region Constructor

    public CSVConfiguration(IWorkingContext workingContext, ICoreObject coreObj)
    {
      InitializeComponent();
      // With a missing argument the designer controls exist but no binding, localisation or change
      // handler is set up.
      if (coreObj == null || workingContext == null)
      {
        return;
      }

      m_CoreObject = coreObj;
      IServiceProvider serviceProvider = m_CoreObject as IServiceProvider;

      //CsvPath
      m_PropertyContainer = serviceProvider.GetService(typeof(IPropertyContainer)) as IPropertyContainer;

      if (m_PropertyContainer != null)
      {
        m_CsvPathAdap = m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerData.CSVPath"];
        // A non-empty current value is written back before the change handler is attached below,
        // so this write does not rebuild ConnectionString.
        string csvPathValue = m_CsvPathAdap.PropertyValue.ToString();
        if (!string.IsNullOrEmpty(csvPathValue))
        {
          m_CsvPathAdap.PropertyValue = csvPathValue;
        }

        //DataBinding
        CSVTextBox.Tag = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerData.CSVPath";
        m_ViewAdapter = new Siemens.Automation.UI.Controls.ViewAdapter();
        // The text box Tag is assigned the CSVPath property name before the facades are created
        // over this control.
        m_ViewAdapter.CreateFacades(this, m_PropertyContainer);
      }
      // Runs whether or not the property container was found.
      UpdateUI();
      // The text box drop-down, wired to FolderPath_Down in InitializeComponent, is styled as a
      // directory editor.
      CSVTextBox.TypeEditorStyle = TextBoxEditorStyle.Directory;
      if (m_CsvPathAdap != null)
      {
        // Attached last, so from here on every CSVPath change rewrites ConnectionString through
        // CsvPathAdap_PropertyChanged.
        m_CsvPathAdap.PropertyChanged += new EventHandler<PropertyAdapterUpdateEventArgs>(CsvPathAdap_PropertyChanged);
      }
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Only an OK result with a non-empty path is used. The path is stored only when both the
    /// CSVPath and ConnectionString adapters exist, because the resulting CSVPath change makes the
    /// handler write ConnectionString.
    /// </summary>
    private void FolderPath_Down(object sender, DropDownDialogEventArgs e)
    {
      using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
      {
        System.Windows.Forms.DialogResult result = folderDialog.ShowDialog();
        if (result == System.Windows.Forms.DialogResult.OK)
        {
          string fullPath = folderDialog.SelectedPath;
          if (!string.IsNullOrEmpty(fullPath))
          {
            if (m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerData.CSVPath"] != null && m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerData.ConnectionString"] != null)
            {
              m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerData.CSVPath"].PropertyValue = fullPath;
            }

          }
        }
      }
    }

    /// <summary>
    /// Tests the folder typed in the text box, but both messages show the stored CSVPath value. For
    /// example, with an existing folder C:\data the information box shows "Data Source=C:\data". An
    /// empty or nonexistent path makes Directory.Exists return false and shows the warning instead.
    /// </summary>
    private void TestButton_Click(object sender, EventArgs e)
    {
      if (Directory.Exists(CSVTextBox.Text))
      {
        if (m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerData.CSVPath"] != null)
        {
          Siemens.Automation.UI.Controls.MessageBox.Show(Resources.CSV_Connected, "Data Source=" + m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerData.CSVPath"].PropertyValue, Resources.CSV_ConfigCsvText, Siemens.Automation.UI.Controls.MessageBoxButtons.OK, Siemens.Automation.UI.Controls.MessageBoxIcon.Information);
        }
      }
      else
      {
        if (m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerData.CSVPath"] != null)
        {
          Siemens.Automation.UI.Controls.MessageBox.Show(Resources.CSV_ConnectionRefused, "Data Source=" + m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerData.CSVPath"].PropertyValue + ";" + Resources.CSV_IsNotAValidPath, Resources.CSV_ConfigCsvText, Siemens.Automation.UI.Controls.MessageBoxButtons.OK, Siemens.Automation.UI.Controls.MessageBoxIcon.Warning);
        }
      }
    }
    /// <summary>
    /// Rebuilds the connection string from the current CSVPath. For CSVPath D:\csv the result is
    /// Provider=Microsoft.Jet.OLEDB.4.0;Data Source=D:\csv;Extended
    /// Properties="text;HDR=Yes;FMT=Delimited". Here the data source is a folder, HDR=Yes treats
    /// the first row as headers, and FMT=Delimited reads delimited text.
    /// </summary>
    private void CsvPathAdap_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
    {
      m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerData.ConnectionString"].PropertyValue = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerData.CSVPath"].PropertyValue + ";Extended Properties=\"text;HDR=Yes;FMT=Delimited\"";

    }

    /// <summary>
    /// Update UI according to language change.
    /// </summary>
    private void UpdateUI()
    {
      // Each control gets a MultiLanguageString built from its own resource key plus the same two
      // shared names.
      CSVHeaderLabel.MultiLanguageText = new MultiLanguageString("CSV_ConsumerHeaderLabelResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
      CsvConfigGroupBox.MultiLanguageText = new MultiLanguageString("CSV_CsvConfigGroupBoxResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
      CSVTEXTLabel.MultiLanguageText = new MultiLanguageString("CSV_CSVTEXTLabelResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
      TestButton.MultiLanguageText = new MultiLanguageString("CSV_TestButtonResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
    }

    #endregion
    #region Override Methods
    /// <summary>
    /// Disposes the view adapter and detaches the CSVPath handler, so the adapter no longer calls
    /// into this disposed control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (m_ViewAdapter != null)
        {
          m_ViewAdapter.Dispose();
        }
        if (m_CsvPathAdap != null)
        {
          // A new delegate still removes the earlier subscription because delegates compare equal
          // by target and method.
          m_CsvPathAdap.PropertyChanged -= new EventHandler<PropertyAdapterUpdateEventArgs>(CsvPathAdap_PropertyChanged);
        }

        if (components != null)
        {
          components.Dispose();
        }


      }
      base.Dispose(disposing);
    }
    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private Siemens.Automation.UI.Controls.Label CSVTEXTLabel;
    /// <summary>
    /// Its text is what the Test button checks, and its drop-down opens the folder dialog.
    /// </summary>
    private Siemens.Automation.UI.Controls.TextBox CSVTextBox;
    private Siemens.Automation.UI.Controls.Button TestButton;
    private Siemens.Automation.UI.Controls.GroupBox CsvConfigGroupBox;
    private Siemens.Automation.UI.Controls.Label CSVHeaderLabel;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSVConfiguration));
      this.CSVTEXTLabel = new Siemens.Automation.UI.Controls.Label();
      this.CSVTextBox = new Siemens.Automation.UI.Controls.TextBox();
      this.TestButton = new Siemens.Automation.UI.Controls.Button();
      this.CsvConfigGroupBox = new Siemens.Automation.UI.Controls.GroupBox();
      this.CSVHeaderLabel = new Siemens.Automation.UI.Controls.Label();
      ((System.ComponentModel.ISupportInitialize)(this.CSVTextBox)).BeginInit();
      this.CsvConfigGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // CSVTEXTLabel
      // 
      this.CSVTEXTLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.CSVTEXTLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.Two;
      this.CSVTEXTLabel.Location = new System.Drawing.Point(12, 42);
      this.CSVTEXTLabel.Name = "CSVTEXTLabel";
      this.CSVTEXTLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.Normal;
      this.CSVTEXTLabel.Size = new System.Drawing.Size(218, 18);
      this.CSVTEXTLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Standard;
      this.CSVTEXTLabel.TabIndex = 23;
      this.CSVTEXTLabel.Text = "CSV, TXT:";
      this.CSVTEXTLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // CSVTextBox
      // 
      this.CSVTextBox.AllowDrop = true;
      this.CSVTextBox.Location = new System.Drawing.Point(236, 42);
      this.CSVTextBox.MaxLength = 260;
      this.CSVTextBox.Name = "CSVTextBox";
      this.CSVTextBox.ShouldValidateValue = true;
      this.CSVTextBox.Size = new System.Drawing.Size(688, 18);
      this.CSVTextBox.TabIndex = 20;
      this.CSVTextBox.Text = "";
      this.CSVTextBox.DropDown += new Siemens.Automation.UI.Controls.TextBoxDropDownEventHandler(this.FolderPath_Down);
      // 
      // TestButton
      // 
      this.TestButton.IconDisabled = ((System.Drawing.Bitmap)(resources.GetObject("TestButton.IconDisabled")));
      this.TestButton.IconDown = ((System.Drawing.Bitmap)(resources.GetObject("TestButton.IconDown")));
      this.TestButton.IconNormal = ((System.Drawing.Bitmap)(resources.GetObject("TestButton.IconNormal")));
      this.TestButton.IconOver = ((System.Drawing.Bitmap)(resources.GetObject("TestButton.IconOver")));
      this.TestButton.Location = new System.Drawing.Point(857, 66);
      this.TestButton.Name = "TestButton";
      this.TestButton.Size = new System.Drawing.Size(67, 18);
      this.TestButton.TabIndex = 24;
      this.TestButton.Text = "Test";
      this.TestButton.UseVisualStyleBackColor = false;
      this.TestButton.Click += new System.EventHandler(this.TestButton_Click);
      // 
      // CsvConfigGroupBox
      // 
      this.CsvConfigGroupBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.CsvConfigGroupBox.Controls.Add(this.CSVTEXTLabel);
      this.CsvConfigGroupBox.Controls.Add(this.CSVTextBox);
      this.CsvConfigGroupBox.Controls.Add(this.TestButton);
      this.CsvConfigGroupBox.GroupBoxStyle = Siemens.Automation.UI.Controls.GroupBoxStyles.NoLabel;
      this.CsvConfigGroupBox.Location = new System.Drawing.Point(12, 36);
      this.CsvConfigGroupBox.Name = "CsvConfigGroupBox";
      this.CsvConfigGroupBox.Size = new System.Drawing.Size(936, 96);
      this.CsvConfigGroupBox.TabIndex = 28;
      this.CsvConfigGroupBox.TabStop = false;
      this.CsvConfigGroupBox.Text = "CSV / Text configuration";
      // 
      // CSVHeaderLabel
      // 
      this.CSVHeaderLabel.Font = new System.Drawing.Font("Siemens TIA Portal Basic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.CSVHeaderLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.Two;
      this.CSVHeaderLabel.Location = new System.Drawing.Point(12, 12);
      this.CSVHeaderLabel.Name = "CSVHeaderLabel";
      this.CSVHeaderLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.Normal;
      this.CSVHeaderLabel.Size = new System.Drawing.Size(936, 18);
      this.CSVHeaderLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Standard;
      this.CSVHeaderLabel.TabIndex = 29;
      this.CSVHeaderLabel.Text = "CSV/TXT consumer configuration";
      // 
      // CSVConfiguration
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.AutoScroll = true;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
      this.Controls.Add(this.CSVHeaderLabel);
      this.Controls.Add(this.CsvConfigGroupBox);
      this.Name = "CSVConfiguration";
      this.Size = new System.Drawing.Size(960, 144);
      ((System.ComponentModel.ISupportInitialize)(this.CSVTextBox)).EndInit();
      this.CsvConfigGroupBox.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion

  }
  /// <summary>
  /// This is an adapter class for IPropertyAdapter which adds more behavior extending the base wrapper adapter.
  /// This class is used to customize the behavior of the CSV ArchievePath which will be enabled once the Archiving is Enabled.
  /// </summary>
  internal class ArchivePathTextBoxAdapter : Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.WrapperAdapter
  {
    #region Private Members
    /// <summary>
    /// Private Data Member for Property Adap
    /// </summary>
    private IPropertyAdapter m_ArchiveFileatMaximumEntryPropAdapter;

    /// <summary>
    /// Adapter for CustomFileName, appended to a candidate archive path during validation; null
    /// when no property container was found.
    /// </summary>
    private IPropertyAdapter m_CustomFileNameAdap;

    /// <summary>
    ///  Private Data Member for PropertyChanged Event
    /// </summary>
    private event EventHandler<PropertyAdapterUpdateEventArgs> m_PropertyChanged;
    #endregion Private Members

    #region Constructor

    /// <summary>
    ///     constructor.
    /// </summary>
    public ArchivePathTextBoxAdapter(IPropertyAdapter archivePathPropAdapter, IPropertyAdapter archiveFileatMaximumEntryPropAdapter, ICoreObject coreObject) : base(archivePathPropAdapter)
    {
      // With no core object CoreObjectInstance stays unset, so Enable always returns true.
      if (coreObject == null)
      {
        return;
      }
      this.m_ArchiveFileatMaximumEntryPropAdapter = archiveFileatMaximumEntryPropAdapter;
      this.CoreObjectInstance = coreObject;

      // The container is looked up through the shared CommonHelper instance.
      IPropertyContainer container = Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.CommonHelper.SingletonInstance.RetrievePropertyContainer(coreObject);
      if (container != null)
      {
        this.m_CustomFileNameAdap = container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.CustomFileName"];
      }
    }
    #endregion

    #region Properties
    /// <summary>
    /// Property Enable
    /// Check whether the Archive File at Maximum Entry is set.
    /// </summary>
    public override bool Enable
    {
      // Returns true when there is no core object or no ICSVConsumerConnectionData attribute set;
      // otherwise returns the ArchieveFileatMaximumEntry flag.
      get
      {
        if (CoreObjectInstance == null || CoreObjectInstance.GetAttributeSet(typeof(ICSVConsumerConnectionData), false) == null)
        {
          return true;
        }

        return (CoreObjectInstance.GetAttributeSet(typeof(ICSVConsumerConnectionData)) as ICSVConsumerConnectionData).ArchieveFileatMaximumEntry;
      }
    }
    #endregion

    #region Override Methods
    /// <summary>
    /// GetService: Method to validate the the text box converter
    /// </summary>
    public override object GetService(Type serviceType)
    {
      // Returns itself as the validation service so ValidateValue below is used for the wrapped
      // property.
      if (serviceType == typeof(IPropertyValidateValue))
      {
        return this;
      }

      return base.GetService(serviceType);
    }

    /// <summary>
    /// ValidateValue: Method to validate the value of MaxEntries and ArchivePath
    /// </summary>
    public override bool ValidateValue(object inputValue, ITypeDescriptorContext typeContext, System.Globalization.CultureInfo cultureInfo, IErrorInfo errorInfo)
    {
      // Empty or null input skips every check and is reported as NoError.
      long maxEntriesLong = 0;
      string inputString = Convert.ToString(inputValue, Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.CommonConstants.FormatProviderCultureInfo);
      string fullFilePath = string.Empty;

      // Validate the String values.
      if (!string.IsNullOrEmpty(inputString))
      {
        // Parsing as long catches values beyond int. For example, "3000000000" parses but exceeds
        // 2147483647, and "-1" is below zero, so both are errors. "abc" fails to parse and is an
        // error too. "500" passes.
        if ((this.ThisAdapter.PropertyName.Equals("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IMaxEntries.MaxEntries") && (!long.TryParse(inputString, out maxEntriesLong) || (maxEntriesLong < 0 || maxEntriesLong > int.MaxValue))))
        {
          errorInfo.ErrorState = ErrorState.Error;
          errorInfo.ErrorDescription = Welrator.Hmi.WinCCIDB.Common.Resources.CSV_CSVMaxEntryValErrorResX;
          return false;
        }

        // The full path is built only to let Path.Combine and Path.GetFullPath throw on bad input;
        // the result is discarded. For example, input C:\arch with file name log.csv is checked as
        // C:\arch\log.csv.
        if (this.ThisAdapter.PropertyName.Equals("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchivePath"))
        {
          // Check to ensure that the archive path set is a valid one.
          try
          {
            // Form the full path to validate for the exceptions especially the filepath length.
            if (this.m_CustomFileNameAdap != null)
            {
              fullFilePath = Convert.ToString(this.m_CustomFileNameAdap.PropertyValue, Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.CommonConstants.FormatProviderCultureInfo);
            }
            fullFilePath = Path.Combine(inputString, fullFilePath);
            Path.GetFullPath(fullFilePath);
          }
          catch (Exception e)
          {
            // Validate the input against few invalid path names.
            if (e is IOException || e is ArgumentException || e is NotSupportedException || e is System.Security.SecurityException)
            {
              // Path problems are reported as a warning with the exception's own message; any
              // other exception type is rethrown.
              errorInfo.ErrorState = ErrorState.Warning;
              errorInfo.ErrorDescription = e.Message;

              return false;
            }

            throw;
          }
        }
      }

      // Validation success
      errorInfo.ErrorState = ErrorState.NoError;
      return true;
    }

    /// <summary>
    ///  Child Adapter PropertyChangedEventHandler: To track the property change and consume the appropriate change
    /// </summary>
    public override event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged
    {
      // The first subscriber hooks the handler below onto both the flag adapter and the wrapped
      // adapter. Later subscribers are added only if not already present, so a duplicate
      // subscription is ignored.
      add
      {
        if (this.m_PropertyChanged == null && this.m_ArchiveFileatMaximumEntryPropAdapter != null)
        {
          this.m_ArchiveFileatMaximumEntryPropAdapter.PropertyChanged += this.ArchieveFileatMaximumEntryOptionChanged;
        }

        // Consume Property changed event of MaxEntries and ArchivePath property
        if (this.m_PropertyChanged == null && this.ThisAdapter != null)
        {
          this.ThisAdapter.PropertyChanged += new EventHandler<PropertyAdapterUpdateEventArgs>(ArchieveFileatMaximumEntryOptionChanged);
        }

        // To Invoke Property Change Event
        if (this.m_PropertyChanged == null || this.m_PropertyChanged.GetInvocationList() == null || !this.m_PropertyChanged.GetInvocationList().Contains(value))
        {
          this.m_PropertyChanged += value;
        }
      }

      // Once the last subscriber is removed, both underlying subscriptions are detached again.
      remove
      {
        if (m_PropertyChanged != null)
        {
          m_PropertyChanged -= value;
        }
        if (this.m_PropertyChanged == null && this.m_ArchiveFileatMaximumEntryPropAdapter != null)
        {
          this.m_ArchiveFileatMaximumEntryPropAdapter.PropertyChanged -= this.ArchieveFileatMaximumEntryOptionChanged;
        }

        if (this.m_PropertyChanged == null && this.ThisAdapter != null)
        {
          this.ThisAdapter.PropertyChanged -= new EventHandler<PropertyAdapterUpdateEventArgs>(ArchieveFileatMaximumEntryOptionChanged);
        }
      }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// ArchieveFileatMaximumEntryOptionChanged: To  notify the PropertyChanged.
    /// </summary>
    public void ArchieveFileatMaximumEntryOptionChanged(object sender, PropertyAdapterUpdateEventArgs e)
    {
      // Raises fresh event args to this adapter's subscribers, whichever source fired. This way a
      // change to the wrapped property or to the maximum-entry option reaches listeners of this
      // adapter.
      this.m_PropertyChanged(sender, new PropertyAdapterUpdateEventArgs(true, false));
    }
    #endregion
  }
}

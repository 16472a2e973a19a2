namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Views {
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Security;
    using System.Windows.Forms;
    using Siemens.Automation.Basics.DataBinding;
    using Siemens.Automation.Basics;
    using Siemens.Automation.CommonServices;
    using Siemens.Automation.FrameApplication;
    using Siemens.Automation.ObjectFrame;
    using Siemens.Automation.UI.Basics;
    using Siemens.Automation.UI.Common;
    using Siemens.Automation.UI.Controls;
    using Siemens.Automation.UI;
    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;

    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls;


    /// <summary>
    /// Computes the adapter for managing the EnableState and the value of the custom file name TextBox
    /// </summary>
    internal class CustomeFileNameTextBoxAdapter : WrapperAdapter {
        // USE CustomFileName checkbox property adapter
        IPropertyAdapter m_UseDedicatedFileNameChkbAdap;
        /// <summary>
        /// Archive file at Maxentry checkbox adapter
        /// </summary>
        IPropertyAdapter m_ArchFileMaxEntryChkbAdp;
        /// <summary>
        /// TagFileName combobox adapter
        /// </summary>
        IPropertyAdapter m_SelectedFileNameComboboxAdp;
        /// <summary>
        /// Instance of CoreObject
        /// </summary>
        ICoreObject m_CoreObject;
        /// <summary>
        /// CSV CSVConsumerConnectionData
        /// </summary>
        ICSVConsumerConnectionData m_CSVConsumerConnectionData;
        IPropertyAdapter m_FilePathAdapter;
        /// <summary>
        /// Occurs when a property of the concerned IPropertyAdapter instance is changed.
        /// </summary>
        private event System.EventHandler<PropertyAdapterUpdateEventArgs> m_PropertyChanged;

        public CustomeFileNameTextBoxAdapter(Automation.Basics.DataBinding.IPropertyAdapter customFileNameAdap, ICoreObject coreObject)
            : base(customFileNameAdap) {
            if (coreObject == null) {
                return;
            }
            m_CoreObject = coreObject;
            IPropertyContainer container = CommonHelper.SingletonInstance.RetrievePropertyContainer(m_CoreObject);
            if (container != null) {
                m_UseDedicatedFileNameChkbAdap = container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.UseDedicatedFileName"];
                m_ArchFileMaxEntryChkbAdp = container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchieveFileatMaximumEntry"];
                m_SelectedFileNameComboboxAdp = container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.FileNameType"];
                m_FilePathAdapter = container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchivePath"];
                m_CSVConsumerConnectionData = m_CoreObject.GetAttributeSet(typeof(ICSVConsumerConnectionData), false) as ICSVConsumerConnectionData;
            }
        }

        /// <summary>
        /// Occurs when the instance of IPropertyAdapter property value is updated.
        /// </summary>
        public override event System.EventHandler<Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs> PropertyChanged {
            add {
                // Regiter with Cause of the attribute change
                if (m_PropertyChanged == null && this.m_ArchFileMaxEntryChkbAdp != null) {
                    this.m_ArchFileMaxEntryChkbAdp.PropertyChanged += new System.EventHandler<Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs>(this.ThisAdapterPropertyChanged);
                }

                if (m_PropertyChanged == null && this.m_UseDedicatedFileNameChkbAdap != null) {
                    this.m_UseDedicatedFileNameChkbAdap.PropertyChanged += new System.EventHandler<Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs>(this.ThisAdapterPropertyChanged);
                }

                if (m_PropertyChanged == null && this.m_SelectedFileNameComboboxAdp != null) {
                    this.m_SelectedFileNameComboboxAdp.PropertyChanged += new System.EventHandler<Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs>(this.ThisAdapterPropertyChanged);
                }

                if (m_PropertyChanged == null && this.ThisAdapter != null) {
                    this.ThisAdapter.PropertyChanged += new System.EventHandler<Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs>(this.ThisAdapterPropertyChanged);
                }

                if (m_PropertyChanged == null || m_PropertyChanged.GetInvocationList() == null || !m_PropertyChanged.GetInvocationList().Contains(value))
                    m_PropertyChanged += value;
            }
            remove {
                if (m_PropertyChanged != null)
                    m_PropertyChanged -= value;

                // Un-register with Cause of the attribute change
                if (m_PropertyChanged == null && this.ThisAdapter != null) {
                    this.ThisAdapter.PropertyChanged -= new System.EventHandler<Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs>(this.ThisAdapterPropertyChanged);
                }
                if (m_PropertyChanged == null && this.m_UseDedicatedFileNameChkbAdap != null) {
                    this.m_UseDedicatedFileNameChkbAdap.PropertyChanged -= new System.EventHandler<Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs>(this.ThisAdapterPropertyChanged);
                }

                if (m_PropertyChanged == null && this.m_ArchFileMaxEntryChkbAdp != null) {
                    this.m_ArchFileMaxEntryChkbAdp.PropertyChanged -= new System.EventHandler<Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs>(this.ThisAdapterPropertyChanged);
                }

                if (m_PropertyChanged == null && this.m_SelectedFileNameComboboxAdp != null) {
                    this.m_SelectedFileNameComboboxAdp.PropertyChanged -= new System.EventHandler<Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs>(this.ThisAdapterPropertyChanged);
                }
            }
        }

        // Return true if both CheckBoxes are checked and the ComboBox selects the custom file name, else false
        public override bool Enable {
            get {
                bool result = false;
                if (m_CSVConsumerConnectionData != null && m_CSVConsumerConnectionData.UseDedicatedFileName && m_CSVConsumerConnectionData.ArchieveFileatMaximumEntry) {
                    // Setting Textbox text to make it work as Tooltip
                    if (string.IsNullOrEmpty(m_CSVConsumerConnectionData.FileNameType)) {
                        this.ThisAdapter.PropertyValue = string.Empty;
                        return false;
                    }
                    if (m_CSVConsumerConnectionData.FileNameType != null &&
                        m_CSVConsumerConnectionData.FileNameType.ToLower(CommonConstants.FormatProviderCultureInfo).Trim() == Siemens.Welrator.Hmi.WinCCIDB.Common.Resources.CSV_UseCustomFileNameComboBoxIteamResX.ToLower(CommonConstants.FormatProviderCultureInfo).Trim()) {
                        if (Convert.ToString(this.ThisAdapter.PropertyValue, CommonConstants.FormatProviderCultureInfo) == "FileNameTag") {
                            this.ThisAdapter.PropertyValue = string.Empty;
                        }
                        return true;
                    }
                    this.ThisAdapter.PropertyValue = "FileNameTag";
                    return false;
                }
                return result;
            }
        }

        /// <summary>
        /// This method determines if the data inputted in the consumer dialog input controls can be used to update the adapter
        /// or not.
        /// </summary>
        /// <param name="inputValue">
        /// An instance of Object class which represents the input value that need to be validated.
        /// </param>
        /// <param name="typeContext">
        /// This parameter is not used.
        /// </param>
        /// <param name="cultureInfo">
        /// This parameter is not used.
        /// </param>
        /// <param name="errorInfo">
        /// An instance of IErrorInfo interface type that encapsulates the new error state and the new error description.
        /// </param>
        /// <returns>
        /// True, if the validation of the input value is successful otherwise false.
        /// </returns>
        public override bool ValidateValue(object inputValue, System.ComponentModel.ITypeDescriptorContext typeContext, System.Globalization.CultureInfo cultureInfo, Automation.Basics.DataBinding.IErrorInfo errorInfo) {
            string fileNamePath = string.Empty;
            try {
                string fileName = Convert.ToString(inputValue, new CultureInfo("en-US"));
                if (!string.IsNullOrEmpty(fileName)) {
                    if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1) {
                        errorInfo.ErrorState = Siemens.Automation.Basics.DataBinding.ErrorState.Error;
                        errorInfo.ErrorDescription = Siemens.Welrator.Hmi.WinCCIDB.Common.Resources.Excel_FileNameSpecialCharsError;
                        return false;
                    }
                    if (m_FilePathAdapter != null) {
                        fileNamePath = Convert.ToString(m_FilePathAdapter.PropertyValue, CommonConstants.FormatProviderCultureInfo);
                    }
                    fileNamePath = Path.Combine(fileNamePath, fileName);
                    fileNamePath = Path.GetFullPath(fileNamePath);
                }
            }
            catch (Exception ex) {
                if (ex is IOException || ex is ArgumentException || ex is NotSupportedException || ex is SecurityException) {
                    errorInfo.ErrorState = Siemens.Automation.Basics.DataBinding.ErrorState.Warning;
                    errorInfo.ErrorDescription = ex.Message;
                    return false;
                }
                else {
                    throw;
                }
            }
            errorInfo.ErrorState = Siemens.Automation.Basics.DataBinding.ErrorState.OK;
            return true;
        }

        /// <summary>
        ///  Handle the Event to get Updated property value of the attribute
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        protected override void ThisAdapterPropertyChanged(object sender, Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs e) {
            this.m_PropertyChanged(sender, new Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs(true, false));
        }
    }
}

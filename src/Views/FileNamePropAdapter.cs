using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;

using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;

using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.BusinessLogic;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CSV.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Views
{
    ///<summary>
    ///The class is used to show database import file location as ComboBox item.
    ///</summary>
    internal class FileNamePropAdapter : WrapperAdapter
    {
        private IPropertyAdapter m_FilePathTextBoxAdap;
        private string m_CsvPath = string.Empty;

        private event EventHandler<PropertyAdapterUpdateEventArgs> m_PropertyChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileNamePropAdapter"/> class.
        /// </summary>
        /// <param name="csvFileCombobox">CSV file combo box ipropertyadapter</param>
        /// <param name="filePathTextBoxAdap">CSV file path textbox ipropertyadapter.</param>
        /// <param name="coreObject">Core Object Instance</param>
        public FileNamePropAdapter(IPropertyAdapter csvFileCombobox, IPropertyAdapter filePathTextBoxAdap, ICoreObject coreObject)
            : base(csvFileCombobox)
        {
            if ((coreObject is null))
            {
                return;
            }
            CoreObjectInstance = coreObject;
            m_FilePathTextBoxAdap = filePathTextBoxAdap;
        }

        /// <summary>
        /// Gets the type converter.
        /// </summary>
        public override TypeConverter TypeConverter
        {
            get
            {
                List<string> items = new List<string>();
                GetCsvTextFileName(ref items);
                return new ComboTypeConverter(items.ToArray(), true);
            }
        }

        /// <summary>
        /// To gets the txt or csv file names
        /// </summary>
        /// <param name="items">List item object</param>
        private void GetCsvTextFileName(ref List<string> items)
        {
            try
            {
                if (CoreObjectInstance != null
                    && CoreObjectInstance.GetAttributeSet(typeof(ICSVConsumerData), false) != null)
                {
                    m_CsvPath = (CoreObjectInstance.GetAttributeSet(typeof(ICSVConsumerData), false) as ICSVConsumerData).CSVPath;
                    if ((CoreObjectInstance != null) && Directory.Exists(m_CsvPath))
                    {
                        //Populate CSV File Name List from the Path
                        foreach (string name in Directory.GetFiles(m_CsvPath))
                        {
                            if (name.EndsWith(".csv", StringComparison.OrdinalIgnoreCase) ||
                                name.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
                            {
                                items.Add(Path.GetFileName(name));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex is IOException || ex is ArgumentException || ex is UnauthorizedAccessException)
                {
                    m_CsvPath = null;//if any exception, set m_CsvPath to null.
                }
                else
                {
                    throw new IdbcsException("CSV", ex);
                }
            }
        }

        /// <summary>
        /// Raise Property Changed event, if File Path changes
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Property Changed Event Args</param>
        private void FilePathTextBoxAdap_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            m_PropertyChanged(sender, new PropertyAdapterUpdateEventArgs(true, false));
        }

        /// <summary>
        /// Event raised when property is changed.
        /// </summary>
        public override event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged
        {
            add
            {
                if (m_PropertyChanged == null && m_FilePathTextBoxAdap != null)
                {
                    m_FilePathTextBoxAdap.PropertyChanged +=
                        FilePathTextBoxAdap_PropertyChanged;
                }
                if (!(m_PropertyChanged != null
                    && m_PropertyChanged.GetInvocationList() != null
                        && m_PropertyChanged.GetInvocationList().Contains(value)))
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

                if (m_PropertyChanged == null && m_FilePathTextBoxAdap != null)
                {
                    m_FilePathTextBoxAdap.PropertyChanged -=
                        FilePathTextBoxAdap_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Validate the value after user input and before assigns it to the data object.
        /// </summary>
        /// <param name="inputValue">input value.</param>
        /// <param name="typeContext">type descriptor context instance.</param>
        /// <param name="cultureInfo">cultureinfo instance.</param>
        /// <param name="errorInfo">iErrorinfo instance.</param>
        /// <returns>returns true or false.</returns>
        public override bool ValidateValue(object inputValue, ITypeDescriptorContext typeContext,
                               CultureInfo cultureInfo, IErrorInfo errorInfo)
        {
            if (inputValue != null)
            {
                string csvFilePath = string.Empty;
                try
                {
                    string csvFileName = Convert.ToString(inputValue, CommonConstants.FormatProviderCultureInfo);
                    if (!string.IsNullOrEmpty(m_CsvPath) && !string.IsNullOrEmpty(csvFileName))
                    {
                        csvFilePath = Path.Combine(m_CsvPath, csvFileName);
                        if (!string.IsNullOrEmpty(csvFilePath))
                        {
                            if (CsvConstantMembers.IsFileInUse(csvFilePath))
                            {
                                MessageBox.Show(csvFileName + " " + Resources.COM_FileLockResX, string.Empty, Resources.COM_Message_ErrorResX, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    //Catching Specific Exceptions only to avoid rethrow.
                    if (ex is ArgumentException || ex is ObjectDisposedException || ex is IOException || ex is OutOfMemoryException || ex is InvalidCastException || ex is SecurityException || ex is ArrayTypeMismatchException || ex is RankException || ex is UnauthorizedAccessException || ex is IndexOutOfRangeException)
                    {
                        csvFilePath = string.Empty;
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            return false;
        }
    }
}

/*
 * Wraps the UTF-8 file type checkbox adapter, keeps it permanently disabled, and sets its value
 * from the selected CSV file instead of user input. When the first handler subscribes, the adapter
 * starts listening to the file name combobox. Each change there reopens the file in the consumer's
 * CSV folder and sets the value to true only if the file starts with the UTF-8 byte order mark,
 * then re-raises the change. File errors are caught and leave both the value and the subscribers
 * untouched.
 */
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.BusinessLogic;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.BusinessLogic
{
    #region FileTypeCheckbox

    /// <summary>
    /// Adapter class for property "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.IsFileTypeUTF8"
    /// </summary>
    class FileTypePropAdapter : WrapperAdapter
    {
        #region Members

        /// <summary>
        /// File name combobox adapter supplied by the caller. Its value is combined with the
        /// consumer's CSVPath to locate the file, and when it is null no file is ever checked.
        /// </summary>
        private IPropertyAdapter m_FileNameComboboxAdap;

        /// <summary>
        /// PropertyChanged event handler
        /// </summary>
        event EventHandler<PropertyAdapterUpdateEventArgs> m_PropertyChanged;

        #endregion Members

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="csvUtfCheckbox">CSV UTF Checkbox property adapter</param>
        /// <param name="fileNameAdap">Filename adapter</param>
        /// <param name="coreObject">CSV consumer connection data Coreobject</param>
        public FileTypePropAdapter(IPropertyAdapter csvUtfCheckbox, IPropertyAdapter fileNameAdap, ICoreObject coreObject)
                                    : base(csvUtfCheckbox)
        {
            // A null core object leaves the file name adapter unset, so the checkbox is never
            // updated from a file.
            if (coreObject == null)
            {
                return;
            }
            CoreObjectInstance = coreObject;
            m_FileNameComboboxAdap = fileNameAdap;
        }
        #endregion Constructor

        #region WrapperAdapter

        #region Properties

        #region PropertyChanged

        /// <summary>
        /// Occurs when the property value changes.
        /// </summary>
        public override event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged
        {
            add
            {
                // The file name adapter is hooked only for the first subscriber, so one file check
                // runs per selection however many handlers are attached.
                if (m_PropertyChanged == null && m_FileNameComboboxAdap != null)
                {
                    m_FileNameComboboxAdap.PropertyChanged += FileType_PropertyChanged;
                }
                // Duplicate delegates are skipped so each subscriber is called once per change.
                if (m_PropertyChanged == null || (m_PropertyChanged.GetInvocationList() == null || !m_PropertyChanged.GetInvocationList().Contains(value)))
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
                // After the last subscriber leaves, the combobox subscription is dropped as well.
                if (m_PropertyChanged == null && m_FileNameComboboxAdap != null)
                {
                    m_FileNameComboboxAdap.PropertyChanged -= FileType_PropertyChanged;
                }
            }
        }

        #endregion PropertyChanged

        /// <summary>
        ///Gets Enabled flag to support Readonly flags.
        /// </summary>
        public override bool Enable
        {
            get
            {
                // Always disabled, so the user cannot edit the checkbox; its value comes only from
                // FileType_PropertyChanged.
                return false;
            }
        }

        #endregion Properties
        #endregion WrapperAdapter

        #region Handler

        /// <summary>
        /// FileType_PropertyChanged event handler
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Argument passed</param>
        private void FileType_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            string strLocation = string.Empty;
            try
            {
                // Both the CSV consumer data and the file name adapter must be present; otherwise
                // the change is ignored and no notification is raised.
                if (CoreObjectInstance != null && CoreObjectInstance.GetAttributeSet(typeof(ICSVConsumerData)) != null)
                {
                    if (m_FileNameComboboxAdap != null)
                    {
                        strLocation = (CoreObjectInstance.GetAttributeSet(typeof(ICSVConsumerData)) as ICSVConsumerData).CSVPath;
                        // FileShare.ReadWrite lets the file be opened even while another process
                        // holds it open for writing.
                        using (var fs = new FileStream(System.IO.Path.Combine(strLocation, Convert.ToString(m_FileNameComboboxAdap.PropertyValue, CultureInfo.CreateSpecificCulture("en-US"))), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            // The whole file is read into a buffer of its full length, although
                            // only the first three bytes are inspected.
                            Byte[] bReadByte = new Byte[fs.Length];
                            fs.Read(bReadByte, 0, bReadByte.Length);

                            // The UTF-8 byte order mark is the bytes 239, 187, 191. A file shorter
                            // than three bytes or with other leading bytes counts as not UTF-8, so
                            // an empty file gives false.
                            if (bReadByte.Length >= 3)
                            {
                                //BOM Checking
                                if (bReadByte[0] == 239 && bReadByte[1] == 187 && bReadByte[2] == 191)
                                {
                                    PropertyValue = true;
                                }
                                else
                                {
                                    PropertyValue = false;
                                }
                            }
                            else
                            {
                                PropertyValue = false;
                            }
                        }
                        // Subscribers are notified only after the value has been set; an exception
                        // above skips this call.
                        m_PropertyChanged?.Invoke(sender, new PropertyAdapterUpdateEventArgs(true, false));
                    }
                }
            }
            catch (ArgumentException) { strLocation = null; }
            catch (AccessViolationException) { strLocation = null; }
            catch (UnauthorizedAccessException) { strLocation = null; }
            catch (FileNotFoundException) { strLocation = null; }
            catch (IOException) { strLocation = null; }
            catch (NotSupportedException) { strLocation = null; }
            catch (ObjectDisposedException) { strLocation = null; }
            catch (SecurityException) { strLocation = null; }
        }

        #endregion Handler

    }
    #endregion FileTypeCheckbox
}

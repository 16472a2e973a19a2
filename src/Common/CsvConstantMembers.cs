/*
 * Holds the constants the CSV consumer code uses as attribute keys, display texts,
 * connection-string pieces and XML element names, plus IsFileInUse, which tests whether a file can
 * be opened for exclusive writing. CsvGetXmls reads the node names, SemiColonSeparator,
 * UseCustomFileName and Consumer from here when it builds its XML. IsFileInUse calls the Win32
 * CreateFile function through NativeMethods and closes whatever handle it gets before returning,
 * so the check keeps no lock on the file.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Common
{
    class CsvConstantMembers
    {
        #region Constructors
        /// <summary>
        /// Private, so no instance can be created; every member of the class is const or static.
        /// </summary>
        private CsvConstantMembers()
        {
        }
        #endregion

        // File access rights (constants)
        static readonly UInt32 s_GenericWrite = 0x40000000;

        // File creation flags (must be OPEN_EXISTING to open the file)
        static readonly UInt32 s_OpenExisting = 3;

        internal const string SettingsIDCurrentGUILanguage = @"_PREDEFINED/LANGUAGE/CURRENT_GUI_LANGUAGE";

        /// <summary>
        /// Constants for the field names.
        /// </summary>
        internal const string ArchivePath = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchivePath";
        /// <summary>
        /// Each key is a namespace-qualified ModelData interface name followed by a member name;
        /// the member part can be spelled differently from the constant name, as CSVPath here
        /// versus CsvPath, so copy the string exactly rather than rebuilding it from the constant
        /// name.
        /// </summary>
        internal const string CsvPath = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerData.CSVPath";
        internal const string ConnectionString = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerData.ConnectionString";
        internal const string CsvFileName = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.CsvFileName";
        internal const string ArchieveFileatMaximumEntry = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchieveFileatMaximumEntry";
        internal const string EnumUseCurrentDateAndTime = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ArchiveFileNameGenerationExt.ArchiveFileNameGenerationOptioneNumUseCurrentDateandTime";
        internal const string EnumUseSerialNumber = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ArchiveFileNameGenerationExt.ArchiveFileNameGenerationOptioneNumUseSerialNumber";
        internal const string UseDedicatedFileName = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.UseDedicatedFileName";
        internal const string FileNameType = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.FileNameType";
        internal const string CustomFileName = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.CustomFileName";
        internal const string MaxEntries = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IMaxEntries.MaxEntries";
        internal const string ColumnName = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName";
        internal const string DataType = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType";
        internal const string Provider = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Provider";
        /// <summary>
        /// Also serves as the link name CsvGetXmls passes to GetLinkedObject to reach the consumer
        /// from a connection.
        /// </summary>
        internal const string Consumer = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Consumer";
        internal const string ArchiveFileNameGenerationOption = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ArchiveFileNameGenerationExt.ArchiveFileNameGenerationOption";
        internal const string ArchiveFileNameGenerationEnum = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ICSVConsumerConnectionData.ArchiveFileNameGenerationEnum";
        /// <summary>
        /// CsvGetXmls compares FileNameType to this text with ordinal, case-sensitive equality: an
        /// exact match, or a null or empty FileNameType, yields DedicatedFileNameType 1, and any
        /// other text yields 2.
        /// </summary>
        internal const string UseCustomFileName = "Use custom filename";
        internal const string UseDedicatedFileValueCustomFileName = "Use custom filename";
        internal const string UseFileNameWithWinccTag = "Use File Name from WinccTag";
        internal const string UseCurrentDateandTimeEnum = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ArchiveFileNameGenerationExt.ArchiveFileNameGenerationOption##UseCurrentDateandTime";
        internal const string UseCurrentDateandSerialNoEnum = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ArchiveFileNameGenerationExt.ArchiveFileNameGenerationOption##UseCurrentDateandSerialNo";
        internal const string UseSerialNumberEnum = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ArchiveFileNameGenerationExt.ArchiveFileNameGenerationOption##UseSerialNumber";
        internal const string Active = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnTimeStamp.Active";
        internal const string ColumnForTimeStamp = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnTimeStamp.ColumnForTimeStamp";
        internal const string MapTheTagTo = "Map the tag to:";

        /// <summary>
        /// Constants for Connection string
        /// </summary>
        internal const string ProviderMicrosoftJetOledb = "Provider=Microsoft.Jet.OLEDB.4.0;";
        /// <summary>
        /// Joined with ProviderMicrosoftJetOledb and ExtendedProperties this gives a Jet OLE DB
        /// text connection string; neither this nor ExtendedProperties has a semicolon at the join,
        /// so one must follow the path, e.g. Provider=Microsoft.Jet.OLEDB.4.0;Data
        /// Source=C:\Archive;Extended Properties=...
        /// </summary>
        internal const string DataSource = "Data Source=";
        /// <summary>
        /// For the Jet text driver, HDR=Yes reads the first line as column names and FMT=Delimited
        /// splits fields on a delimiter; the escaped inner quotes keep all three settings one
        /// property value.
        /// </summary>
        internal const string ExtendedProperties = "Extended Properties=\"text;HDR=Yes;FMT=Delimited\"";

        /// <summary>
        /// Constant for Extended properties from Connection string
        /// </summary>
        internal const string Connected = "Connected:";
        internal const string ConnectionRefused = "Connection refused:";

        /// <summary>
        /// String formatting options
        /// </summary>
        internal const string IsNotAValidPath = "is not a valid path. Make sure that the path name is spelled correctly and that yor are connected to server on which file resides";

        /// <summary>
        /// constants
        /// </summary>
        internal const string ConfigCsvTextConsumer = "Config Csv/Text Consumer";
        internal const string Vtbstr = "OLE/Binary Automation string (VT_BSTR)";
        internal const string FileNameTag = "FileNameTag";
        /// <summary>
        /// Starts with a space so it can be appended straight after a name, e.g. FileNameTag plus
        /// Tag gives "FileNameTag (Tag)".
        /// </summary>
        internal const string Tag = " (Tag)";
        internal const string ActiveConsumer = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer.ActiveConsumer";
        internal const string FilePath = "File Path Not found";

        /// <summary>
        /// Constants of nodes required to configure the Consumer Configurationview.
        /// </summary>
        internal const string ConsumerNode = "Consumer";
        /// <summary>
        /// Names for the consumer document: the Consumer root carries ProgID and Name attributes
        /// and holds ConfigConsumerDB2 with ProviderDBString, DBType and Description children;
        /// SitbCdb2IdbConsumerNode, ConfigDbcNode and Db2Node are written as values, not names.
        /// </summary>
        internal const string ProgIdNode = "ProgID";
        internal const string SitbCdb2IdbConsumerNode = "SITBCDB2.IDBConsumer";
        internal const string NameNode = "Name";
        internal const string ConfigDbcNode = "ConfigDBC";
        internal const string ConfigConsumerDB2Node = "ConfigConsumerDB2";
        internal const string ProviderDBStringNode = "ProviderDBString";
        internal const string DbtypeNode = "DBType";
        internal const string Db2Node = "DB2";
        internal const string DescriptionNode = "Description";
        internal const string OneDataRecordPerCallRecordsetNode = "One data record per call - recordset";

        /// <summary>
        /// Constants of nodes required to configure the Consumer Connectionview.
        /// </summary>
        internal const string DataDescConsumerDB2Node = "DataDescConsumerDB2";
        /// <summary>
        /// Names for the connection document: DataDescConsumerDB2 is the root and TagFileNameConn
        /// its attribute; the rest are its children in the order TableName, active, DataColumn,
        /// DataType, TimeStampColumn, Schema, and TimeStampColumn is reused in the settings
        /// document.
        /// </summary>
        internal const string TagFileNameConnNode = "TagFileNameConn";
        internal const string TableNameNode = "TableName";
        internal const string ActiveNode = "active";
        internal const string DataColumnNode = "DataColumn";
        internal const string DataTypeNode = "DataType";
        internal const string TimeStampColumnNode = "TimeStampColumn";
        internal const string SchemaNode = "Schema";
        internal const string GermanCulture = "de-DE";

      
        /// <summary>
        /// Constants of nodes required to configure the Consumer settingsview.
        /// </summary>
        internal const string GroupDBConsumerSettingNode = "GroupDBConsumerSetting";
        /// <summary>
        /// Children of the GroupDBConsumerSetting root in the order CsvGetXmls appends them, with
        /// TimeStampColumn placed between DedicatedFileNameType and TimeStampColumnActive.
        /// </summary>
        internal const string MaxEntriesStopNode = "MaxEntriesStop";
        internal const string MaxEntriesNode = "MaxEntries";
        internal const string FileSuffixNode = "FileSuffix";
        internal const string UseDedicatedFileNameNode = "UseDedicatedFileName";
        internal const string ArchiveFileNameNode = "ArchiveFileName";
        internal const string ArchivePathNode = "ArchivePath";
        internal const string DedicatedFileNameTypeNode = "DedicatedFileNameType";
        internal const string TimeStampColumnActiveNode = "TimeStampColumnActive";

    


        /// <summary>
        /// Appended to the connection string before it is encrypted into the ProviderDBString
        /// element.
        /// </summary>
        internal const char SemiColonSeparator = ';';
        internal const char Commaseparator = ',';

        /// <summary>
        /// Returns true when CreateFile cannot open the existing file for writing with share mode
        /// 0, and false when it can. Any failure gives an invalid handle, so a missing file, a
        /// malformed path or denied access also return true, not only a file held open elsewhere;
        /// with no sharing allowed, even another reader makes the open fail. Example: a CSV file
        /// held open by another program fails with a sharing violation, IsInvalid is true, and so
        /// is the result.
        /// </summary>
        public static bool IsFileInUse(string filePath)
        {
            // A null path throws before any native call, while an empty string reaches CreateFile,
            // fails there and returns true.
            if (filePath == null)
                throw new ArgumentNullException(filePath, FilePath);

            SafeHandle fileHandle = null;
            try
            {
                // Try to open existing file with write access, do not share write access, and let
                // .NET runtime throw any exceptions
                fileHandle = NativeMethods.CreateFile(filePath, CsvConstantMembers.s_GenericWrite,
                    0, IntPtr.Zero, CsvConstantMembers.s_OpenExisting, 0, IntPtr.Zero);

                return fileHandle.IsInvalid;
            }
            finally
            {
                // CreateFile returns a SafeFileHandle even on failure, so this guard matters only
                // if the call itself throws; closing an invalid SafeHandle does not call
                // CloseHandle.
                if (fileHandle != null)
                {
                    fileHandle.Close();
                    fileHandle.Dispose();
                    fileHandle = null;
                }
            }
        }

     

    }

    class NativeMethods
    {
        /// <summary>
        /// CharSet.Unicode binds to the CreateFileW export, SetLastError keeps the Win32 error for
        /// Marshal.GetLastWin32Error, and the result is wrapped in a SafeFileHandle that calls
        /// CloseHandle when closed or disposed.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern SafeFileHandle CreateFile(string fileName, UInt32 desiredAccess,
            UInt32 shareMode, IntPtr securityAttributes, UInt32 creationDisposition,
            UInt32 flagsAndAttributes, IntPtr templateFile);

        #region Constructors
        private NativeMethods()
        {
        }
        #endregion
    }
}

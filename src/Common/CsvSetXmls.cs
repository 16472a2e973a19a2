using System;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;

using Siemens.Automation.ObjectFrame;

using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;


namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Common
{
    /// <summary>
    /// Class to Set the db connection settings
    /// </summary>
    public class CsvSetXmls : BaseSetXmls
    {

        #region "SetConsumerCoreObject"

        /// <summary>
        /// Sets the data from the XML file to respective database object.
        /// </summary>
        /// <param name="consumerCoreObject">Database core object to which data to be set.</param>
        /// <param name="csvConsumerXmlNode">XMLNode for connection and other settings.</param>
        /// <returns></returns>
        /// <remarks>
        /// This function read the ConsumerDB XMLNode and from that it set the connection and consumer 
        /// settings.
        /// </remarks>
        public override bool SetConsumerCoreObject(ICoreObject consumerCoreObject, IXPathNavigable csvConsumerXmlNode)
        {
            //check for input condition
            if (consumerCoreObject is null)
            {
                throw new ArgumentNullException(nameof(consumerCoreObject));
            }
            if (csvConsumerXmlNode is null)
            {
                throw new ArgumentNullException(nameof(csvConsumerXmlNode));
            }

            try
            {
                //mounting xmlDocument
                XmlDocument xmlDoc = new XmlDocument();
                csvConsumerXmlNode = xmlDoc.ImportNode((XmlNode)csvConsumerXmlNode, true);
                xmlDoc.AppendChild((XmlNode)csvConsumerXmlNode);

                //get the attribute set data from the database object
                ICSVConsumerData csvConsumerSet = consumerCoreObject.GetAttributeSet(typeof(ICSVConsumerData), false) as ICSVConsumerData;
                if (csvConsumerSet is null)
                {
                    return false;
                }

                //get the connection string.
                string connectionString = xmlDoc.GetElementsByTagName("ProviderDBString")[0].InnerText;
                if (consumerCoreObject.GetParent() != null
                    && consumerCoreObject.GetParent().GetParent() != null
                        && consumerCoreObject.GetParent().GetParent().GetAttributeSet(typeof(ICoreAttributes), false) != null
                        && (consumerCoreObject.GetParent().GetParent().GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Version != null
                        && CommonHelper.CheckEncryptedVersion((consumerCoreObject.GetParent().GetParent().GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Version.Trim()))
                {
                    connectionString = CommonHelper.SingletonInstance.DecryptString(connectionString).Trim();
                    if (connectionString.Length > 0)
                    {
                        if (connectionString.Substring(connectionString.Length - 1) == ";") //delete the last ";"
                        {
                            connectionString = connectionString.Remove(connectionString.Length - 1, 1);
                        }
                    }
                }

                csvConsumerSet.ConnectionString = connectionString;

                string connectionPath = connectionString.Substring(connectionString.IndexOf("Source"),
                                                   connectionString.IndexOf("Extended") -
                                                   connectionString.IndexOf("Source"));
                connectionPath = connectionPath.Replace("Source=", "").Replace(";", "");
                //CSV path is set
                csvConsumerSet.CSVPath = CommonHelper.SingletonInstance.ValidateFilePathName(connectionPath);
                //return that settings is loaded successfully.
                return true;
            }
            catch (Exception ex)
            {
                throw new IdbcsException("CSV XML", ex);
            }
        }
        #endregion

        #region"SetConsumerConnectionCoreObject"
        /// <summary>
        /// Sets the data from the XML file to respective database object.
        /// </summary>
        /// <param name="consumerConnectionCoreObject">DatabaseConnection core object to set data</param>
        /// <param name="consumerConnectionXmlNode">XMLNode for connection and other settings.</param>
        /// <returns></returns>
        /// <remarks>
        /// This function read the xmlnode which contains information about the connection settings.
        /// and initializes it in the core Connectionobject 
        /// </remarks>
        public override bool SetConsumerConnectionCoreObject(ICoreObject consumerConnectionCoreObject, IXPathNavigable consumerConnectionXmlNode)
        {
            //check for the input condition
            if (consumerConnectionCoreObject is null)
            {
                throw new ArgumentNullException(nameof(consumerConnectionCoreObject));
            }
            if (consumerConnectionXmlNode is null)
            {
                throw new ArgumentNullException(nameof(consumerConnectionXmlNode));
            }

            try
            {
                //get the attribute set
                IActiveConsumer consumerConnectionData = null;
                if (consumerConnectionCoreObject.GetAttributeSet(typeof(IActiveConsumer), false) != null)
                {
                    consumerConnectionData = consumerConnectionCoreObject.GetAttributeSet(typeof(IActiveConsumer), false) as
                                                IActiveConsumer;
                }
                //mount xmldocument
                XmlDocument connectionDoc = new XmlDocument();
                consumerConnectionXmlNode = connectionDoc.ImportNode((XmlNode)consumerConnectionXmlNode, true);
                connectionDoc.AppendChild((XmlNode)consumerConnectionXmlNode);

                //set the active consumer view.
                XmlNode consumerNode = connectionDoc.GetElementsByTagName("DataDescConsumerDB2")[0];
                if (consumerNode.Attributes["TagFileNameConn"] != null && consumerNode.Attributes["TagFileNameConn"].Value ==
                    Convert.ToString(-1, new CultureInfo("en-US")))
                { consumerConnectionData.ActiveConsumer = ActiveConsumerView.ProcedureView; }
                else
                {
                    consumerConnectionData.ActiveConsumer = ActiveConsumerView.ViewTableQuery;
                }

                //set the column name
                if (connectionDoc.GetElementsByTagName("DataColumn").Count > 0)
                {
                    ((consumerConnectionCoreObject.GetAttributeSet(typeof(IColumnName)) as IColumnName)).ColumnName =
                                                        connectionDoc.GetElementsByTagName("DataColumn")[0].InnerText;
                }

                //set the datatype
                if (connectionDoc.GetElementsByTagName("DataType").Count > 0)
                {
                    int dataTypeId = Convert.ToInt16(connectionDoc.GetElementsByTagName("DataType")[0].InnerText, new CultureInfo("en-US"));
                    ServerConnectionManager serverConnectionManager = ServerConnectionManager.SingletonInstance;
                    ((consumerConnectionCoreObject.GetAttributeSet(typeof(IDataType)) as IDataType)).DataType = serverConnectionManager.DataTypeList()[dataTypeId];
                }

                //set the csv file name
                ICoreObject linkedCoreObject = consumerConnectionCoreObject.GetParent().GetParent().GetParent();
                if (linkedCoreObject != null)
                {
                    ICoreObject consumerCoreObject = linkedCoreObject.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.Consumer", GetLinkedObjectsFlags.UseNameFilter | GetLinkedObjectsFlags.UseObjectTypeFilter | GetLinkedObjectsFlags.OnlyDirectConnection);
                    if (consumerCoreObject != null)
                    {
                        (consumerCoreObject.GetAttributeSet(typeof(ICSVConsumerConnectionData), false) as ICSVConsumerConnectionData).CsvFileName = connectionDoc.GetElementsByTagName("TableName")[0].InnerText;
                    }
                }
                //return that it is loaded properly.
                return true;
            }
            catch (Exception ex)
            {
                throw new IdbcsException("CSV XML", ex);
            }
        }
        #endregion
        #region "SetConsumerSettingsCoreObject"
        /// <summary>
        /// Sets the data from the XML file to respective database object.
        /// </summary>
        /// <param name="consumerConfigCoreObject">DatabaseConnection core object to set data</param>
        /// <param name="consumerSettingsXmlNode">XMLNode for connection and other settings.</param>
        /// <returns></returns>
        /// <remarks>
        /// This function read the xmlnode which contains information about the consumer settings.
        /// and initializes it in the core Connectionobject 
        /// </remarks>
        public override bool SetConsumerSettingsCoreObject(ICoreObject consumerConfigCoreObject, IXPathNavigable consumerSettingsXmlNode)
        {
            //check for the input condition
            if (consumerSettingsXmlNode is null)
            {
                throw new ArgumentNullException(nameof(consumerSettingsXmlNode));
            }
            if (consumerConfigCoreObject is null)
            {
                throw new ArgumentNullException(nameof(consumerConfigCoreObject));
            }

            try
            {
                //mounting xmlnode
                XmlDocument consumerSettingDoc = new XmlDocument();
                consumerSettingsXmlNode = consumerSettingDoc.ImportNode((XmlNode)consumerSettingsXmlNode, true);
                consumerSettingDoc.AppendChild((XmlNode)consumerSettingsXmlNode);

                //get the consumer setting attribute set
                ICSVConsumerConnectionData consumerSettingData = consumerConfigCoreObject.GetAttributeSet(typeof(ICSVConsumerConnectionData), false) as ICSVConsumerConnectionData;

                //check file at maximum entry and set it
                if (consumerSettingDoc.GetElementsByTagName("MaxEntriesStop").Count > 0)
                {
                    string archFileAtMaximumEntry = consumerSettingDoc.GetElementsByTagName("MaxEntriesStop")[0].InnerText;
                    if (archFileAtMaximumEntry == "1")
                    {
                        consumerSettingData.ArchieveFileatMaximumEntry = true;
                    }
                    else
                    {
                        consumerSettingData.ArchieveFileatMaximumEntry = false;
                    }
                }

                //set maximum entries
                if (consumerSettingDoc.GetElementsByTagName("MaxEntries").Count > 0 &&
                    consumerConfigCoreObject.GetAttributeSet(typeof(IMaxEntries), false) is IMaxEntries)
                {
                    (consumerConfigCoreObject.GetAttributeSet(typeof(IMaxEntries), false) as IMaxEntries).MaxEntries =
                              Convert.ToInt32(consumerSettingDoc.GetElementsByTagName("MaxEntries")[0].InnerText, CultureInfo.CreateSpecificCulture("en-US"));
                }

                //set the archive file name generation enum type (New, overwrite append, date and time)
                if (consumerSettingDoc.GetElementsByTagName("FileSuffix").Count > 0)
                {
                    consumerSettingData.ArchiveFileNameGenerationEnum = (ArchiveFileNameGenerationOption)
                                             Enum.Parse(typeof(ArchiveFileNameGenerationOption),
                                             consumerSettingDoc.GetElementsByTagName("FileSuffix")[0].InnerText);
                }

                //set the dedicate file name and its type
                string useDedicatedFileName = string.Empty;

                if (consumerSettingDoc.GetElementsByTagName("UseDedicatedFileName").Count > 0)
                {
                    useDedicatedFileName = consumerSettingDoc.GetElementsByTagName("UseDedicatedFileName")[0].InnerText;
                    if (useDedicatedFileName == "1")
                    {
                        consumerSettingData.UseDedicatedFileName = true;
                    }
                    else
                    {
                        consumerSettingData.UseDedicatedFileName = false;
                    }
                }

                consumerSettingData.CustomFileName = CommonHelper.SingletonInstance.ValidateFilePathName(consumerSettingDoc, "ArchiveFileName");
                consumerSettingData.ArchivePath = CommonHelper.SingletonInstance.ValidateFilePathName(consumerSettingDoc, "ArchivePath");

                if (consumerSettingDoc.GetElementsByTagName("DedicatedFileNameType").Count > 0)
                {
                    string fileNameType = consumerSettingDoc.GetElementsByTagName("DedicatedFileNameType")[0].InnerText;
                    if (useDedicatedFileName == "1" && fileNameType == "2")
                    {
                        consumerSettingData.FileNameType = Resources.CSV_UseFileNameFromWinccTagComboBoxIteamResX;
                    }
                    else if ((useDedicatedFileName == "1"))
                    {
                        consumerSettingData.FileNameType = Resources.CSV_UseCustomFileNameComboBoxIteamResX;
                    }
                    else
                    {
                        consumerSettingData.FileNameType = string.Empty;
                    }
                }
                //get the time stamp set attribute set 
                IColumnTimeStamp timeStampAttribute = consumerConfigCoreObject.GetAttributeSet(typeof(IColumnTimeStamp), false) as IColumnTimeStamp;

                //set the timestamp column
                if (consumerSettingDoc.GetElementsByTagName("TimeStampColumn").Count > 0)
                {
                    timeStampAttribute.ColumnForTimeStamp = consumerSettingDoc.GetElementsByTagName("TimeStampColumn")[0].InnerText;
                }

                //set the timestamp column active or not.
                if (consumerSettingDoc.GetElementsByTagName("TimeStampColumnActive").Count > 0)
                {
                    string timeStampColumnActive = consumerSettingDoc.GetElementsByTagName("TimeStampColumnActive")[0].InnerText;
                    if (timeStampColumnActive == "1")
                    {
                        timeStampAttribute.Active = true;
                    }
                    else
                    {
                        timeStampAttribute.Active = false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                throw new IdbcsException("CSV XML", ex);
            }
        }
        #endregion
    }
}

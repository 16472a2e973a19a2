/*
 * Turns attribute sets of ObjectFrame core objects into three small XML element trees that
 * configure a CSV/text consumer, by overriding three BaseGetXmls methods: one tree for the
 * consumer, one for a single consumer connection and one for the consumer's archive settings. Each
 * method checks its argument, creates a fresh XmlDocument, appends one root element whose
 * descendants are named by CsvConstantMembers, and returns that root. A method returns null when
 * the core object lacks the attribute set it starts from, and replaces any exception raised while
 * building with a new IdbcsException. The methods share no state and need no call order; only the
 * connection method reads beyond its own object, walking up three parents and following the
 * Consumer link to get the CSV file name.
 */
using System;
using System.Xml;
using Siemens.Automation.ObjectFrame;
using System.Xml.XPath;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using System.Globalization;

namespace Siemens.Welrator.Hmi.WinCCIDB.CSV.Common
{
    /// <summary>
    /// This class is used to prepare the XML files which are used to configure CSV/text Consumer.
    /// </summary>

    public class CsvGetXmls : BaseGetXmls
    {
          #region Public Functions
        /// <summary>
        /// This function is used to prepare ComsumerConfigurationView file to configure CSVConsumer.
        /// </summary>
        /// <param name="consumerCoreObject"></param>
        /// <returns></returns>
        public override IXPathNavigable GetConsumerXmlNode(ICoreObject consumerCoreObject)
        {
            // Builds a Consumer element with ProgID and Name attributes holding one
            // ConfigConsumerDB2 element, whose ProviderDBString, DBType and Description children
            // take the encrypted connection string, a fixed type constant and a resource text.
            if (consumerCoreObject == null)
            {
                // Thrown before the try block, so a null argument reaches the caller as
                // ArgumentNullException rather than IdbcsException; the other two methods do the
                // same.
                throw new ArgumentNullException("consumerCoreObject");
            }

            try
            {
                // The attribute set is fetched twice, once to test that it is present and once to
                // cast it; if the cast yields null, the method falls through to return null.
                if (consumerCoreObject != null &&
                consumerCoreObject.GetAttributeSet(typeof(ICSVConsumerData), false) != null)
                {
                    // Casting consumerCoreObject.GetAttributeSet as ICSVConsumerData
                    ICSVConsumerData consumerData =
                                consumerCoreObject.GetAttributeSet(typeof(ICSVConsumerData),
                                false) as ICSVConsumerData;
                    if (consumerData != null)
                    {
                        XmlDocument consumerDoc = new XmlDocument();
                        // A null namespace URI puts the element in no namespace, so the serialized
                        // names equal the constants exactly.
                        XmlNode consumerNode = consumerDoc.CreateNode(
                            XmlNodeType.Element,
                            CsvConstantMembers.ConsumerNode,
                            null);
                        // This makes Consumer the document element; an XmlDocument accepts only
                        // one, so all further elements go beneath it.
                        consumerDoc.AppendChild(consumerNode);

                        XmlAttribute progIdAttribute = consumerDoc.CreateAttribute(
                            CsvConstantMembers.ProgIdNode);
                        progIdAttribute.Value = CsvConstantMembers.SitbCdb2IdbConsumerNode;
                        // SetNamedItem adds the attribute, or replaces one of the same name if it
                        // is already there.
                        consumerNode.Attributes.SetNamedItem(progIdAttribute);
                        consumerDoc.AppendChild(consumerNode);

                        XmlAttribute nameAttribute = consumerDoc.CreateAttribute(
                            CsvConstantMembers.NameNode);
                        nameAttribute.Value = CsvConstantMembers.ConfigDbcNode;
                        consumerNode.Attributes.SetNamedItem(nameAttribute);

                        consumerDoc.AppendChild(consumerNode);
                        XmlNode configConsumerDB2Node = consumerDoc.CreateNode(
                            XmlNodeType.Element,
                            CsvConstantMembers.ConfigConsumerDB2Node,
                            null);
                        // ConfigConsumerDB2 goes under Consumer, and ProviderDBString, DBType and
                        // Description go under ConfigConsumerDB2 in that order.
                        consumerNode.AppendChild(configConsumerDB2Node);
                        XmlNode providerStringNode = consumerDoc.CreateNode(
                            XmlNodeType.Element,
                            CsvConstantMembers.ProviderDBStringNode,
                            null);
                        configConsumerDB2Node.AppendChild(providerStringNode);

                        // The connection string is turned to text with this culture,
                        // SemiColonSeparator is appended and the result goes through
                        // EncryptString, e.g. a string ending in Data Source=C:\Csv becomes one
                        // ending in Data Source=C:\Csv; before encryption; a null ConnectionString
                        // throws here and ends up as IdbcsException.
                        CultureInfo cultureInfo = new CultureInfo("en-US");
                        // add a semicolon at the end so that IDBC doesn't have ambiguity
                        // between csv files and text files
                        XmlText providerStringText =
                            consumerDoc.CreateTextNode(
                            CommonHelper.SingletonInstance.EncryptString
                            (consumerData.ConnectionString.ToString(cultureInfo) + CsvConstantMembers.SemiColonSeparator)
                            );
                        providerStringNode.AppendChild(providerStringText);
                        XmlNode dbTypeNode = consumerDoc.CreateNode(
                            XmlNodeType.Element,
                            CsvConstantMembers.DbtypeNode,
                            null);
                        configConsumerDB2Node.AppendChild(dbTypeNode);
                        XmlText dbTypeText = consumerDoc.CreateTextNode(
                            CsvConstantMembers.Db2Node);
                        dbTypeNode.AppendChild(dbTypeText);
                        XmlNode descriptionNode = consumerDoc.CreateNode(
                            XmlNodeType.Element,
                            CsvConstantMembers.DescriptionNode,
                            null);
                        configConsumerDB2Node.AppendChild(descriptionNode);
                        XmlText descriptionText = consumerDoc.CreateTextNode(
                            Resources.DB_ConsumerTypeRecordSetResX);
                        descriptionNode.AppendChild(descriptionText);
                        // ChildNodes[0] is the Consumer element, because nothing else, not even an
                        // XML declaration, was added; it is still owned by consumerDoc, so
                        // inserting it into another XmlDocument needs ImportNode first.
                        return consumerDoc.ChildNodes[0];
                    }
                }
            }
            catch
            {
                // The caught exception is not passed on; callers only see a new IdbcsException.
                throw new IdbcsException();
            }
            // Reached when the object has no ICSVConsumerData attribute set or the cast to it
            // yields null.
            return null;
        }

        /// <summary>
        /// This function is used to prepare CSVConfig file to configure CSVConsumer.
        /// </summary>
        /// <param name="consumerConnectionCoreObject"></param>
        /// <returns></returns>
        public override IXPathNavigable GetConsumerConnectionXmlNode(ICoreObject consumerConnectionCoreObject)
        {
            // Builds a DataDescConsumerDB2 element for one connection: its TagFileNameConn
            // attribute marks whether the file name comes from a tag group, and its children give
            // the CSV file name, an active flag, the column name, a fixed data type code and two
            // empty elements.
            if (consumerConnectionCoreObject == null)
            {
                throw new ArgumentNullException("consumerConnectionCoreObject");
            }

            try
            {
                XmlDocument consumerConnectionDoc = new XmlDocument();
                // IColumnName must be present for anything to be built; IActiveConsumer is
                // optional and only affects the TagFileNameConn value.
                if (consumerConnectionCoreObject != null &&
                    consumerConnectionCoreObject.GetAttributeSet(typeof(IColumnName), false)
                    != null)
                {
                    IColumnName consumerConnectionData = consumerConnectionCoreObject.GetAttributeSet(typeof(IColumnName),
                        false) as IColumnName;
                    IActiveConsumer activeConsumerData = null;
                    if (consumerConnectionCoreObject.GetAttributeSet(typeof(IActiveConsumer), false) != null)
                    {
                        activeConsumerData = consumerConnectionCoreObject.GetAttributeSet(typeof(IActiveConsumer), false) as IActiveConsumer;
                    }
                    if ((consumerConnectionData == null) && (activeConsumerData == null))
                    {
                        return null;
                    }


                    //Create Node
                    XmlNode configConsumerDB2Node = consumerConnectionDoc.CreateNode(
                            XmlNodeType.Element,
                            CsvConstantMembers.DataDescConsumerDB2Node,
                            null);
                    consumerConnectionDoc.AppendChild(configConsumerDB2Node);

                    // TagFileNameConn is -1 only when IActiveConsumer exists and equals
                    // UseFileNameFromTagGroup; e.g. a connection without IActiveConsumer, or with
                    // any other ActiveConsumer value, gets 0.
                    XmlAttribute tagFileNameConnAttribute = consumerConnectionDoc.CreateAttribute(CsvConstantMembers.TagFileNameConnNode);

                    //Value for TagFileNameConn
                    if (activeConsumerData != null && activeConsumerData.ActiveConsumer == ActiveConsumerView.UseFileNameFromTagGroup)
                    {
                        tagFileNameConnAttribute.Value = "-1";
                    }
                    else
                    {
                        tagFileNameConnAttribute.Value = "0";
                    }

                    configConsumerDB2Node.Attributes.SetNamedItem(tagFileNameConnAttribute);
                    consumerConnectionDoc.AppendChild(configConsumerDB2Node);

                    // The connection must sit exactly three levels below an object with a Consumer
                    // link whose target carries ICSVConsumerConnectionData; a null parent, link
                    // target or attribute set makes a later member access throw, which the catch
                    // turns into IdbcsException.
                    ICoreObject parent = consumerConnectionCoreObject.GetParent().GetParent().GetParent();
                    ICoreObject consumerCoreObject = parent.GetLinkedObject(CsvConstantMembers.Consumer,
                    GetLinkedObjectsFlags.GLO_ResolveInstanceOf | GetLinkedObjectsFlags.GLO_Realize);
                    ICSVConsumerConnectionData consumerData = consumerCoreObject.GetAttributeSet(typeof(ICSVConsumerConnectionData), false) as ICSVConsumerConnectionData;

                    // Create Table node. This stores the textfilename.csv corresponding to the provider
                    XmlNode tableName = consumerConnectionDoc.CreateNode(
                        XmlNodeType.Element,
                        CsvConstantMembers.TableNameNode,
                        null);
                    // TableName gets the linked consumer's CsvFileName, so every connection under
                    // the same consumer writes the same table name.
                    configConsumerDB2Node.AppendChild(tableName);
                    //Add file name here.
                    XmlText tableText = consumerConnectionDoc.CreateTextNode(consumerData.CsvFileName);
                    tableName.AppendChild(tableText);

                    // Create an active node. This tells us whether the consumer is active or not.
                    // If this value is 1 then all the Db operations relative to the particular consumer 
                    // will be cancelled.
                    XmlNode activeTextNode = consumerConnectionDoc.CreateNode(
                        XmlNodeType.Element,
                        CsvConstantMembers.ActiveNode,
                        null);
                    configConsumerDB2Node.AppendChild(activeTextNode);
                    // Keep 0 i.e. all the connections will be treated as active
                    XmlText activeText = consumerConnectionDoc.CreateTextNode("0");
                    activeTextNode.AppendChild(activeText);


                    XmlNode dataColumnNode = consumerConnectionDoc.CreateNode(
                            XmlNodeType.Element,
                            CsvConstantMembers.DataColumnNode,
                            null);
                    configConsumerDB2Node.AppendChild(dataColumnNode);
                    // The column name comes from the connection's own IColumnName, while the table
                    // name above comes from the linked consumer.
                    XmlText dataColumnText = consumerConnectionDoc.CreateTextNode(
                        consumerConnectionData.ColumnName);
                    dataColumnNode.AppendChild(dataColumnText);

                    XmlNode dataTypeNode = consumerConnectionDoc.CreateNode(
                            XmlNodeType.Element,
                            CsvConstantMembers.DataTypeNode,
                            null);
                    // DataType always gets the fixed code 8 whatever the connection holds;
                    // IDataType is not read here.
                    configConsumerDB2Node.AppendChild(dataTypeNode);
                    //Value that we need to write in the table.
                    //OLE/Binary Automation string (VT_BSTR) : 8
                    XmlText dataTypeText = consumerConnectionDoc.CreateTextNode("8");
                    dataTypeNode.AppendChild(dataTypeText);

                    XmlNode timeStampColumnNode = consumerConnectionDoc.CreateNode(
                            XmlNodeType.Element,
                            CsvConstantMembers.TimeStampColumnNode,
                            null);
                    configConsumerDB2Node.AppendChild(timeStampColumnNode);
                    // Empty text nodes keep TimeStampColumn and Schema present but without
                    // content; this document never names a time-stamp column, unlike the settings
                    // document.
                    XmlText timeStampColumnText = consumerConnectionDoc.CreateTextNode("");
                    timeStampColumnNode.AppendChild(timeStampColumnText);

                    XmlNode schemaNode = consumerConnectionDoc.CreateNode(
                            XmlNodeType.Element,
                            CsvConstantMembers.SchemaNode,
                            null);
                    configConsumerDB2Node.AppendChild(schemaNode);
                    XmlText schemaText = consumerConnectionDoc.CreateTextNode("");
                    schemaNode.AppendChild(schemaText);
                    return consumerConnectionDoc.ChildNodes[0];
                }
            }
            catch
            {
                throw new IdbcsException();
            }
            // Reached when the object has no IColumnName attribute set.
            return null;
        }

        /// <summary>
        /// This Function is used to generate CsvTextConsumer configview in case when CsvTextConsumer is Used.
        /// </summary>
        /// <param name="consumerConfig"></param>
        /// <returns></returns>
        public override IXPathNavigable GetConsumerSettingsXmlNode(ICoreObject consumerConfig)
        {
            // Builds a GroupDBConsumerSetting element whose children hold, as text, the archive
            // settings from ICSVConsumerConnectionData, IMaxEntries and IColumnTimeStamp: flags as
            // 1 or 0, numbers formatted with a fixed culture, and names and paths unchanged.
            if (consumerConfig == null)
            {
                throw new ArgumentNullException("consumerConfig");
            }
            try
            {
                XmlDocument configDoc = new XmlDocument();

                // Only ICSVConsumerConnectionData is required; a missing IMaxEntries leaves
                // MaxEntries with an empty text node, and a missing IColumnTimeStamp leaves
                // TimeStampColumn with no child and TimeStampColumnActive at 0.
                if (consumerConfig != null && consumerConfig.GetAttributeSet(typeof(ICSVConsumerConnectionData), false)
                    != null)
                {
                    ICSVConsumerConnectionData consumerConfigData =
                        consumerConfig.GetAttributeSet(typeof(ICSVConsumerConnectionData),
                        false) as ICSVConsumerConnectionData;



                    XmlNode groupDBconsumerSettingNode = configDoc.CreateNode(
                            XmlNodeType.Element,
                            CsvConstantMembers.GroupDBConsumerSettingNode,
                            null);
                    // GroupDBConsumerSetting becomes the document element, and every setting
                    // element is appended to it in the order the code runs.
                    configDoc.AppendChild(groupDBconsumerSettingNode);

                    XmlNode maxEntriesStopNode = configDoc.CreateNode(
                             XmlNodeType.Element,
                             CsvConstantMembers.MaxEntriesStopNode,
                             null);
                    groupDBconsumerSettingNode.AppendChild(maxEntriesStopNode);
                    string maxEntriesStopString = string.Empty;
                    // Boolean properties become 1 for true and 0 for false; UseDedicatedFileName
                    // below is mapped the same way.
                    if (consumerConfigData.ArchieveFileatMaximumEntry)
                        maxEntriesStopString = "1";
                    else
                        maxEntriesStopString = "0";

                    XmlText maxEntriesStopText = configDoc.CreateTextNode(maxEntriesStopString);
                    maxEntriesStopNode.AppendChild(maxEntriesStopText);

                    XmlNode maxEntriesNode = configDoc.CreateNode(
                        XmlNodeType.Element,
                        CsvConstantMembers.MaxEntriesNode,
                        null);
                    groupDBconsumerSettingNode.AppendChild(maxEntriesNode);

                    // The is test is false for a null result, so the else branch also covers a
                    // missing attribute set.
                    if (consumerConfig.GetAttributeSet(typeof(IMaxEntries), false) is IMaxEntries)
                    {
                        // Formatted with a specific en-US culture instead of the current thread
                        // culture, so the text does not change with the user's regional settings.
                        string maxEntriesTextNode =
                            (consumerConfig.GetAttributeSet(typeof(IMaxEntries), false) as IMaxEntries).
                            MaxEntries.ToString(CultureInfo.CreateSpecificCulture("en-US"));
                        XmlText maxEntriesText = configDoc.CreateTextNode(maxEntriesTextNode);
                        maxEntriesNode.AppendChild(maxEntriesText);
                    }
                    else
                    {
                        XmlText maxEntriesText = configDoc.CreateTextNode(string.Empty);
                        maxEntriesNode.AppendChild(maxEntriesText);
                    }

                    XmlNode fileSuffixNode = configDoc.CreateNode(
                        XmlNodeType.Element,
                        CsvConstantMembers.FileSuffixNode,
                        null);
                    groupDBconsumerSettingNode.AppendChild(fileSuffixNode);

                    // FileSuffix holds the integer value of ArchiveFileNameGenerationEnum written
                    // with the invariant culture, with 0 replaced by 1 and 1 used when the cast
                    // fails; e.g. a stored 2 gives 2 and a stored 0 gives 1, so the element never
                    // holds 0.
                    string enumerationReturnString = "1";
                    if (consumerConfig.GetAttributeSet(typeof(ICSVConsumerConnectionData), false) is ICSVConsumerConnectionData)
                    {
                        enumerationReturnString = ((int)(consumerConfig.GetAttributeSet(typeof(ICSVConsumerConnectionData), false) as ICSVConsumerConnectionData).ArchiveFileNameGenerationEnum).ToString(CultureInfo.InvariantCulture);
                    }
                    if (enumerationReturnString == "0")
                        enumerationReturnString = "1";
                    XmlText fileSuffixText = configDoc.CreateTextNode(enumerationReturnString);
                    fileSuffixNode.AppendChild(fileSuffixText);

                    XmlNode useDedicatedFileNameNode = configDoc.CreateNode(
                       XmlNodeType.Element,
                       CsvConstantMembers.UseDedicatedFileNameNode,
                       null);
                    groupDBconsumerSettingNode.AppendChild(useDedicatedFileNameNode);
                    string useDedicatedFileString = string.Empty;
                    if (consumerConfigData.UseDedicatedFileName)
                        useDedicatedFileString = "1";
                    else
                        useDedicatedFileString = "0";

                    XmlText useDedicatedFileText = configDoc.CreateTextNode(useDedicatedFileString);
                    useDedicatedFileNameNode.AppendChild(useDedicatedFileText);

                    XmlNode archiveFileNameNode = configDoc.CreateNode(
                      XmlNodeType.Element,
                      CsvConstantMembers.ArchiveFileNameNode,
                      null);
                    groupDBconsumerSettingNode.AppendChild(archiveFileNameNode);
                    //Archive file name
                    string archiveFileNameNodeString = consumerConfigData.CustomFileName;
                    // CustomFileName and, below, ArchivePath are copied unchanged into
                    // ArchiveFileName and ArchivePath.
                    XmlText archiveFileNameNodeText = configDoc.CreateTextNode(archiveFileNameNodeString);
                    archiveFileNameNode.AppendChild(archiveFileNameNodeText);

                    XmlNode archivePathNode = configDoc.CreateNode(
                     XmlNodeType.Element,
                     CsvConstantMembers.ArchivePathNode,
                     null);
                    groupDBconsumerSettingNode.AppendChild(archivePathNode);
                    string archivePathNodeText = consumerConfigData.ArchivePath;
                    XmlText archivePathNodeNodeText = configDoc.CreateTextNode(archivePathNodeText);
                    archivePathNode.AppendChild(archivePathNodeNodeText);


                    XmlNode dedicatedFileNameTypeNode = configDoc.CreateNode(
                            XmlNodeType.Element,
                            CsvConstantMembers.DedicatedFileNameTypeNode,
                            null);
                    groupDBconsumerSettingNode.AppendChild(dedicatedFileNameTypeNode);

                    string fileNameType = consumerConfigData.FileNameType;
                    string dedicatedType = string.Empty;
                    // The == comparison is ordinal and case-sensitive: a FileNameType equal to
                    // UseCustomFileName, or null or empty, gives 1; any other text, such as the
                    // UseFileNameWithWinccTag value, gives 2.
                    if (fileNameType == CsvConstantMembers.UseCustomFileName || string.IsNullOrEmpty(fileNameType))
                        dedicatedType = "1";
                    else
                        dedicatedType = "2";

                    XmlText dedicatedFileNameTypeText = configDoc.CreateTextNode(dedicatedType);
                    dedicatedFileNameTypeNode.AppendChild(dedicatedFileNameTypeText);

                    XmlNode timeStampColumnNode = configDoc.CreateNode(
                        XmlNodeType.Element,
                        CsvConstantMembers.TimeStampColumnNode,
                         null);
                    groupDBconsumerSettingNode.AppendChild(timeStampColumnNode);

                    IColumnTimeStamp timeStamp = null;
                    // Only here does TimeStampColumn get text; without IColumnTimeStamp the
                    // element stays childless and timeStamp stays null, which the flag below
                    // relies on.
                    if (consumerConfig.GetAttributeSet(typeof(IColumnTimeStamp), false) != null)
                    {
                        timeStamp = (consumerConfig.GetAttributeSet(typeof(IColumnTimeStamp), false) as IColumnTimeStamp);

                        XmlText timeStampColumnText = configDoc.CreateTextNode(timeStamp.ColumnForTimeStamp);
                        timeStampColumnNode.AppendChild(timeStampColumnText);


                    }

                    XmlNode timeStampColumnActiveNode = configDoc.CreateNode(
                       XmlNodeType.Element,
                       CsvConstantMembers.TimeStampColumnActiveNode,
                        null);
                    groupDBconsumerSettingNode.AppendChild(timeStampColumnActiveNode);

                    string initialValueTimeStampString = "0";
                    // Active counts only when the IColumnTimeStamp set exists; e.g. a missing set,
                    // or Active false, gives 0.
                    if (timeStamp != null && timeStamp.Active)
                        initialValueTimeStampString = "1";
                    else
                        initialValueTimeStampString = "0";

                    XmlText timeStampColumnActiveText = configDoc.CreateTextNode(initialValueTimeStampString);
                    timeStampColumnActiveNode.AppendChild(timeStampColumnActiveText);



                    // Returns the GroupDBConsumerSetting root, which is still owned by configDoc.
                    return configDoc.ChildNodes[0];

                }

            }
            catch
            {
                throw new IdbcsException();
            }
            // Reached when consumerConfig has no ICSVConsumerConnectionData attribute set.
            return null;
        }
        #endregion
    }
}

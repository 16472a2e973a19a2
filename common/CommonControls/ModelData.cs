// The attribute sets and object types of the data-bridge model that the consumers configure.
namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData
{
    /// <summary>The CSV consumer: its folder and the connection string built from it.</summary>
    public interface ICSVConsumerData
    {
        string CSVPath { get; set; }
        string ConnectionString { get; set; }
    }

    /// <summary>The CSV consumer's file and archive settings.</summary>
    public interface ICSVConsumerConnectionData
    {
        string CsvFileName { get; set; }
        string ArchivePath { get; set; }
        bool ArchieveFileatMaximumEntry { get; set; }
        bool UseDedicatedFileName { get; set; }
        string FileNameType { get; set; }
        string CustomFileName { get; set; }
        ArchiveFileNameGenerationOption ArchiveFileNameGenerationEnum { get; set; }
        bool IsUtfFileFormat { get; set; }
    }

    public interface IColumnName
    {
        string ColumnName { get; set; }
    }

    public interface IDataType
    {
        string DataType { get; set; }
    }

    public interface IActiveConsumer
    {
        ActiveConsumerView ActiveConsumer { get; set; }
    }

    public interface IMaxEntries
    {
        int MaxEntries { get; set; }
    }

    public interface IColumnTimeStamp
    {
        bool Active { get; set; }
        string ColumnForTimeStamp { get; set; }
    }

    public enum ArchiveFileNameGenerationOption
    {
        NotDefined = 0,
        UseCurrentDateandTime = 1,
        UseCurrentDateandSerialNo,
        UseSerialNumber,
        DayBasis,
        FileWithAbsTime,
        FileWithAbsInUTCTime,
        FileWithAbnincTime
    }

    /// <summary>
    /// How a consumer connection is fed. The export knows one kind that takes the file name from a tag
    /// and one for the rest; the names of each kind share its value.
    /// </summary>
    public enum ActiveConsumerView
    {
        RuntimeValues = 0,
        TagMapping = RuntimeValues,
        ViewTableQuery = RuntimeValues,
        UseFileNameFromTagGroup = 1,
        ProcedureView = UseFileNameFromTagGroup
    }

    /// <summary>Object type of a dynamic database provider.</summary>
    public interface DyDatabaseProviderData
    {
    }

    /// <summary>Object type of an OPC DA provider.</summary>
    public interface OPCDAProviderData
    {
    }

    /// <summary>Object type of a UA provider.</summary>
    public interface WinCCUAProviderData
    {
    }
}

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.AttributeDomain
{
    internal class NamespaceHolder { } // imported by TimeStampActiveAdapter, which uses none of its types
}

/*
 * Two small helpers. CommandHelper takes the single object of a given type out of a command, and
 * ServerConnectionManager is a singleton that hands out the list of variant data type names, where
 * each name's index in the array equals its type code.
 */
using Siemens.Automation.CommonServices;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities
{
    /// <summary>
    /// Zero objects, two or more, a null list, or one object of another type all give default,
    /// which is null for reference types.
    /// </summary>
    public static class CommandHelper
    {
        /// <summary>The command's one object when it is of type T, else default.</summary>
        public static T GetSingleCommandObject<T>(ICommand command) =>
            command.CommandObjects != null && command.CommandObjects.Count == 1 && command.CommandObjects[0] is T single ? single : default(T);
    }

    public class ServerConnectionManager
    {
        /// <summary>The variant types, indexed by their code.</summary>
        private static readonly string[] s_DataTypes =
        {
            "Empty (VT_EMPTY)",
            "Null (VT_NULL)",
            "2 byte signed int (VT_I2)",
            "4 byte signed int (VT_I4)",
            "4 byte real (VT_R4)",
            "8 byte real (VT_R8)",
            "Currency (VT_CY)",
            "Date (VT_DATE)",
            "OLE/Binary Automation string (VT_BSTR)",
            "IDispatch (VT_DISPATCH)",
            "SCODE (VT_ERROR)",
            "Boolean (VT_BOOL)",
            "Variant (VT_VARIANT)",
            "IUnknown (VT_UNKNOWN)",
            "16 byte fixed point (VT_DECIMAL)",
            "Unused (15)",
            "Signed char (VT_I1)",
            "Unsigned char (VT_UI1)",
            "Unsigned short (VT_UI2)",
            "Unsigned long (VT_UI4)",
            "Signed 64-bit int (VT_I8)",
            "Unsigned 64-bit int (VT_UI8)"
        };

        /// <summary>
        /// Private, so SingletonInstance is the only instance.
        /// </summary>
        private ServerConnectionManager()
        {
        }

        public static ServerConnectionManager SingletonInstance { get; } = new ServerConnectionManager();

        /// <summary>
        /// Returns a new copy on each call, so callers can sort or change their list without
        /// touching the shared table.
        /// </summary>
        public string[] DataTypeList() => (string[])s_DataTypes.Clone();
    }
}

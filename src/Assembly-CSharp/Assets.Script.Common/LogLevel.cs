/*
 * Byte-sized log severities ascending from None (0) up to Error (4).
 */
namespace Assets.Script.Common
{
    public enum LogLevel : byte
    {
        None = 0,
        Debug,
        Info,
        Warning,
        Error
    }
}

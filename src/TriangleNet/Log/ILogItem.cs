/*
 * A log entry holds its time, one of three severity levels, a message and extra info text.
 */
using System;

namespace TriangleNet.Log
{
    public enum LogLevel
    {
        Info,
        Warning,
        Error
    }

    public interface ILogItem
    {
        DateTime Time { get; }
        LogLevel Level { get; }
        string Message { get; }
        string Info { get; }
    }
}

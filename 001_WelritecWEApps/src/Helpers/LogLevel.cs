/*
 * Names the levels a log entry can carry.
 */
using System;
namespace Welritec.WE.Apps.Helpers
{
    public enum LogLevel
    {
        Message, Warning, Debug, Trace, Error, Exception
    }
}

/*
 * A static logging front end. Each level method holds one shared lock while it calls WriteLine, so
 * calls from different threads run one at a time. Trace can first add a line with the caller's
 * name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Welritec.WE.Apps.Helpers
{
    public class Log
    {
        /// <summary>
        /// Fixed to true, so every Trace call writes the caller-name line before the message.
        /// </summary>
        private static readonly bool _logCallerName = true;
    
        static readonly object _syncObject = new object();
        public static void Exception(Exception exp)
        {
            lock (_syncObject)
            {
                WriteLine(LogLevel.Exception, exp.ToString());
            }
        }

        public static void Debug(string message)
        {
            lock (_syncObject)
            {
                WriteLine(LogLevel.Debug, message);
            }
        }
        public static void Warning(string warning)
        {
            lock (_syncObject)
            {
                WriteLine(LogLevel.Warning, warning);
            }
        }

        /// <summary>
        /// CallerMemberName fills memberName, so a call from DeviceToken.TokenToGuid writes
        /// "TokenToGuid()". Both lines sit under one lock, so no other log call can come between
        /// them. trace must not be null.
        /// </summary>
        public static void Trace(object trace, [CallerMemberName] string memberName = "")
        {
            lock (_syncObject)
            {
                if (_logCallerName) WriteLine(LogLevel.Trace, memberName + "()");
                WriteLine(LogLevel.Trace, trace.ToString());
            }
        }

        /// <summary>
        /// String arguments bind to this overload; any other type, such as a Guid, uses the object
        /// overload above.
        /// </summary>
        public static void Trace(string trace, [CallerMemberName] string memberName = "")
        {
            lock (_syncObject)
            {
                if (_logCallerName) WriteLine(LogLevel.Trace, memberName + "()");
                WriteLine(LogLevel.Trace, trace);
            }
        }
        public static void Error(string error)
        {
            lock (_syncObject)
            {
                WriteLine(LogLevel.Error, error);
            }
        }
        private static void WriteLine(LogLevel level, string message)
        {
            var id = Thread.CurrentThread.ManagedThreadId;
        }
    }
}

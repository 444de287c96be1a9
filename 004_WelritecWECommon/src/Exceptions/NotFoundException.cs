using System;

namespace Welritec.WE.Common.Exceptions
{
    /// <summary>
    /// The server has no such item (HTTP 404).
    /// </summary>
    public class NotFoundException : Exception
    {
        public NotFoundException(string message) : base(message)
        {
        }
    }
}

/*
 * Declares two contracts for saving a named, typed memory stream and asynchronously capturing
 * bytes; they differ only in whether Save can be awaited.
 */
namespace Welritec.WE.Apps.PK
{
    using System.Threading.Tasks;

    public interface ISave
    {
        void Save(string filename, string contentType, System.IO.MemoryStream stream);

        Task<byte[]> CaptureAsync();
    }

    public interface ISaveWindowsPhone
    {
        /// <summary>
        /// Returns a Task, unlike ISave.Save, so callers can await the save finishing.
        /// </summary>
        System.Threading.Tasks.Task Save(string filename, string contentType, System.IO.MemoryStream stream);

        Task<byte[]> CaptureAsync();
    }
}

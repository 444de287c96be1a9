/*
 * Declares a contract that turns a file name into a local file path.
 */
namespace Welritec.WE.Apps.Common.Helpers
{
    public interface IFileHelper
    {
        string GetLocalFilePath(string filename);
    }
}

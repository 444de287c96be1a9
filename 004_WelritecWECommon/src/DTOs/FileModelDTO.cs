namespace Welritec.WE.Common.DTOs
{
    /// <summary>
    /// File bytes: a profile picture going up, or a file's Data coming down.
    /// </summary>
    public class FileModelDTO
    {
        public byte[] ProfilePicByteArray { get; set; }
        public byte[] Data { get; set; }
    }
}

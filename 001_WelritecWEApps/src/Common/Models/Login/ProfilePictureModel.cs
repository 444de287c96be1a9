/*
 * Carries a profile picture both as a file path, set through SetProperty, and as a plain
 * byte-array property; validation always returns null.
 */
using Welritec.WE.Common.Models;

namespace Welritec.WE.Apps.Common.Models.Login
{
    public class ProfilePictureModel : BaseModel
    {
        private string _photoPath;

        public string PhotoPath
        {
            get => _photoPath;
            set => SetProperty(ref _photoPath, value);
        }

        public byte[] ProfilePicByteArray { get; set; }
        public override string GetValidationErrors()
        {
            return null;
        }
    }
}

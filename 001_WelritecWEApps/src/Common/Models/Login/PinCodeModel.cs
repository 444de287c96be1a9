/*
 * Holds the pin entered for a mobile number and token, and accepts it only when it converts to an
 * integer from 100000 to 999999, that is a six-digit number whose first digit is not zero.
 */
using Welritec.WE.Common.Models;
using Welritec.WE.Common.Utils;

namespace Welritec.WE.Apps.Common.Models.Login
{
    public class PinCodeModel : BaseModel
    {
        private string _pinCode;

        public string Token { get; set; }

        public string MobileNumber { get; set; }

        public string PinCode
        {
            get => _pinCode;
            set => SetProperty(ref _pinCode, value);
        }

        public override string GetValidationErrors()
        {
            var pinNum = SafeConvert.ToInt32(PinCode);
            if (pinNum >= 100000 && pinNum <= 999999)
            {
                return string.Empty;
            }

            return "Provide six digit pin code.";
        }
    }
}

/*
 * Survey language choice stored in a byte; no member has value 0.
 */
namespace Welritec.WE.Common.Enums
{
    public enum SurveyLinguisticType : byte
    {
        Urdu = 1,
        English = 2
    }
}

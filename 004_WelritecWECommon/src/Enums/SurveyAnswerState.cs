/*
 * Byte answer states; Answered is 1 and Skipped 2, with no zero member.
 */
namespace Welritec.WE.Common.Enums
{
    public enum SurveyAnswerState : byte
    {
        Answered = 1,
        Skipped = 2,
    }
}

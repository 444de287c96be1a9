/*
 * Byte question kinds; Radio (3) and SingleSelect (5) both carry SingleChoice's bit 1.
 */
namespace Welritec.WE.Common.Enums
{
    public enum QuestionType : byte
    {
        Unknown = 0,
        SingleChoice = 1,
        Radio = 3,
        SingleSelect = 5,
        MultiSelect = 8,
        OpenTetx=16,
    }
}

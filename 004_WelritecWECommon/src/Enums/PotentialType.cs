/*
 * Byte potential kinds where bit 1 marks own votes and bit 2 family votes, e.g. 18 = 16 + 2.
 */
namespace Welritec.WE.Common.Enums
{
    public enum PotentialType : byte
    {
        Potential = 1,
        FamilyVoteOfPotential = 2,        
        PreviousMarked = 5,
        PreviousPolled = 9,
        FamilyVoteOfPreviousMarked = 18,
        FamilyVoteOfPreviousPolled = 34,
    }
}

/*
 * Relationship kinds stored as int flags. Each beneficiary programme adds Benificiary (1) to its
 * own power of two, e.g. HealthCards = 17. Member kinds add Member (2), e.g. TigerForce = 65538.
 * So the low bit tells the group.
 */
using System.ComponentModel.DataAnnotations;

namespace Welritec.WE.Common.Enums
{
    public enum RelationshipType : int
    {
        None = 0,
        Benificiary = 1,
        Member = 2,

        PreviousVote = 4,

        /// <summary>
        /// Display names supply readable labels where the identifier text differs from what should
        /// be shown.
        /// </summary>
        [Display(Name = "Health Cards")]
        HealthCards = 16 + Benificiary,
        [Display(Name = "Health Card Heads")]
        HealthCardHeads = 32 + Benificiary,
        [Display(Name = "Public Health")]
        PublicHealth = 64 + Benificiary,     
        [Display(Name = "Construction & Development")]
        ConstructionNDevelopment = 128 + Benificiary,

        Wapda = 256 + Benificiary,

        SNGPL = 512 + Benificiary,

        [Display(Name = "Water & Sewarage")]
        WaterAndSewarage = 1024 + Benificiary,
        Employment = 2048 + Benificiary,

        [Display(Name = "Youth Loan")]
        YouthLoan = 4096 + Benificiary,
        Housing = 8192 + Benificiary,

        [Display(Name = "Ehsaas Income")]
        EhsaasIncome = 16384 + Benificiary,

        PartyMember = 32768 + Member,
        TigerForce = 65536 + Member,

        /// <summary>
        /// PreviousVote (4) times a power of two, plus 4: PreviousMarked is 131076 and
        /// PreviousPolled 262148, both keeping bit 4.
        /// </summary>
        PreviousMarked = PreviousVote * 32768 + PreviousVote,
        PreviousPolled = PreviousVote * 65536 + PreviousVote,
    }
}

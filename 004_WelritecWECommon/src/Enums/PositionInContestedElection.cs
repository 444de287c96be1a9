/*
 * Election finishing place: Won is 1 through Lost 5; Unknown is 0.
 */
namespace Welritec.WE.Common.Enums
{
    public enum PositionInContestedElection
    {
        Unknown = 0,
        Won = 1,
        Runnerup = 2,
        Third = 3,
        Fourth = 4,
        Lost = 5
    }
}

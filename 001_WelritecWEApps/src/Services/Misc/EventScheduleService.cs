using System.Threading.Tasks;
using Welritec.WE.Apps;
using Welritec.WE.Apps.Common.Helpers.REST;
using Welritec.WE.Models;

namespace Welritec.WE.Services.Misc
{
    /// <summary>
    /// Posts what the new-member tab collects to the server.
    /// </summary>
    public class EventScheduleService
    {
        public static EventScheduleService Instance { get; } = new EventScheduleService();

        /// <summary>
        /// True when the server stored the member.
        /// </summary>
        public async Task<bool> PostNewMemberInformationAsync(NewMemberInfo info)
        {
            return await RestHelper.Post<bool>(Constants.Teams.POSTNEWMEMBERINFORMATION, info);
        }
    }
}

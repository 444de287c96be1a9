/*
 * Declares status enums for API results, background jobs and login wizard stages.
 */
namespace Welritec.WE.Apps
{
    public enum ApiSucessFailurStatus
    {
        Successfull,
        Failure
    }

    public enum JobStatus : byte
    {
        Waiting = 0,
        ToBeStarted = 1 << 3,
        Started = 1 << 4,
        /// <summary>
        /// 3 &lt;&lt; 3 is 24, which equals ToBeStarted (8) plus Started (16).
        /// </summary>
        Completed = 3 << 3,
        Failed = 1 << 5,
    }

    public enum LoginWizardStage : byte
    {
        PhoneVerification,
        PinVerification,
        UserNameSave,
        NASelectionSave
    }
}

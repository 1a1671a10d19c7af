namespace Jalrinix.DeviceManagement.FaultReviewing
{
    /// <summary>
    /// This class is created to display DeviceFaultReview and FaultEvaluation information as single object
    /// </summary>
    public class DeviceFaultReviewWithDetail
    {
        /// <summary>
        /// Plain holder. Both parts are set by the caller and this type never fills them.
        /// </summary>
        public DeviceFaultReview Review { get; set; }

        public FaultEvaluation Evaluation { get; set; }
    }
}

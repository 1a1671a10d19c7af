namespace Jalrinix.DeviceManagement.DeviceMainteabces
{
    /// <summary>
    /// 工单统计数据
    /// </summary>
    public class WorkOrderStatisticsData
    {
        /// <summary>
        /// 总工单数
        /// </summary>
        public int TotalCount { get; set; }
        /// <summary>
        /// 已完成工单数
        /// </summary>
        public int Completed { get; set; }
        /// <summary>
        /// 待执行工单数
        /// </summary>
        public int Pending { get; set; }
        /// <summary>
        /// 执行中工单数
        /// </summary>
        public int Processing { get; set; }
        /// <summary>
        /// 待审核工单数
        /// </summary>
        public int Auditing { get; set; }
        /// <summary>
        /// 已审核工单数
        /// </summary>
        public int Audited { get; set; }
        /// <summary>
        /// 延期完成工单数
        /// </summary>
        public int DeferredCompleted { get; set; }
        /// <summary>
        /// 逾期未完成工单数
        /// </summary>
        public int DeferredUnfinished { get; set; }
        /// <summary>
        /// 延期待执行工单数
        /// </summary>
        public int DeferredPending { get; set; }
    }

}

namespace Jalrinix.DeviceManagement.Auditing
{
    /// <summary>
    /// 审核结果本地事件数据
    /// </summary>
    /// <typeparam name="T">被审核的实体类型</typeparam>
    public class AuditResultEventData<T>
    {
        /// <summary>
        /// 被审核实体的类型全名
        /// </summary>
        public string EntityTypeName { get; set; }
    }
}

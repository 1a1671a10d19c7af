/*
 * Tracks one work order or task spawned by a fault evaluation: the evaluation it belongs to, the
 * related entity id, and the corresponding order's id, code, status and completion time.
 * Descriptive entity text is kept in the extra-properties dictionary under the key EntityInfo
 * instead of in a dedicated property. FaultEvaluation.AddFaultEvaluationExecution skips an
 * execution whose EntityId is already in its list, so EntityId serves as the uniqueness key within
 * one evaluation.
 */
using System;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.DeviceManagement.FaultReviewing
{
    /// <summary>
    /// 故障评估工单或者任务列表
    /// </summary>
    public class FaultEvaluationExecution : Entity<Guid> , IHasExtraProperties
    {
        /// <summary>
        /// 故障评估
        /// </summary>
        public virtual Guid FaultEvaluationId { get; set; }
        /// <summary>
        /// 设备
        /// </summary>
        public virtual Guid EntityId { get; set; }
        /// <summary>
        /// 设备信息
        /// </summary>
        public virtual FaultEvaluationExecution SetEntityInfo(string entityInfo) 
        {
            // Writes into ExtraProperties, which both constructors create; calling again replaces
            // the previous text under the same key.
            this.SetProperty("EntityInfo", entityInfo);
            return this;
        }
        /// <summary>
        /// 对应的工单Id
        /// </summary>
        public virtual string CorrespondOrderId { get; set; }
        /// <summary>
        /// 对应的工单编号
        /// </summary>
        public virtual string CorrespondOrderCode { get; set; }
        /// <summary>
        /// 对应的工单当前状态
        /// </summary>
        public virtual CorrespondOrderStatus? CorrespondOrderStatus { get; set; }
        /// <summary>
        /// 实际上的完成时间
        /// </summary>
        public virtual DateTime? CompleteDateTime { get; set; }
        /// <summary>
        /// All four values are replaced, so omitting completeDateTime sets it back to null even if
        /// a completion time was recorded earlier.
        /// </summary>
        public FaultEvaluationExecution Update(string correspondOrderId, string correspondOrderCode,
            CorrespondOrderStatus? correspondOrderStatus, DateTime? completeDateTime = null)
        {
            CorrespondOrderId = correspondOrderId;
            CorrespondOrderCode = correspondOrderCode;
            CorrespondOrderStatus = correspondOrderStatus;
            CompleteDateTime = completeDateTime;
            return this;
        }
        private FaultEvaluationExecution() 
        {
            ExtraProperties = new ExtraPropertyDictionary();
        }
        public FaultEvaluationExecution(Guid id, Guid faultEvaluationId, Guid entityId,
            string correspondOrderId, string correspondOrderCode, CorrespondOrderStatus? correspondOrderStatus) : base(id)
        {
            EntityId = entityId;
            FaultEvaluationId = faultEvaluationId;
            CorrespondOrderId = correspondOrderId;
            CorrespondOrderCode = correspondOrderCode;
            CorrespondOrderStatus = correspondOrderStatus;
            ExtraProperties = new ExtraPropertyDictionary();
        }

        public virtual ExtraPropertyDictionary ExtraProperties { get ; set ; }
    }
}

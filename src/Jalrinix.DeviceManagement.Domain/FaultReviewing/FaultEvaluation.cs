using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Volo.Abp.Domain.Entities.Auditing;

namespace Jalrinix.DeviceManagement.FaultReviewing
{
    /// <summary>
    /// 故障评估单，为了符合工单设计，所以在评估的时候可以有多项措施和输出
    /// </summary>
    [Volo.Abp.Auditing.Audited]
    public class FaultEvaluation:  FullAuditedAggregateRoot<Guid>
    {
        /// <summary>
        /// 故障评估关联的故障为，每一个复盘只有一个故障评估
        /// </summary>
        public virtual Guid FaultReviewId { get; private set; }
        /// <summary>
        /// 是否措施
        /// </summary>
        public virtual bool Measured { get; set; }
        /// <summary>
        /// 措施编号
        /// </summary>
        public virtual string? MeasureCode { get; set; }
        /// <summary>
        /// 措施输出类型
        /// </summary>
        public virtual MeasureOutPutType MeasureOutPutType { get; set; }
        /// <summary>
        /// 措施
        /// </summary>
        public virtual string? Measure { get; set; }
        /// <summary>
        /// 预期执行时间
        /// </summary>
        public virtual DateTime? ExpectedExecuteTime { get; set; }
        /// <summary>
        /// 故障评估执行列表
        /// </summary>
        public virtual ICollection<FaultEvaluationExecution> FaultEvaluationExecutions { get; set; }
        /// <summary>
        /// 添加执行工单或者任务
        /// </summary>
        /// <param name="faultEvaluationExecution"></param>
        /// <returns></returns>
        public virtual FaultEvaluation AddFaultEvaluationExecution(FaultEvaluationExecution faultEvaluationExecution)
        {
            // Executions are unique by EntityId. Adding one whose EntityId is already present is
            // silently ignored and the existing item keeps its values. The check sees only
            // executions already in the collection. This instance is returned either way.
            if (!FaultEvaluationExecutions.Any(x => x.EntityId == faultEvaluationExecution.EntityId))
            {
                FaultEvaluationExecutions.Add(faultEvaluationExecution);
            }
            
            return this;
        }

        /// <summary>
        /// 结果文本信息
        /// </summary>
        public virtual string ResultInfo { get; set; }

        /// <summary>
        /// 是否已 CC 收集
        /// </summary>
        public virtual bool CC { get; set; }
        /// <summary>
        /// CC 编号
        /// </summary>
        public virtual string? CCNumber { get; set; }
        /// <summary>
        /// CC 评审措施
        /// </summary>
        public virtual string? CCMeasure { get; set; }

        /// <summary>
        /// CC事件编号/措施编号
        /// </summary>
        public virtual string? CCMeasureNumber { get; set; }
        /// <summary>
        /// CC 评审完成情况
        /// </summary>
        public virtual CCCStatus CCCompletion { get; set; }
        /// <summary>
        /// CC 未按期完成原因
        /// </summary>
        public virtual string? CCReason { get; set; }
        /// <summary>
        /// 是否已 NC 收集
        /// </summary>
        public virtual bool NC { get; set; }
        /// <summary>
        /// NC 处理单编号
        /// </summary>
        public virtual string? NCNumber { get; set; }
        /// <summary>
        /// NC 处理单措施
        /// </summary>
        public virtual string? NCMeasure { get; set; }
        /// <summary>
        /// NC事件编号/措施编号
        /// </summary>
        public virtual string? NCMeasureNumber { get; set; }

        /// <summary>
        /// NC 处理完成情况
        /// </summary>
        public virtual CCCStatus NCCompletion { get; set; }
        /// <summary>
        /// NC 未按期完成原因
        /// </summary>
        public virtual string? NCReason { get; set; }
        /// <summary>
        /// 是否已 CAPA 收集
        /// </summary>
        public virtual bool CAPA { get; set; }
        /// <summary>
        /// CAPA 编号
        /// </summary>
        public virtual string? CAPANumber { get; set; }
        /// <summary>
        /// CAPA 措施
        /// </summary>
        public virtual string? CAPAMeasure { get; set; }
        /// <summary>
        /// CAPA事件编号/措施编号
        /// </summary>
        public virtual string? CAPAMeasureNumber { get; set; }
        /// <summary>
        /// CAPA 完成情况
        /// </summary>
        public virtual CCCStatus CAPACompletion { get; set; }
        /// <summary>
        /// CAPA 未按期完成原因
        /// </summary>
        public virtual string? CAPAReason { get; set; }
        /// <summary>
        /// FaultReviewId has a private setter, so the review link is fixed at creation. The
        /// executions list starts empty so AddFaultEvaluationExecution can always call Any and Add
        /// on it.
        /// </summary>
        public FaultEvaluation(Guid id,Guid faultReviewId) 
        {
            Id = id;
            FaultReviewId = faultReviewId;
            FaultEvaluationExecutions = new Collection<FaultEvaluationExecution>();
        }
        /// <summary>
        /// This also creates the list, so an evaluation built through this constructor never holds
        /// a null collection.
        /// </summary>
        private FaultEvaluation()
        {
            FaultEvaluationExecutions = new Collection<FaultEvaluationExecution>();
        }
    }
}

/*
 * Holds a device failure review whose source may be a work order or another record. It keeps
 * denormalized copies of device, order, failure, failure mode, cause and risk data so they can be
 * counted without joins. Each group of fields is written by its own chained setter, and the
 * constructor assigns DeviceId first and then reuses UpdateDevice and UpdateOrder. UpdateRpn
 * multiplies probability, severity and detection into RPN and also records the risk rank and any
 * supplied voucher texts. Setting a measure resets the failure-mode flag, and Review marks the
 * record as reviewed.
 */
using System;
using Volo.Abp.Auditing;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;
using Jalrinix.FailureModeManagement.FailureModes;
using Jalrinix.DeviceManagement.RiskRanks;

namespace Jalrinix.DeviceManagement.FaultReviewing
{
    /// <summary>
    /// 设备故障复盘，来源可以是工单，维保等
    /// </summary>
    [Audited]
    public class DeviceFaultReview : FullAuditedAggregateRoot<Guid>, IMultiTenant
    {
        /// <summary>
        /// 租户id
        /// </summary>
        public virtual Guid? TenantId { get; private set; }
        #region DeviceInfo：设备信息，冗余熟悉方便统计
        /// <summary>
        /// 设备id
        /// </summary>
        public virtual Guid DeviceId { get; private set; }
        /// <summary>
        /// 设备名称
        /// </summary>
        public virtual string DeviceName { get; private set; }
        /// <summary>
        /// 设备编号
        /// </summary>
        public virtual string DeviceCode { get; private set; }
        /// <summary>
        /// 设备位置
        /// </summary>
        public virtual string DevicePosition { get; private set; }
        /// <summary>
        /// 设备所属组织机构
        /// </summary>
        public virtual Guid? ManageOrganizationUnitId { get; private set; }
        /// <summary>
        /// 设备描述信息
        /// </summary>
        public virtual string DeviceDescription { get; private set; }
        /// <summary>
        /// 更新设备信息
        /// </summary>
        /// <param name="deviceId">资产id</param>
        /// <param name="deviceName">设备名称</param>
        /// <param name="deviceCode">设备code</param>
        /// <param name="devicePosition">设备所在位置</param>
        /// <param name="manageOrganizationUnitId">设备所属组织机构</param>
        /// <param name="deviceDescription">设备描述信息</param>
        /// <returns></returns>
        public virtual DeviceFaultReview UpdateDevice(Guid deviceId, string deviceName, string deviceCode, string? devicePosition = null,
            Guid? manageOrganizationUnitId = null,string? deviceDescription=null)
        {
            // The guard makes this a no-op for any other device id, so it refreshes the copied
            // details but never switches the review to a different device. Passing null for the
            // optional values clears them.
            if (DeviceId == deviceId)
            {
                DeviceName = deviceName;
                DeviceCode = deviceCode;
                DevicePosition = devicePosition;
                ManageOrganizationUnitId = manageOrganizationUnitId;
                DeviceDescription = deviceDescription;
            }
            return this;
        }
        #endregion

        #region OrderInfo：工单信息，冗余处理，方便统计
        /// <summary>
        /// 故障复盘来源工单ID
        /// </summary>
        public virtual Guid? OrderId { get; private set; }
        /// <summary>
        /// 故障复盘来源工单编号
        /// </summary>
        public virtual string OrderCode { get; private set; }
        /// <summary>
        /// 故障复盘来源工单标题
        /// </summary>
        public virtual string OrderTitle { get; private set; }
        /// <summary>
        /// Overwrites all three order values, so a null orderId detaches the order while the passed
        /// code and title are still stored.
        /// </summary>
        public virtual DeviceFaultReview UpdateOrder(Guid? orderId, string orderCode, string orderTitle)
        {
            OrderId = orderId;
            OrderCode = orderCode;
            OrderTitle = orderTitle;
            return this;
        }

        #endregion

        #region FaultReviewEntityInfo：复盘关联的工单或者维保数据，统一处理
        /// <summary>
        /// 工单或者维保的Id
        /// </summary>
        public virtual string EntityId { get; private set; }
        /// <summary>
        /// 工单或者维保的实体名称
        /// </summary>
        public virtual string EntityTypeName { get; private set; }
        /// <summary>
        /// 故障分类，移动到EntityInfo里面，视情况SaveChanged方法里面根据EntityTypeName做处理
        /// </summary>
        public virtual string FailureCategory { get; private set; }
        /// <summary>
        /// EntityId is a string, so the caller decides how the source entity's key is written; all
        /// three values are replaced together.
        /// </summary>
        public virtual DeviceFaultReview SetEntity(string entityId, string entityTypeName, string failureCategory)
        {
            EntityId = entityId;
            EntityTypeName = entityTypeName;
            FailureCategory = failureCategory;
            return this;
        }


        #endregion

        #region ApproachInfo：问题处理信息
        /// <summary>
        /// 应急处置
        /// </summary>
        public virtual string? ApproachPlans { get; private set; }
        /// <summary>
        /// 纠正预防措施
        /// </summary>
        public virtual string? ApproachMeasures { get; private set; }
        /// <summary>
        /// Both texts are replaced, so passing null clears a previously saved plan or measure.
        /// </summary>
        public virtual DeviceFaultReview SetApproach(
            string? approachPlans,
            string? approachMeasures)
        {
            ApproachPlans = approachPlans;
            ApproachMeasures = approachMeasures;
            return this;
        }
        #endregion

        #region FailureInfo：故障信息，FaultDescription统一维护到Fault上面
        /// <summary>
        /// 故障描述，直接获取故障信息
        /// </summary>
        public virtual string FaultDescription { get; private set; }
        /// <summary>
        /// 故障时间点
        /// </summary>
        public virtual DateTime? FailureTime { get; private set; }
        /// <summary>
        /// 更新故障时间点
        /// </summary>
        /// <param name="failureTime"></param>
        public virtual DeviceFaultReview SetFailureTime(DateTime? failureTime, string faultDescription)
        {
            // Time and description are set as a pair, so keeping one unchanged requires passing
            // its current value back.
            FailureTime = failureTime;
            FaultDescription = faultDescription;
            return this;
        }
        #endregion

        #region FailureModeInfo：故障模式信息
        /// <summary>
        /// 故障模式Id
        /// </summary>
        public virtual Guid? FailureModeId { get; set; }
        /// <summary>
        /// 故障模式code
        /// </summary>
        public virtual string FailureModeCode { get; private set; }
        /// <summary>
        /// 故障模式名称
        /// </summary>
        public virtual string FailureModeName { get; private set; }
        /// <summary>
        /// 故障模式描述
        /// </summary>
        public virtual string Description { get; private set; }
        public virtual DeviceFaultReview SetFailureMode(Guid? failureModeId, string failureModeCode, 
            string failureModeName,string description)
        {
            // Id, code, name and description are all overwritten together; FailureModeId also has
            // a public setter that can be written without this method.
            FailureModeId = failureModeId;
            FailureModeCode = failureModeCode;
            FailureModeName = failureModeName;
            Description = description;
            return this;
        }
        #endregion

        #region CauseInfo：故障原因信息
        /// <summary>
        /// 故障原因Id
        /// </summary>
        public virtual Guid? FailureReasonId { get; set; }
        /// <summary>
        /// 故障原因Code
        /// </summary>
        public virtual string FailureReasonCode { get; private set; }
        /// <summary>
        /// 故障原因
        /// </summary>
        public virtual string FailureReason { get; private set; }
        /// <summary>
        /// 故原因类型
        /// </summary>
        public virtual FailureReasonType ReasonType { get; private set; }
        public virtual DeviceFaultReview SetFailureReasonCode(Guid? failureReasonId, FailureReasonType failureReasonType, string failureReasonCode, string failureReason)
        {
            // The cause and its type are replaced together; a null failureReasonId is stored as
            // given.
            FailureReasonId = failureReasonId;
            ReasonType = failureReasonType;
            FailureReasonCode = failureReasonCode;
            FailureReason = failureReason;
            return this;
        }
        #endregion

        #region Measure：措施，移动到FaultEvaluation里面 
        /// <summary>
        /// String类型的措施测量
        /// </summary>
        public virtual string? Measure { get; private set; }
        public virtual DeviceFaultReview SetMeasure(string measure)
        {
            Measure = measure;
            // Any new measure resets IsAddedToFailureMode to false, so a record that was added to
            // failure modes must be added again after its measure changes.
            CanAddToFailureMode();
            return this;
        }

        #endregion

        #region IsAddedToFailureMode：是否添加故障模式
        /// <summary>
        /// 是否添加到故障模式
        /// </summary>
        public virtual bool? IsAddedToFailureMode { get; private set; }
        /// <summary>
        /// 措施评价：描述新保养模板是否添加
        /// </summary>
        /// <returns></returns>
        public virtual DeviceFaultReview CanAddToFailureMode()
        {
            // Sets the flag to false. Since the setter is private and the flag starts null, null
            // means neither this method nor AddToFailureMode has run on the record.
            IsAddedToFailureMode = false;
            return this;
        }
        /// <summary>
        /// 添加到故障模式
        /// </summary>
        /// <returns></returns>
        public virtual DeviceFaultReview AddToFailureMode()
        {
            // Marks the record as added; a later SetMeasure sets it back to false.
            IsAddedToFailureMode = true;
            return this;
        }
        #endregion

        #region RiskInfo：风险信息，本模块只能修改风险评分，
        /// <summary>
        /// 风险发生概率
        /// </summary>
        public virtual decimal Probability { get; private set; }
        /// <summary>
        /// Voucher texts accompany each score and are written only through UpdateVoucher.
        /// </summary>
        public virtual string? ProbabilityVoucher { get; private set; }
        /// <summary>
        /// 风险影响程度
        /// </summary>
        public virtual decimal Severity { get; private set; }
        public virtual string? SeverityVoucher { get; private set; }
        /// <summary>
        /// 风险控制措施
        /// </summary>
        public virtual decimal Detection { get; private set; }
        public virtual string? DetectionVoucher { get; private set; }
        /// <summary>
        /// 风险评分
        /// </summary>
        public virtual decimal RPN { get; private set; }
        /// <summary>
        /// Kept private so that RPN is recomputed only inside UpdateRpn. For example, probability
        /// 3, severity 4 and detection 2 give 24, and any factor left at its default of 0 gives 0.
        /// </summary>
        private DeviceFaultReview SetRPN()
        {
            RPN = Probability * Severity * Detection;
            return this;
        }
        /// <summary>
        /// 对应的风险评估分级ID
        /// </summary>
        public virtual Guid? RiskRankId { get; private set; }
        /// <summary>
        /// 对应的风险评估分级
        /// </summary>
        public virtual RiskRank? RiskRank { get; set; }
        public virtual DeviceFaultReview SetRiskRank(Guid? riskRankId)
        {
            RiskRankId = riskRankId;
            return this;
        }
        #endregion

        #region 传入显示风险评估信息和文案信息
        public virtual DeviceFaultReview UpdateRpn(Guid id, decimal probability = 0,
            string? probabilityVoucher = null,
            decimal severity = 0,
            string? severityVoucher = null,
            decimal detection = 0,
            string? detectionVoucher = null, 
            Guid? riskRankId = null
            )
        {
            // A mismatched id leaves scores, rank and vouchers unchanged. All three factors are
            // replaced, so any omitted factor falls back to 0 and RPN becomes 0.
            if(Id == id)
            {
                Probability = probability;
                Severity = severity;
                Detection = detection;
                SetRPN();
                // A null riskRankId clears the rank, because SetRiskRank stores whatever it is
                // given.
                SetRiskRank(riskRankId);
                return UpdateVoucher(id,probabilityVoucher,severityVoucher,detectionVoucher);
            }
            return this;
        }
        public virtual DeviceFaultReview UpdateVoucher(Guid id, 
            string? probabilityVoucher = null,
            string? severityVoucher = null,
            string? detectionVoucher = null)
        {
            if (Id == id)
            {
                // Only non-empty texts overwrite; null or an empty string keeps the saved voucher,
                // so a voucher cannot be cleared through this method.
                if (!probabilityVoucher.IsNullOrEmpty())
                {
                    ProbabilityVoucher = probabilityVoucher;
                }
                if (!severityVoucher.IsNullOrEmpty())
                {
                    SeverityVoucher = severityVoucher;
                }
                if (!detectionVoucher.IsNullOrEmpty())
                {
                    DetectionVoucher = detectionVoucher;
                }
            }

            return this;
        }
        #endregion 

        /// <summary>
        /// 审阅
        /// </summary>
        /// <returns></returns>
        public virtual DeviceFaultReview Review()
        {
            // Only sets the flag; no other field is checked or changed, and nothing on this type
            // sets it back to false.
            IsReviewed = true;
            return this;
        }

        /// <summary>
        /// 故障评估
        /// </summary>
        public virtual Guid? FaultEvaluationId { get; private set; }
        public virtual FaultEvaluation? FaultEvaluation { get; set; }
        /// <summary>
        /// Stores only the id; the FaultEvaluation navigation property is not touched here and must
        /// be assigned separately.
        /// </summary>
        public virtual DeviceFaultReview SetFaultEvaluationId(Guid? faultEvaluationId)
        {
            FaultEvaluationId = faultEvaluationId;
            return this;
        }
        /// <summary>
        /// Newly constructed records start as not reviewed (false) rather than null.
        /// </summary>
        public virtual bool? IsReviewed { get; private set; } = false;

        private DeviceFaultReview() { }

        public DeviceFaultReview(
            Guid id,
            Guid deviceId,
            string orderCode,
            string orderTitle,
            Guid? orderId = null,
            string? deviceName = null,
            string? deviceCode = null,
            string? devicePosition = null,
            Guid? manageOrganizationUnitId = null,
            string? deviceDescription = null,
            Guid? tenantId = null)
        {
            Id = id;
            // DeviceId must be assigned before UpdateDevice, whose guard compares against it;
            // otherwise DeviceId would still be empty and the device details would be skipped for
            // any non-empty deviceId.
            DeviceId = deviceId;
            TenantId = tenantId;
            UpdateDevice(deviceId, deviceName, deviceCode, devicePosition, manageOrganizationUnitId, deviceDescription);
            // Order data goes through UpdateOrder, so a null orderId is stored as passed, together
            // with the given code and title.
            UpdateOrder(orderId, orderCode, orderTitle);
        }
    }
}

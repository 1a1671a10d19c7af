/*
 * Defines three tenant-scoped aggregates. RiskAssessment is a named definition carrying a script
 * and an audit state. RiskAssessmentCalcResult and RiskAssessmentResult are result records: they
 * store a score for a business record together with ids and names of the assessment, the submitter
 * and the risk rank. The results copy names next to ids, so a later rename of the source does not
 * reach them unless a setter such as SetRiskLatitudeName is called. Only the tenant and most
 * identity fields are fixed after creation. Rank name and color stay publicly settable.
 */
using System;
using Jalrinix.DeviceManagement.Audits;
using Volo.Abp;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.RiskAssessments;

public class RiskAssessment : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    /// <summary>
    /// Reached only through reflection, such as by EF Core when materializing rows. Domain code
    /// uses the public constructor.
    /// </summary>
    private RiskAssessment() { }

    public RiskAssessment(Guid id,
        string name
        , string displayName
        , string script
        , string description = null
        , bool isSystem = false
        , Guid? tenantId = null
        ) : base(id)
    {
        // Throws ArgumentNullException for a null name. An empty string passes.
        Check.NotNull(name, nameof(name));

        Name = name;
        DisplayName = displayName;
        // A null or empty display name falls back to name. For example, name "R1" with displayName
        // "" gives DisplayName "R1".
        if (DisplayName.IsNullOrEmpty())
        {
            DisplayName= name;
        }
        Script = script;
        Description = description;
        IsSystem = isSystem;
        // AuditState is not set here and keeps the enum's default value.
        TenantId=tenantId;

    }

    /// <summary>
    /// Edits Name, DisplayName, Script and Description with the same null check and fallback as the
    /// constructor. IsSystem and TenantId are left unchanged.
    /// </summary>
    public virtual RiskAssessment Update(string name, string displayName
        , string script, string description)
    {
        Check.NotNull(name, nameof(name));

        Name = name;
        DisplayName = displayName;
        if (DisplayName.IsNullOrEmpty())
        {
            DisplayName = name;
        }
        Script = script;
        // Every edit puts the assessment back to Draft, whatever audit state it had before.
        AuditState=AuditState.Draft;
        Description = description;

        return this;
    }
    /// <summary>
    /// Besides Update, this is the only way to change AuditState, because its setter is private.
    /// </summary>
    public virtual RiskAssessment SetAuditState(AuditState auditState)
    {
        AuditState=auditState;

        return this;
    }
    /// <summary>
    /// 编码 唯一标识
    /// </summary>
    public virtual string Name { get; set; }

    /// <summary>
    /// 名称1
    /// </summary>   
    public virtual string DisplayName { get; set; }

    /// <summary>
    /// 脚本
    /// </summary>   
    public virtual string Script { get; set; }

    public virtual string Description { get; set; }

    /// <summary>
    /// 锁
    /// </summary>
    public virtual bool IsSystem { get; set; }

    public virtual Guid? TenantId { get; private set; }

    /// <summary>
    /// Changed only by Update, which resets it to Draft, or by SetAuditState.
    /// </summary>
    public virtual AuditState AuditState { get; private set; }
}

/// <summary>
/// One overall score of an assessment for a business record, identified by BusinessDataId and
/// BusinessTypeName, with the rank name and color chosen for that score. Nothing is validated;
/// every value is stored as given.
/// </summary>
public class RiskAssessmentCalcResult : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    private RiskAssessmentCalcResult() { }

    public RiskAssessmentCalcResult(Guid id,
        string businessDataId,
        string businessTypeName,
        Guid riskAssessmentId,
        string riskAssessmentName,
        decimal scope,
        Guid submiterId,
        string submiterName,
        string riskRankName,
        string riskRankColor,
        Guid? tenantId = null) : base(id)
    {
        BusinessDataId = businessDataId;
        BusinessTypeName = businessTypeName;
        RiskAssessmentId = riskAssessmentId;
        Scope = scope;
        RiskAssessmentName = riskAssessmentName;
        SubmiterId = submiterId;
        SubmiterName = submiterName;
        TenantId = tenantId;
        RiskRankColor = riskRankColor;
        RiskRankName = riskRankName;
    }

    /// <summary>
    /// Fixed at creation, like the assessment and submitter fields below.
    /// </summary>
    public virtual Guid? TenantId { get; private set; }
    /// <summary>
    /// 评价结果Id
    /// </summary>
    public virtual string BusinessDataId { get; set; }

    public virtual string BusinessTypeName { get; set; }

    /// <summary>
    /// 风险评估
    /// </summary>
    public virtual Guid RiskAssessmentId { get; private set; }

    /// <summary>
    /// 风险名称
    /// </summary>
    public virtual string RiskAssessmentName { get; private set; }

    /// <summary>
    /// 风险值 计算结果
    /// </summary>
    public virtual decimal Scope { get; private set; }

    /// <summary>
    /// 风险评级
    /// </summary>
    public virtual string RiskRankName { get; set; }
    /// <summary>
    /// 风险评级颜色
    /// </summary>
    public virtual string RiskRankColor { get; set; }
    public virtual Guid SubmiterId { get; private set; }

    public virtual string SubmiterName { get; private set; }
}

/// <summary>
/// One score for a single latitude of an assessment on a business record, with its rank name and
/// color. The latitude name is a copy that can be refreshed with SetRiskLatitudeName.
/// </summary>
public class RiskAssessmentResult : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    private RiskAssessmentResult() { }

    public RiskAssessmentResult(Guid id,
        Guid riskAssessmentId,
        string riskAssessmentName,
        Guid riskLatidudeId,
        string riskLatidudeName,
        decimal scope,
        Guid submiterId,
        string submiterName,
        string businessTypeName,
        string businessDataId,
        string riskRankName, string riskRankColor,
        string description = null,
        Guid? tenantId = null) : base(id)
    {
        RiskAssessmentId = riskAssessmentId;
        RiskAssessmentName = riskAssessmentName;
        RiskLatidudeId = riskLatidudeId;
        RiskLatidudeName = riskLatidudeName;
        Scope = scope;
        BusinessTypeName = businessTypeName;
        BusinessDataId = businessDataId;
        TenantId = tenantId;
        SubmiterId = submiterId;
        SubmiterName = submiterName;
        Description = description;
        RiskRankColor = riskRankColor;
        RiskRankName = riskRankName;
    }

    /// <summary>
    /// The only setter for a copied name on this record. It returns this so calls can be chained.
    /// </summary>
    public virtual RiskAssessmentResult SetRiskLatitudeName(string value)
    {
        RiskLatidudeName = value;
        return this;
    }

    public virtual string BusinessTypeName { get; private set; }
    /// <summary>
    /// 评价结果Id
    /// </summary>
    public virtual string BusinessDataId { get; private set; }

    /// <summary>
    /// 风险名称
    /// </summary>
    public virtual string RiskAssessmentName { get; private set; }

    /// <summary>
    /// 风险评估
    /// </summary>
    public virtual Guid RiskAssessmentId { get; private set; }

    /// <summary>
    /// 评估维度
    /// </summary>
    public virtual Guid RiskLatidudeId { get; private set; }

    /// <summary>
    /// 维度名称
    /// </summary>
    public virtual string RiskLatidudeName { get; private set; }

    public virtual string Description { get; private set; }

    /// <summary>
    /// 风险评级
    /// </summary>
    public virtual string RiskRankName { get; set; }
    /// <summary>
    /// 风险评级颜色
    /// </summary>
    public virtual string RiskRankColor { get; set; }

    /// <summary>
    /// 风险值 计算结果
    /// </summary>
    public virtual decimal Scope { get; private set; }

    public virtual Guid? TenantId { get; private set; }

    public virtual Guid SubmiterId { get; private set; }

    public virtual string SubmiterName { get; private set; }
}

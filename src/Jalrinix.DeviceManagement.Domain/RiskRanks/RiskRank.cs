/*
 * Models a tenant-scoped risk rank with a display color, acceptability, evaluation fields and a
 * single RiskRankScope that holds its value range. The scope is created through AddScopeSetting,
 * which also records its id in RiskRanScopeId. It is then edited in place through SetScopeSetting.
 */
using System;
using Volo.Abp;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.RiskRanks;

public class RiskRank : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    /// <summary>
    /// Reached only through reflection, such as by EF Core.
    /// </summary>
    private RiskRank()
    {
    }

    /// <summary>
    /// No value is checked. Id is assigned directly instead of through the base constructor, and
    /// the rank starts with no scope.
    /// </summary>
    public RiskRank(Guid id, string name, string color
        , string acceptabilityId = null, string acceptability = null
        , string measure = null, string mainteabceLevels = null, string evaluation = null, Guid? tenantId = null)
    {
        Id = id;
        Name = name;
        Color = color;
        AcceptabilityId = acceptabilityId;
        Acceptability = acceptability;
        Measure = measure;
        MainteabceLevels = mainteabceLevels;
        Evaluation= evaluation;
        TenantId = tenantId;
    }

    public virtual Guid? TenantId { get; set; }

    /// <summary>
    /// 名称
    /// </summary>
    public virtual string Name { get; set; }

    /// <summary>
    /// 风险等级颜色
    /// </summary>
    public virtual string Color { get; set; }

    #region 接受度
    /// <summary>
    /// 可接受度Id
    /// </summary>
    public virtual string AcceptabilityId { get; set; }

    /// <summary>
    /// 可接受度
    /// </summary>
    public virtual string Acceptability { get; set; }

    /// <summary>
    /// Sets the id and text of acceptability together, so they change as a pair.
    /// </summary>
    public virtual RiskRank SetAcceptability(string acceptabilityId, string acceptability)
    {
        AcceptabilityId = acceptabilityId;
        Acceptability = acceptability;
        return this;
    }
    #endregion

    #region 风险评估
    public virtual string Measure { get; set; }

    public virtual string MainteabceLevels { get; set; }
    public virtual string Evaluation { get; set; }

    /// <summary>
    /// Sets the evaluation and the maintenance levels together in one call.
    /// </summary>
    public virtual RiskRank SetEvaluation(string evaluation, string mainteabceLevels)
    {
        Evaluation = evaluation;
        MainteabceLevels = mainteabceLevels;
        return this;
    }
    #endregion

    #region RiskRankScope 风险范围
    /// <summary>
    /// Kept equal to RiskRankScope.Id by AddScopeSetting.
    /// </summary>
    public virtual Guid RiskRanScopeId { get; set; }

    public virtual RiskRankScope RiskRankScope { get; set; }

    /// <summary>
    /// 新增风险范围设置
    /// </summary>
    /// <param name="minValue"></param>
    /// <param name="minSymbol"></param>
    /// <param name="maxValue"></param>
    /// <param name="maxSymbol"></param>
    public virtual void AddScopeSetting(Guid id, decimal? minValue, string minSymbol, decimal? maxValue,
        string maxSymbol)
    {
        // Replaces any existing scope with a new entity under the given id; it does not update the
        // old one.
        RiskRankScope = new(id, minValue, minSymbol, maxValue, maxSymbol);
        RiskRanScopeId=id;
    }
    
    /// <summary>
    /// 更新风险范围设置
    /// </summary>
    /// <param name="minValue"></param>
    /// <param name="minSymbol"></param>
    /// <param name="maxValue"></param>
    /// <param name="maxSymbol"></param>
    public virtual void SetScopeSetting(decimal? minValue, string minSymbol, decimal? maxValue, string maxSymbol)
    {
        // Edits the current scope in place and keeps its id. This works only after
        // AddScopeSetting, or when RiskRankScope has been loaded, because otherwise it is null.
        RiskRankScope.Update(minValue, minSymbol, maxValue, maxSymbol);
    }
    #endregion
}

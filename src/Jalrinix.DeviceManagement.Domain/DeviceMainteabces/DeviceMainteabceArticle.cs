/*
 * Child entity linking one job type to one article, with the article title stored alongside. It
 * has no single Id; its identity is the pair returned by GetKeys.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.DeviceManagement.DeviceMainteabces;

/// <summary>
/// 作业项
/// </summary>
public class DeviceMainteabceArticle : Entity
{
    private DeviceMainteabceArticle()
    {
    }

    public DeviceMainteabceArticle(Guid deviceMainteabceId, Guid articleId, string articleTitle)
    {
        DeviceMainteabceId = deviceMainteabceId;
        ArticleId = articleId;
        ArticleTitle = articleTitle;
    }

    /// <summary>
    /// 作业类型ID
    /// </summary>
    public virtual Guid DeviceMainteabceId { get; private set; }

    /// <summary>
    /// 作业项ID
    /// </summary>
    public virtual Guid ArticleId { get; private set; }

    /// <summary>
    /// 作业项标题
    /// </summary>
    public virtual string ArticleTitle { get; private set; }

    public override object[] GetKeys()
    {
        // Composite key (DeviceMainteabceId, ArticleId), so an article can appear only once per
        // job type.
        return new object[] {DeviceMainteabceId, ArticleId};
    }
}

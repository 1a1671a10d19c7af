/*
 * Links one article to a work order and stores the article's id and title. The pair of order id
 * and article id forms this entity's composite key.
 */
using JetBrains.Annotations;
using System;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.DeviceManagement.DeviceMainteabces;

[UsedImplicitly]
public class DeviceMainteabceWorkOrderArticle : Entity
{
    private DeviceMainteabceWorkOrderArticle()
    {
        //加载使用
    }

    public DeviceMainteabceWorkOrderArticle(Guid orderId, Guid articleId, string articleTitle)
    {
        OrderId = orderId;
        ArticleId = articleId;
        ArticleTitle = articleTitle;
    }

    /// <summary>
    /// 工单标识
    /// </summary>
    public virtual Guid OrderId { get; private set; }

    /// <summary>
    /// 文档标识
    /// </summary>
    public virtual Guid ArticleId { get; private set; }

    /// <summary>
    /// 文档标题
    /// </summary>
    public virtual string ArticleTitle { get; private set; }


    public override object[] GetKeys()
    {
        // The composite key lists OrderId first and ArticleId second.
        return [OrderId, ArticleId];
    }
}

/*
 * Records one audit decision on a DeviceReview: which review, the AuditState result, the acting
 * user and an optional remark, while creation auditing supplies when it was made. The constructor
 * sets every value except DeviceMainteabceId, which stays null unless it is assigned afterwards.
 */
using Jalrinix.DeviceManagement.Audits;
using System;
using Volo.Abp.Domain.Entities.Auditing;

namespace Jalrinix.DeviceManagement.DeviceReviews
{
    public class DeviceReviewAuditLogging : CreationAuditedEntity<Guid>
    {
        private DeviceReviewAuditLogging() { }
        public DeviceReviewAuditLogging(
            Guid id,
            Guid deviceReviewId,
            AuditState result,
            Guid userId,
            string? userName = null,
            string? remark = null)
        {
            Id = id;
            DeviceReviewId = deviceReviewId;
            Result = result;
            UserId = userId;
            UserName = userName;
            Remark = remark;
        }
        public virtual string? Remark { get; set; }
        public virtual AuditState Result { get; set; }
        public virtual Guid DeviceReviewId { get; set; }
        /// <summary>
        /// 审核保养计划，此值才有意义
        /// </summary>
        public virtual Guid? DeviceMainteabceId { get; set; }
        public virtual Guid UserId { get; set; }
        public virtual string? UserName { get; set; }
    }
}

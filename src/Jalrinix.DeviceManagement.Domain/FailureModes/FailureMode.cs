/*
 * Describes a failure mode with a name, result text and code, attached to an outside object
 * through EntityTypeName and EntityId, within a tenant. The constructor and Update reject null for
 * the texts they set, while SetCode assigns whatever it receives. GetEntityId exposes the entity's
 * own Id as a string.
 */
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using System;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.FailureModes
{
    /// <summary>
    /// 故障模式表
    /// </summary>
    public class FailureMode : FullAuditedAggregateRoot<Guid>, IMultiTenant, IHasEntityId, IHasExtraEntityId
    {
        private FailureMode()
        {

        }

        /// <summary>
        /// Id is assigned directly rather than through a base constructor; name, result, code and
        /// both entity fields must be non-null, though empty strings pass.
        /// </summary>
        public FailureMode(Guid id,string name, string result,string code,string entityTypeName,string entityId,Guid? tenantId=null)
        {
            Id = id;
            Code = Check.NotNull(code, nameof(Code));
            Name = Check.NotNull(name, nameof(Name));
            Result = Check.NotNull(result, nameof(Result));
            EntityTypeName = Check.NotNull(entityTypeName, nameof(entityTypeName));
            EntityId = Check.NotNull(entityId, nameof(entityId));
            TenantId = tenantId;
        }
        /// <summary>
        /// Changes only the descriptive texts; EntityTypeName, EntityId and TenantId stay as they
        /// were at creation.
        /// </summary>
        public virtual FailureMode Update(string name, string code, string result)
        {
            Code = Check.NotNull(code, nameof(Code));
            Name = Check.NotNull(name, nameof(Name));
            Result = Check.NotNull(result, nameof(Result));
            return this;
        }
        /// <summary>
        /// 模式描述
        /// </summary>
        public virtual string Name { get; private set; }

        /// <summary>
        /// 故障或失效结果
        /// </summary>
        public virtual string Result { get; private set; }

        /// <summary>
        /// 编号
        /// </summary>
        public virtual string Code { get; private set; }

        public virtual FailureMode SetCode(string code)
        {
            Code = code;
            return this;
        }

        /// <summary>
        /// Returns Id as the usual 36-character hyphenated Guid string.
        /// </summary>
        public string GetEntityId()
        {
            return Id.ToString();
        }
        public virtual Guid? TenantId { get; private set; }

        //外部标识Id
        public string EntityId { get; private set; }
        //故障模式类型
        public string EntityTypeName { get; private set; }
    }
}

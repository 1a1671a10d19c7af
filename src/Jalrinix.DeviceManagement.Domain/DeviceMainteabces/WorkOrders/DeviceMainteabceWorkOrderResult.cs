/*
 * Records the outcome of one work-order list item for one tenant: result state, completion time,
 * remark, spare parts used, audit fields and extra properties. A new result starts with Pending
 * audit state. Both constructors create the spare-part and extra-property collections, so they
 * start non-null. Spare parts stay unique by name through AddOrUpdateSparePart, and the Set
 * methods return the instance for chaining.
 */
using Jalrinix.DeviceManagement.Audits;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.DeviceMainteabces
{
    public class DeviceMainteabceWorkOrderResult : FullAuditedEntity<Guid>, IMultiTenant, IHasExtraProperties
    {
        /// <summary>
        /// Private constructor still creates the collections, so instances built this way do not
        /// start with null SpareParts or ExtraProperties.
        /// </summary>
        private DeviceMainteabceWorkOrderResult() 
        {
            ExtraProperties = new ExtraPropertyDictionary();
            SpareParts = new Collection<DeviceMainteabceWorkOrderResultSparePart>();
        }
        public DeviceMainteabceWorkOrderResult(Guid id, Guid workOrderId, Guid listDataItemId,
            WorkOrderResultState resultState = WorkOrderResultState.Normal, string remark = null, Guid? tenantId = null) : base(id)
        {
            WorkOrderId = workOrderId;
            ListDataItemId = listDataItemId;
            ResultState = resultState;
            TenantId = tenantId;
            Remark = remark;
            AuditState = AuditState.Pending;
            ExtraProperties = new ExtraPropertyDictionary();
            SpareParts = new Collection<DeviceMainteabceWorkOrderResultSparePart>();
        }
        public virtual Guid? TenantId { get; private set; }
        public virtual Guid WorkOrderId { get; set; }
        public virtual Guid ListDataItemId { get; set; }
        /// <summary>
        /// Nullable in the type, but both the public constructor (default Normal) and
        /// SetResultState assign a concrete value.
        /// </summary>
        public virtual WorkOrderResultState? ResultState { get; private set; }
        public virtual DeviceMainteabceWorkOrderResult SetResultState(WorkOrderResultState resultState)
        {
            ResultState = resultState;
            return this;
        }
        /// <summary>
        /// Non-nullable, so until SetCompleteTime is called it holds default(DateTime), which is
        /// DateTime.MinValue.
        /// </summary>
        public virtual DateTime CompleteTime { get; private set; }
        public virtual DeviceMainteabceWorkOrderResult SetCompleteTime(DateTime completeTime)
        {
            CompleteTime = completeTime;
            return this;
        }
        public virtual string Remark { get; set; }
        public virtual ICollection<DeviceMainteabceWorkOrderResultSparePart> SpareParts { get; private set; }
        /// <summary>
        /// Upsert keyed by name. If no part has that name, a new part is linked to this result's
        /// Id. Otherwise the existing part gets the new code, specification, unit and count, and
        /// the count is replaced rather than added to. Example: adding "filter" with count 2 and
        /// then with count 3 leaves one "filter" with count 3.
        /// </summary>
        public virtual DeviceMainteabceWorkOrderResult AddOrUpdateSparePart(string name, string code, decimal count, string specification, string unit)
        {
            // String == is an ordinal, case-sensitive match, so "Filter" and "filter" are kept as
            // different parts.
            var sparePart = SpareParts.FirstOrDefault(x => x.Name == name);
            if (sparePart == null)
            {
                SpareParts.Add(new DeviceMainteabceWorkOrderResultSparePart(Id, name, code, count, specification, unit));
            }
            else
            {
                sparePart.Code = code;
                sparePart.Specification = specification;
                sparePart.Unit = unit;
                sparePart.Count = count;
            }
            return this;
        }
        public virtual DeviceMainteabceWorkOrderResult RemoveSparePart(string name)
        {
            // Removes every part with that name; if none matches, the collection is left as it
            // was.
            SpareParts.RemoveAll(x => x.Name == name);
            return this;
        }
        /// <summary>
        /// 审核状态
        /// </summary>
        public virtual AuditState AuditState { get; set; }
        /// <summary>
        /// 审核人
        /// </summary>
        public virtual Guid? Auditor { get; set; }
        /// <summary>
        /// 审核时间
        /// </summary>
        public virtual DateTime? AuditTime { get; set; }
        /// <summary>
        /// Sets audit state, auditor and time in one call so the three fields change together;
        /// passing null auditor or time clears those fields.
        /// </summary>
        public virtual DeviceMainteabceWorkOrderResult SetAuditState(AuditState auditState, Guid? auditor, DateTime? auditTime)
        {
            AuditState = auditState;
            Auditor = auditor;
            AuditTime = auditTime;
            return this;
        }
        /// <summary>
        /// 扩展字段
        /// </summary>
        public ExtraPropertyDictionary ExtraProperties { get; set; }
    }

}

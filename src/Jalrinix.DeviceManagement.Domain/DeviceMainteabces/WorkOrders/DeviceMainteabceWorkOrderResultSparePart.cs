/*
 * A spare part used in one work-order result, identified by a composite key of result id and name
 * instead of a single id.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.DeviceManagement.DeviceMainteabces
{
    public class DeviceMainteabceWorkOrderResultSparePart : Entity
    {
        private DeviceMainteabceWorkOrderResultSparePart()
        {
        }
        public DeviceMainteabceWorkOrderResultSparePart(Guid resultId, string name, string code, decimal count, string specification, string unit)
        {
            ResultId = resultId;
            Name = name;
            Code = code;
            Count = count;
            Specification = specification;
            Unit = unit;
        }
        public virtual string Name { get; set; }

        public virtual string Code { get; set; }

        public virtual decimal Count { get; set; }

        public virtual string Specification { get; set; }

        public virtual string Unit { get; set; }

        public virtual Guid ResultId { get; set; }

        /// <summary>
        /// Key (ResultId, Name): two parts with the same name under one result would collide, which
        /// is why AddOrUpdateSparePart updates by name.
        /// </summary>
        public override object[] GetKeys()
        {
            return new object[] { ResultId, Name };
        }
    }

}

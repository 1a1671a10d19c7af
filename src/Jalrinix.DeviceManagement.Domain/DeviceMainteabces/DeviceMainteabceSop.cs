/*
 * Links a maintenance plan to one item of an SOP list. The entity has no Id of its own and is
 * keyed by its three ids.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.DeviceMainteabces
{
    public class DeviceMainteabceSop : Entity
    {
        private DeviceMainteabceSop()
        {
        }

        public DeviceMainteabceSop(Guid deviceMainteabceId, Guid sopListId, Guid sopListItemId)
        {
            DeviceMainteabceId = deviceMainteabceId;
            SopListId = sopListId;
            SopListItemId = sopListItemId;
        }

        public virtual Guid DeviceMainteabceId { get; private set; }
        public virtual Guid SopListId { get; private set; }
        public virtual Guid SopListItemId { get; private set; }

        /// <summary>
        /// The key order is plan, list, item. Two links are the same entity only when all three
        /// match.
        /// </summary>
        public override object[] GetKeys()
        {
            return new object[] {DeviceMainteabceId, SopListId, SopListItemId};
        }
    }
}

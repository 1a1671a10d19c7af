/*
 * Links a teammate executor to a work order, storing both the user id and the display name, all
 * set only through the constructor.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.DeviceManagement.DeviceMainteabces
{
    public class DeviceMainteabceWorkOrderTeamworker : Entity
    {
        private DeviceMainteabceWorkOrderTeamworker()
        {
        }
        public DeviceMainteabceWorkOrderTeamworker(Guid workOrderId, Guid executor, string executorName)
        {
            WorkOrderId = workOrderId;
            Executor = executor;
            ExecutorName = executorName;
        }

        public virtual Guid WorkOrderId { get; private set; }

        public virtual Guid Executor { get; private set; }

        public virtual string ExecutorName { get; private set; }

        /// <summary>
        /// The key includes ExecutorName, so the same executor under a different name counts as a
        /// separate row.
        /// </summary>
        public override object[] GetKeys()
        {
            return new object[] { WorkOrderId, Executor, ExecutorName };
        }
    }
}

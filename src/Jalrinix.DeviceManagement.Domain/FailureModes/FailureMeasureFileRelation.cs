/*
 * Associates a file with a failure measure; the record has no id of its own and is identified by
 * the pair of ids.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.DeviceManagement.FailureModes
{
    /// <summary>
    /// 预防维修规程与维护分析文件之间的关系
    /// </summary>
    public class FailureMeasureFileRelation : Entity
    {
        private FailureMeasureFileRelation()
        {

        }

        /// <summary>
        /// Composite key in the order FileId, FailureMeasureId, so the pair, not either id alone,
        /// identifies one link.
        /// </summary>
        public override object[] GetKeys()
        {
            return new object[] { FileId, FailureMeasureId };
        }
        public FailureMeasureFileRelation(Guid fileId, Guid failureMeasureId)
        {
            FileId = fileId;
            FailureMeasureId = failureMeasureId;
        }

        /// <summary>
        /// 文件Id
        /// </summary>
        public virtual Guid FileId { get; private set; }

        /// <summary>
        /// 预防措施ID
        /// </summary>
        public virtual Guid FailureMeasureId { get; private set; }
    }
}

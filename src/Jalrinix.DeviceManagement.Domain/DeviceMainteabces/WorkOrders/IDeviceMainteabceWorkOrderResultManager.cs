using Jalrinix.AttachmentManagement.Attachments;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Jalrinix.DeviceManagement.DeviceMainteabces
{
    /// <summary>
    /// 工单作业项结果服务（附件）
    /// </summary>
    public interface IDeviceMainteabceWorkOrderResultManager
    {
        /// <summary>
        /// 关联已有附件
        /// </summary>
        Task AddAttachmentAsync(Guid resultId, Guid fileId);

        /// <summary>
        /// 创建并关联附件
        /// </summary>
        Task AddAttachmentAsync(Guid resultId, string fileToken, string fileName, string fileType, int fileSize);

        /// <summary>
        /// 获取结果的附件
        /// </summary>
        Task<List<Attachment>> GetAttachmentsAsync(Guid resultId);
    }
}

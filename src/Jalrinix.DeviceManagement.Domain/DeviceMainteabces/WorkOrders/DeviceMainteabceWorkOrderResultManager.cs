/*
 * Links uploaded files to a work-order result through the attachment manager and reads them back.
 * Each link is keyed by the result type's full name plus an entity id string built by GetEntityId.
 * Adding and reading have to use that same key format to find each other.
 */
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using Jalrinix.AttachmentManagement.Attachments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Services;
using Volo.Abp.Uow;

namespace Jalrinix.DeviceManagement.DeviceMainteabces
{
    public class DeviceMainteabceWorkOrderResultManager : DomainService, IDeviceMainteabceWorkOrderResultManager, ITransientDependency
    {
        private readonly IAttachmentManager _attachmentManager;
        public DeviceMainteabceWorkOrderResultManager(IAttachmentManager attachmentManager)
        {
            _attachmentManager = attachmentManager;
        }
        public async virtual Task AddAttachmentAsync(Guid resultId, Guid fileId)
        {
            await _attachmentManager.LinkEntityAsync(fileId, typeof(DeviceMainteabceWorkOrderResult).FullName, GetEntityId(resultId));
        }
        /// <summary>
        /// Creates the attachment record first, then links it through the other overload; the
        /// attribute runs both steps inside one ABP unit of work.
        /// </summary>
        [UnitOfWork]
        public async virtual Task AddAttachmentAsync(Guid resultId, string fileToken, string fileName, string fileType, int fileSize)
        {
            var attachment = await _attachmentManager.CreateAsync(fileToken, fileName, fileType, fileSize);
            await AddAttachmentAsync(resultId, attachment.Id);
        }
        public async Task<List<Attachment>> GetAttachmentsAsync(Guid resultId)
        {
            var attachments = await _attachmentManager.GetListByEntityAsync(typeof(DeviceMainteabceWorkOrderResult).FullName, GetEntityId(resultId));
            // Returns the File of each link entry, not the link entries themselves.
            return attachments.Select(x => x.File).ToList();
        }
        /// <summary>
        /// Builds a one-entry dictionary, WorkOrderResultId mapped to the result id, and turns it
        /// into the key string with the GetString extension.
        /// </summary>
        private string GetEntityId(Guid resultId)
        {
            return new Dictionary<string, string> { { "WorkOrderResultId", resultId.ToString() } }.GetString();
        }
    }
}

// Stand-in for Jalrinix.AttachmentManagement (the maker's attachment module): creating files and linking them to entities, written from its callers in src/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Guids;

namespace Jalrinix.AttachmentManagement.Attachments
{
    public interface IAttachmentManager
    {
        Task<Attachment> CreateAsync(string fileToken, string fileName, string fileType, int fileSize);
        Task LinkEntityAsync(Guid fileId, string entityTypeName, string entityId);
        Task<List<AttachmentLink>> GetListByEntityAsync(string entityTypeName, string entityId);
    }

    public class AttachmentManager : IAttachmentManager, ITransientDependency
    {
        private readonly IAttachmentRepository _attachments;
        private readonly IAttachmentLinkRepository _links;
        private readonly IGuidGenerator _guidGenerator;

        public AttachmentManager(IAttachmentRepository attachments, IAttachmentLinkRepository links, IGuidGenerator guidGenerator)
        {
            _attachments = attachments;
            _links = links;
            _guidGenerator = guidGenerator;
        }

        public async Task<Attachment> CreateAsync(string fileToken, string fileName, string fileType, int fileSize)
        {
            var attachment = new Attachment(_guidGenerator.Create(), fileToken, fileName, fileType, fileSize);
            return await _attachments.InsertAsync(attachment);
        }

        public async Task LinkEntityAsync(Guid fileId, string entityTypeName, string entityId)
        {
            var existing = await _links.GetListAsync(x =>
                x.FileId == fileId && x.EntityTypeName == entityTypeName && x.EntityId == entityId);
            if (existing.Any())
            {
                return;
            }

            await _links.InsertAsync(new AttachmentLink(_guidGenerator.Create(), fileId, entityTypeName, entityId));
        }

        public async Task<List<AttachmentLink>> GetListByEntityAsync(string entityTypeName, string entityId)
        {
            var links = await _links.GetListAsync(x => x.EntityTypeName == entityTypeName && x.EntityId == entityId);
            foreach (var link in links)
            {
                link.File = await _attachments.FindAsync(link.FileId);
            }

            return links;
        }
    }
}

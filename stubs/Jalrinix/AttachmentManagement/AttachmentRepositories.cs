// Stand-in for Jalrinix.AttachmentManagement (the maker's attachment module): repositories, written from their callers in src/.
using System;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.AttachmentManagement.Attachments
{
    public interface IAttachmentRepository : IRepository<Attachment, Guid>
    {
    }

    public interface IAttachmentLinkRepository : IRepository<AttachmentLink, Guid>
    {
    }

    public class AttachmentRepository : MemoryDbRepository<Attachment, Guid>, IAttachmentRepository
    {
    }

    public class AttachmentLinkRepository : MemoryDbRepository<AttachmentLink, Guid>, IAttachmentLinkRepository
    {
    }
}

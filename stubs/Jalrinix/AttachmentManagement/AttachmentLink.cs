// Stand-in for Jalrinix.AttachmentManagement (the maker's attachment module): the link of a file to an entity, written from its callers in src/.
using System;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.AttachmentManagement.Attachments
{
    public class AttachmentLink : Entity<Guid>
    {
        public AttachmentLink(Guid id, Guid fileId, string entityTypeName, string entityId) : base(id)
        {
            FileId = fileId;
            EntityTypeName = entityTypeName;
            EntityId = entityId;
        }

        public Guid FileId { get; private set; }
        public string EntityTypeName { get; private set; }
        public string EntityId { get; private set; }

        // Filled by the manager when it lists the links.
        public Attachment File { get; set; }
    }
}

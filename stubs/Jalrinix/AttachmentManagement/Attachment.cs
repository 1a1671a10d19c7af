// Stand-in for Jalrinix.AttachmentManagement (the maker's attachment module): a stored file, written from its callers in src/.
using System;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.AttachmentManagement.Attachments
{
    public class Attachment : AggregateRoot<Guid>
    {
        public Attachment(Guid id, string fileToken, string fileName, string fileType, int fileSize) : base(id)
        {
            FileToken = fileToken;
            FileName = fileName;
            FileType = fileType;
            FileSize = fileSize;
        }

        public string FileToken { get; private set; }
        public string FileName { get; private set; }
        public string FileType { get; private set; }
        public int FileSize { get; private set; }
    }
}

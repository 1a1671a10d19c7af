// Stand-in for Jalrinix.AbpExtensions.Core (the maker's ABP extensions): entity-id interfaces and DTO, written from their callers in src/.
namespace Jalrinix.AbpExtensions.Core.EntityExtensions
{
    public interface IHasExtraEntityId
    {
        string GetEntityId();
    }

    public interface IHasEntityId
    {
        string EntityTypeName { get; }
        string EntityId { get; }
    }

    public class EntityTypeDto
    {
        public EntityTypeDto(string entityTypeName, string entityId)
        {
            EntityTypeName = entityTypeName;
            EntityId = entityId;
        }

        public string EntityTypeName { get; }
        public string EntityId { get; }
    }
}

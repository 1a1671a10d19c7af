/*
 * Translates between the FailureObject enum and the type name and id pair stored on failure modes.
 * GetFailureObject maps a stored type name back to an enum value. SetEntityType builds the pair
 * for a chosen object, loading the product tree or product template when that object's entity id
 * must come from the entity.
 */
using System;
using System.Threading.Tasks;
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using Jalrinix.DeviceManagement.Products;
using Jalrinix.DeviceManagement.ProductTemplates;
using Volo.Abp.DependencyInjection;

namespace Jalrinix.DeviceManagement.FailureModes
{
    public class FailureModeEntityTypeHelper : ITransientDependency
    {
        protected const string AssetEntityTypeName = "AM.AssetManager.Asset";
        protected const string AssetModelEntityTypeName = "RootModel.Model.ModelInstance";
        private readonly IProductTreeTemplateRepository _productTreeTemplateRepository;
        private readonly IProductTreeRepository _productTreeRepository;

        public FailureModeEntityTypeHelper(IProductTreeTemplateRepository productTreeTemplates, IProductTreeRepository productTrees)
        {
            _productTreeTemplateRepository = productTreeTemplates;
            _productTreeRepository = productTrees;
        }
        /// <summary>
        /// Names that match none of the three checks, including null and the asset type name
        /// itself, fall through to Asset.
        /// </summary>
        public static FailureObject GetFailureObject(string entityTypeName)
        {
            if (entityTypeName == ProductTree.ExtendPropertyBusinessType)
            {
                return FailureObject.Device;
            }

            if (entityTypeName == ProductTemplate.FullTypeName)
            {
                return FailureObject.Product;
            }

            if (entityTypeName == AssetModelEntityTypeName)
            {
                return FailureObject.AssetModel;
            }
            return FailureObject.Asset;
        }
        /// <summary>
        /// For assets and asset models the entity id is the Guid string; for devices and products
        /// it comes from the loaded entity.
        /// </summary>
        public async Task<EntityTypeDto> SetEntityType(FailureObject failureObject, Guid failureObjectId)
        {
            var entityTypeName = "";

            var entityId = failureObjectId.ToString();

            switch (failureObject)
            {
                case FailureObject.Device:

                    entityTypeName = ProductTree.ExtendPropertyBusinessType;

                    var productTree = await _productTreeRepository.FindAsync(failureObjectId);
                    // If no tree has this id, the entity id becomes null rather than falling back
                    // to the Guid string.
                    entityId = productTree?.GetEntityId();
                    break;
                case FailureObject.Asset:

                    entityTypeName = AssetEntityTypeName;
                    break;
                case FailureObject.AssetModel:

                    entityTypeName = AssetModelEntityTypeName;
                    break;
                case FailureObject.Product:
                // Enum values not listed above land here and are treated as products.
                default:

                    entityTypeName = ProductTemplate.FullTypeName;
                    var productTemplate = await _productTreeTemplateRepository.FindAsync(failureObjectId);
                    // Unlike the device case, a missing template keeps the Guid string as the
                    // entity id.
                    if (productTemplate != null)
                    {
                        entityId = productTemplate.GetEntityId();
                    }
                    break;
            }
            return new EntityTypeDto(entityTypeName, entityId);
        }
    }
}

/*
 * Keeps a product in step with its tree node. After a ProductTree update event it finds the
 * product whose TreeId is the node's Id and copies the node's position number, manufacturer and
 * category onto it, keeping the product's own name, version and number.
 */
using Jalrinix.DeviceManagement.ProductTemplates;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities.Events;
using Volo.Abp.EventBus;
using Volo.Abp.Uow;

namespace Jalrinix.DeviceManagement.Products
{
    public  class ProductTreeLocalEventHandler : ILocalEventHandler<EntityUpdatedEventData<ProductTree>>, ITransientDependency
    {
        private readonly IProductRepository _productRepository;
        public ProductTreeLocalEventHandler(IProductRepository products)
        {
            _productRepository = products;
        }
        /// <summary>
        /// Runs the lookup and the save inside one unit of work; with no matching product the event
        /// is ignored.
        /// </summary>
        [UnitOfWork]
        public async Task HandleEventAsync(EntityUpdatedEventData<ProductTree> eventData)
        {
            var product = await _productRepository.FindAsync(x=>x.TreeId.HasValue && x.TreeId.Value == eventData.Entity.Id);
            if (product != null)
            {
                product.Update(product.Id, product.ProductName, product.ProductVersion, product.ProductNumber,
                    eventData.Entity.PositionNumber, eventData.Entity.ManufacturerId, eventData.Entity.ProductCategoryId);
                await _productRepository.UpdateAsync(product);
            }
        }
    }
}

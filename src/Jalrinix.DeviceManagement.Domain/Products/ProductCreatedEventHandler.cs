/*
 * Keeps a template's InstanceCount in step with the products created from it. When a Product is
 * created with a ProductTemplateId, the handler loads that template, adds one to its count and
 * saves it at once inside a unit of work. A product without a template id, or whose template is
 * not found, changes nothing.
 */
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.ProductTemplates;
using Microsoft.Extensions.Logging;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities.Events;
using Volo.Abp.EventBus;
using Volo.Abp.Uow;

namespace Jalrinix.DeviceManagement.Products;

public class ProductCreatedEventHandler : ILocalEventHandler<EntityCreatedEventData<Product>>, ITransientDependency
{
    private readonly IProductTemplateRepository _productTemplates;


    public ProductCreatedEventHandler(IProductTemplateRepository productTemplates)
    {
        _productTemplates = productTemplates;
    }


    [UnitOfWork]
    public virtual async Task HandleEventAsync(EntityCreatedEventData<Product> eventData)
    {
        if (eventData.Entity.ProductTemplateId.HasValue)
        {
            var productTemplate = await _productTemplates.FindAsync(eventData.Entity.ProductTemplateId.Value);
            if (productTemplate != null)
            {
                productTemplate.InstanceCount++;
                await _productTemplates.UpdateAsync(productTemplate, true);
            }
        }
    }
}

/*
 * Passes an update state to every product created from the product template at the root of a
 * template tree. ProductUpdateCodeAsync climbs from the given template to its root and finds the
 * product template linked to that root. It then calls AddUpdateCode on each product of that
 * template and saves each one.
 */
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.ProductTemplates;
using Volo.Abp.Domain.Services;
using Volo.Abp.DependencyInjection;

namespace Jalrinix.DeviceManagement.Products
{
    public class ProductManager : DomainService, IProductManager
    {
        private readonly IProductTreeTemplateRepository _productTreeTemplates;
        private readonly IProductRepository _products;
        private readonly IProductTemplateRepository _productTemplates;
        public ProductManager(IProductTreeTemplateRepository productTreeTemplates,
            IProductRepository products, IProductTemplateRepository productTemplates)
        {
            _productTreeTemplates = productTreeTemplates;
            _products = products;
            _productTemplates = productTemplates;
        }

        public async Task ProductUpdateCodeAsync(Guid parentId, ProductUpdateState productUpdateState)
        {
            // The product template is looked up by the top template's id, not the given node's, so
            // the walk to the root must come first.
            var topProductTreeTemplate = await GetTopProductTreeTemplateAsync(parentId);
            var productTemplate = await _productTemplates.FindAsync(t => t.ProductTreeTemplateId == topProductTreeTemplate.Id);
            // With no product template for the root, nothing is changed.
            if (productTemplate != null)
            {
                var products = await _products.GetListAllByTemplateIdAsync(productTemplate.Id);
                foreach (var product in products)
                {
                    product.AddUpdateCode(productUpdateState);
                    await _products.UpdateAsync(product);
                }
            }
        }
        private async Task<ProductTreeTemplate> GetTopProductTreeTemplateAsync(Guid parentId)
        {
        	// GetAsync throws when the id is not found. Example: C whose parent is B, B whose
        	// parent is A, A with no parent returns A after three lookups.
        	var template = await _productTreeTemplates.GetAsync(parentId);
            if (template.ParentId != null)
            {
                template = await GetTopProductTreeTemplateAsync(template.ParentId.Value);
            }
            return template;
        }
    }
}

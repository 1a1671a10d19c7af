/*
 * Turns a template's nodes into real product trees and, for a whole template, into a product. Both
 * public methods load template nodes from the tree-template repository and pass them to
 * CreateProductTreesFromTemplate. That method creates one tree per node, rebuilds the parent links
 * among the copies, saves them all and returns them. CopySubTreesAsync hangs the copied root under
 * an existing tree, while CopyToProductAsync leaves it parentless, turns it into a Product and
 * inserts that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.Products;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Services;

namespace Jalrinix.DeviceManagement.ProductTemplates;

public class ProductTemplateManager : DomainService, IProductTemplateManager, ITransientDependency
{
    private readonly IProductTemplateRepository _productTemplateRepository;
    private readonly IProductTreeTemplateRepository _productTreeTemplateRepository;
    private readonly IProductTreeRepository _productTreeRepository;
    private readonly IProductRepository _productRepository;
    private readonly IProductTreeManager _productTreeManager;

    public ProductTemplateManager(IProductTemplateRepository productTemplates,
        IProductTreeTemplateRepository productTreeTemplates, IProductTreeRepository productTrees,
        IProductRepository products, IProductTreeManager productTreeManager)
    {
        _productTemplateRepository = productTemplates;
        _productTreeTemplateRepository = productTreeTemplates;
        _productTreeRepository = productTrees;
        _productRepository = products;
        _productTreeManager = productTreeManager;
    }

    /// <summary>
    /// 复制子树
    /// </summary>
    /// <param name="productTreeTemplateId"></param>
    /// <param name="targetProductTreeId"></param>
    /// <returns></returns>
    public async Task<List<ProductTree>> CopySubTreesAsync(Guid productTreeTemplateId, Guid targetProductTreeId)
    {
        // 查找该产品区关联的产品模板
        var productTemplate = await _productTreeTemplateRepository.FindProductTemplateAsync(productTreeTemplateId);
        var productTreeTemplates =
            await _productTreeTemplateRepository.GetWithChildrenAsync(productTreeTemplateId, true);
        // The copies take product name, number and version from the template looked up above, and
        // the copied root is placed under targetProductTreeId.
        return await CreateProductTreesFromTemplate(productTemplate, productTreeTemplates, targetProductTreeId);
    }


    public async Task<Product> CopyToProductAsync(ProductTemplate productTemplate, string productName = null)
    {
        var productTreeTemplates =
            await _productTreeTemplateRepository.GetWithChildrenAsync(productTemplate.ProductTreeTemplateId, true);
        // Sorting by SortNum fixes the order in which codes are generated and the order of the
        // copies. It also decides which parentless copy is found first and becomes the product.
        productTreeTemplates = productTreeTemplates.OrderBy(x => x.SortNum).ToList();
        var productTree = (await CreateProductTreesFromTemplate(productTemplate, productTreeTemplates)).FirstOrDefault(
            x => x.ParentId.HasValue == false).ToProduct(GuidGenerator.Create());
        productTree.SetProductTemplateId(productTemplate.Id);
        // A given productName wins; null falls back to the template's own name.
        productTree.SetProductName(productName ?? productTemplate.ProductName);
        // ProductTemplateId is set before the insert, so the created-entity handler can count this
        // product against its template.
        productTree = await _productRepository.InsertAsync(productTree, true);
        return productTree;
    }

    /// <summary>
    /// 通过产品树类别模板创建产品树
    /// </summary>
    /// <param name="productTreeTemplates"></param>
    private async Task<List<ProductTree>> CreateProductTreesFromTemplate(ProductTemplate productTemplate,
        List<ProductTreeTemplate> productTreeTemplates, Guid? targetParentTreeId = default)
    {
        var trees = new List<ProductTree>();
        foreach (var productTreeTemplate in productTreeTemplates)
        {
            var code = await _productTreeManager.GenerateCodeAsync();
            var tree = ProductTree.FromTemplate(GuidGenerator.Create(), code, productTreeTemplate);
            tree.SetProduct(productTemplate.ProductName, productTemplate.ProductNumber, productTemplate.ProductVersion);
            trees.Add(tree);
        }

        // Linking runs as a second pass so that every copy already exists, whatever order the
        // templates arrive in. Example: templates A (no parent) and B (parent A) give copies a and
        // b, and b's ParentId becomes a.Id. If B's parent template is absent from the list,
        // parentTree is null and b gets a null ParentId.
        foreach (var productTreeTemplate in productTreeTemplates)
        {
            if (productTreeTemplate.ParentId.HasValue)
            {
                var childTrees = trees.Where(x => x.FromProductTreeId == productTreeTemplate.Id).ToList();
                var parentTree = trees.FirstOrDefault(x => x.FromProductTreeId == productTreeTemplate.ParentId.Value);
                childTrees.ForEach(x => x.SetParentId(parentTree?.Id));
            }
        }

        // The root is the first copy still without a parent after linking. With a target it is
        // moved under that tree; without one it stays a root.
        var root = trees.FirstOrDefault(x => x.ParentId.HasValue == false);
        if (targetParentTreeId.HasValue)
        {
            root.SetParentId(targetParentTreeId);
        }

        await _productTreeRepository.InsertManyAsync(trees, true);
        return trees;
    }
}

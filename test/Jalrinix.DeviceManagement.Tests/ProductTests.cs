/*
 * Checks how product-tree templates become product trees and products, how update codes are kept
 * on a product, and how tree edits, conversions and filter specifications behave. The copy tests
 * build their data through TemplateAsync, call a manager resolved with Get, then read results back
 * through the repositories. They match each copy to its template node by the source id the copy
 * records. The count assertions rely on the store holding only what the test itself inserted.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.Products;
using Jalrinix.DeviceManagement.ProductTemplates;
using Xunit;

namespace Jalrinix.DeviceManagement.Tests;

public class ProductTests : DeviceManagementTestBase
{
    /// <summary>Template tree 整机 → (泵组 → 电机, 阀组), beside an unrelated root.</summary>
    private async Task<(ProductTemplate Template, ProductTreeTemplate[] Nodes)> TemplateAsync()
    {
        // The returned array is ordered root, 泵组, 电机, 阀组, so tests use nodes[0] for the root,
        // nodes[1] for the inner node and nodes[2] for its leaf; sort values 1 to 4 follow that
        // order.
        var root = Node("整机", null, 1);
        var pumps = Node("泵组", root.Id, 2);
        var nodes = new[] { root, pumps, Node("电机", pumps.Id, 3), Node("阀组", root.Id, 4) };
        // The extra parentless node 其它 is stored but left out of the returned array, so a copy
        // that also took nodes outside the template's root would fail the key comparison in
        // CopiesATemplateToAProduct.
        await Get<IProductTreeTemplateRepository>().InsertManyAsync(nodes.Append(Node("其它", null, 5)));
        // The template points at root.Id as its tree, and its name 泵 and number P-1 are what every
        // copied tree is expected to carry.
        var template = new ProductTemplate(Guid.NewGuid(), "泵", "P-1", "V1", "POS", root.Id);
        await Get<IProductTemplateRepository>().InsertAsync(template);
        return (template, nodes);
    }

    /// <summary>
    /// Only name, parent and sort value differ between nodes; the sort value also builds the
    /// distinct text "T" + sort, while every other field is fixed.
    /// </summary>
    private static ProductTreeTemplate Node(string name, Guid? parentId, int sort)
        => new(Guid.NewGuid(), name, "输送", "POS", 1, "设备", "机械", "要求", "T" + sort, sort, parentId);

    [Fact]
    public async Task CopiesATemplateToAProduct()
    {
        var (template, nodes) = await TemplateAsync();

        var product = await Get<IProductTemplateManager>().CopyToProductAsync(template, "1号泵");

        // Keying by FromProductTreeId maps each template node to its copy; .Value throws if a copy
        // lacks its source id and ToDictionary throws if two copies share one, so with the next
        // assertion each template node must be copied exactly once.
        var trees = (await Get<IProductTreeRepository>().GetListAsync()).ToDictionary(t => t.FromProductTreeId.Value);
        Assert.Equal(nodes.Select(n => n.Id).OrderBy(x => x), trees.Keys.OrderBy(x => x));
        // Parents are remapped to the copies: following nodes, the root copy has no parent, 泵组 and
        // 阀组 hang under the root's copy and 电机 under 泵组's copy.
        Assert.Equal(new Guid?[] { null, trees[nodes[0].Id].Id, trees[nodes[1].Id].Id, trees[nodes[0].Id].Id }, nodes.Select(n => trees[n.Id].ParentId));
        // Every copy must get a non-empty code, and no two of the four may share one.
        Assert.Equal(4, trees.Values.Select(t => t.Code).Where(c => !string.IsNullOrEmpty(c)).Distinct().Count());
        Assert.All(trees.Values, t => Assert.Equal(("泵", "P-1"), (t.ProductName, t.ProductNumber)));
        var stored = await Get<IProductRepository>().GetAsync(product.Id);
        // The product takes the given name, records its template and points at the copy of the
        // template's root.
        Assert.Equal(("1号泵", template.Id, trees[nodes[0].Id].Id), (stored.ProductName, stored.ProductTemplateId, stored.TreeId));
        // The single copy is counted on the template.
        Assert.Equal(1, (await Get<IProductTemplateRepository>().GetAsync(template.Id)).InstanceCount);
    }

    [Fact]
    public async Task CopyingAgainNamesTheProductAfterTheTemplateAndCountsBoth()
    {
        var (template, _) = await TemplateAsync();
        var manager = Get<IProductTemplateManager>();

        await manager.CopyToProductAsync(template, "1号泵");
        // Called without a name, the second copy is expected to take the template's name 泵.
        var second = await manager.CopyToProductAsync(template);

        Assert.Equal("泵", second.ProductName);
        Assert.Equal(2, (await Get<IProductRepository>().GetListAllByTemplateIdAsync(template.Id)).Count);
        // Eight trees is four per copy, so neither the template nodes, kept in their own
        // repository, nor the unrelated root add to this count.
        Assert.Equal(8, (await Get<IProductTreeRepository>().GetListAsync()).Count);
        Assert.Equal(2, (await Get<IProductTemplateRepository>().GetAsync(template.Id)).InstanceCount);
    }

    [Fact]
    public async Task CopiesATemplateSubtreeUnderATarget()
    {
        var (_, nodes) = await TemplateAsync();
        // A parentless product tree to copy under; it is the third tree counted at the end.
        var target = await Get<IProductTreeRepository>().InsertAsync(new ProductTree(Guid.NewGuid(), "C0", "目标", "系统", "机械", null));

        // Copying from nodes[1] takes 泵组 and its child 电机, but not the root or its sibling 阀组.
        var copied = (await Get<IProductTemplateManager>().CopySubTreesAsync(nodes[1].Id, target.Id)).ToDictionary(t => t.FromProductTreeId.Value);

        Assert.Equal(2, copied.Count);
        // The subtree's top copy is re-parented onto the target, while the child points at its
        // parent's copy.
        Assert.Equal(target.Id, copied[nodes[1].Id].ParentId);
        Assert.Equal(copied[nodes[1].Id].Id, copied[nodes[2].Id].ParentId);
        // Though only a subtree was copied, each copy carries the product name of the template
        // whose tree contains it.
        Assert.All(copied.Values, t => Assert.Equal("泵", t.ProductName));
        Assert.Equal(2, copied.Values.Select(t => t.Code).Where(c => !string.IsNullOrEmpty(c)).Distinct().Count());
        Assert.Equal(3, (await Get<IProductTreeRepository>().GetListAsync()).Count);
    }

    [Fact]
    public async Task MarksTheTemplatesProductsAsUpdated()
    {
        var (template, nodes) = await TemplateAsync();
        var product = await Get<IProductTemplateManager>().CopyToProductAsync(template);
        // This product belongs to some other template id, so marking the first template's node
        // must leave it unchanged.
        var other = new Product(Guid.NewGuid(), null, "其它").SetProductTemplateId(Guid.NewGuid());
        await Get<IProductRepository>().InsertAsync(other);

        // The marked node is the leaf 电机, two levels below the template's root, yet the product
        // copied from that template is expected to get the code.
        await Get<IProductManager>().ProductUpdateCodeAsync(nodes[2].Id, ProductUpdateState.修改);

        Assert.Equal(new[] { ProductUpdateState.修改 }, (await Get<IProductRepository>().GetAsync(product.Id)).GetUpdateCode());
        Assert.Empty((await Get<IProductRepository>().GetAsync(other.Id)).GetUpdateCode());
    }

    [Fact]
    public void UpdateCodesAreAddedOnceAndRemoved()
    {
        var product = new Product(Guid.NewGuid(), null)
            .AddUpdateCode(ProductUpdateState.新建).AddUpdateCode(ProductUpdateState.修改)
            .AddUpdateCode(ProductUpdateState.确认).AddUpdateCode(ProductUpdateState.新建);
        // The expected order isn't insertion order: 新建, added first and last, appears once and
        // comes last; Assert.Equal compares the sequences in order.
        Assert.Equal(new[] { ProductUpdateState.修改, ProductUpdateState.确认, ProductUpdateState.新建 }, product.GetUpdateCode());

        product.RemoveUpdateCode(ProductUpdateState.修改).RemoveUpdateCode(ProductUpdateState.确认);
        Assert.Equal(new[] { ProductUpdateState.新建 }, product.GetUpdateCode());

        // Removing the last code must leave an empty sequence, not null, since Assert.Empty throws
        // on null.
        product.RemoveUpdateCode(ProductUpdateState.新建);
        Assert.Empty(product.GetUpdateCode());
    }

    [Fact]
    public async Task GeneratesDistinctProductTreeCodes()
    {
        var manager = Get<IProductTreeManager>();

        var code = await manager.GenerateCodeAsync();

        Assert.False(string.IsNullOrEmpty(code));
        // Two calls in a row must not return the same code.
        Assert.NotEqual(code, await manager.GenerateCodeAsync());
    }

    [Fact]
    public async Task ProductTreeUpdateReachesItsProduct()
    {
        var trees = Get<IProductTreeRepository>();
        var products = Get<IProductRepository>();
        // productName is set on the tree so the product built from it starts with 泵, which the
        // update must keep.
        var tree = await trees.InsertAsync(new ProductTree(Guid.NewGuid(), "C1", "泵", "设备", "机械", null, productName: "泵"));
        var product = await products.InsertAsync(tree.ToProduct(Guid.NewGuid()));
        // A product not made from this tree, to show the update reaches only the tree's own
        // product.
        var other = await products.InsertAsync(new Product(Guid.NewGuid(), Guid.NewGuid(), "其它"));

        tree.PositionNumber = "POS-9";
        tree.ManufacturerId = Guid.NewGuid();
        tree.ProductCategoryId = Guid.NewGuid();
        // Only the tree is updated; the product is re-read, so its new position, manufacturer and
        // category must come from this update.
        await trees.UpdateAsync(tree);

        product = await products.GetAsync(product.Id);
        Assert.Equal(("POS-9", tree.ManufacturerId, tree.ProductCategoryId, "泵"),
            (product.PositionNumber, product.ManufacturerId, product.ProductCategoryId, product.ProductName));
        Assert.Null((await products.GetAsync(other.Id)).PositionNumber);
    }

    [Fact]
    public void TemplatesConvertToTreesAndProducts()
    {
        var tenant = Guid.NewGuid();
        var node = new ProductTreeTemplate(Guid.NewGuid(), "泵", "输送", "POS", 2, "设备", "机械", "要求", "T", 7,
            Guid.NewGuid(), Guid.NewGuid(), tenant);
        // SetProduct supplies the product name, number and version that ToProduct copies later.
        var tree = ProductTree.FromTemplate(Guid.NewGuid(), "C", node).SetProduct("离心泵", "N-1", "V2");
        Assert.Equal(("C", "泵", "输送", "POS", 2, "设备", "机械", "要求", 7, node.ParentId, node.ManufacturerId, (Guid?)tenant),
            (tree.Code, tree.NodeName, tree.Function, tree.PositionNumber, tree.NodeNumber, tree.Level, tree.Profession,
                tree.DeviceSpecAskFor, tree.SortNum, tree.ParentId, tree.ManufacturerId, tree.TenantId));
        // Both source ids point at the template node, and ParentId above equals the template
        // node's own parent id.
        Assert.Equal(((Guid?)node.Id, (Guid?)node.Id), (tree.FromProductTreeId, tree.ProductTreeTemplateId));

        // The product's TreeId is the tree's id, and position, manufacturer and tenant follow the
        // tree.
        var fromTree = tree.ToProduct(Guid.NewGuid());
        Assert.Equal(((Guid?)tree.Id, "离心泵", "N-1", "V2", "POS", node.ManufacturerId, (Guid?)tenant),
            (fromTree.TreeId, fromTree.ProductName, fromTree.ProductNumber, fromTree.ProductVersion, fromTree.PositionNumber,
                fromTree.ManufacturerId, fromTree.TenantId));

        var template = new ProductTemplate(Guid.NewGuid(), "离心泵", "N-1", "V2", "POS", node.Id,
            manufacturerId: node.ManufacturerId, productCategoryId: Guid.NewGuid());
        // Made from a template, the product's TreeId is the template's tree id, here node.Id.
        var fromTemplate = template.ToProduct(Guid.NewGuid());
        Assert.Equal(((Guid?)node.Id, "离心泵", "N-1", "V2", "POS", node.ManufacturerId, template.ProductCategoryId),
            (fromTemplate.TreeId, fromTemplate.ProductName, fromTemplate.ProductNumber, fromTemplate.ProductVersion,
                fromTemplate.PositionNumber, fromTemplate.ManufacturerId, fromTemplate.ProductCategoryId));
    }

    [Theory]
    [InlineData(null, 2)]
    [InlineData("离心", 1)]
    [InlineData("P-1", 1)]
    [InlineData("x", 0)]
    public void ProductFilterMatchesNameOrNumber(string? filter, int count)
    {
        // The second product has no name or number, so only a null filter matches it; "P-1"
        // matches as part of "P-100", so matching is on substrings.
        var products = new[] { new Product(Guid.NewGuid(), null, "离心泵", productNumber: "P-100"), new Product(Guid.NewGuid(), null) };

        Assert.Equal(count, products.Count(new FilterProductSpecification(filter).IsSatisfiedBy));
    }

    [Theory]
    [InlineData("", 2)]
    [InlineData("电机", 1)]
    [InlineData("C-7", 1)]
    [InlineData("离心", 1)]
    [InlineData("N-1", 1)]
    [InlineData("x", 0)]
    public void ProductTreeFilterMatchesNodeCodeOrProduct(string? filter, int count)
    {
        // The empty filter matches both trees; each other hit comes from a different field of the
        // first tree: node name, code, product name and product number.
        var trees = new[]
        {
            new ProductTree(Guid.NewGuid(), "C-7", "电机", null, null, null, productNumber: "N-1", productName: "离心泵"),
            new ProductTree(Guid.NewGuid(), "D", "阀", null, null, null)
        };

        Assert.Equal(count, trees.Count(new FilterProductTreeSpecification(filter).IsSatisfiedBy));
    }

    [Fact]
    public void ProductTreeIdRoundTripsThroughItsEntityId()
    {
        var tree = new ProductTree(Guid.NewGuid(), "C", "泵", null, null, null);

        // An id must survive GetEntityId and GetIdFromEntityId unchanged; other text must throw
        // exactly Exception, since Assert.Throws doesn't accept derived types.
        Assert.Equal(tree.Id, ProductTree.GetIdFromEntityId(tree.GetEntityId()));
        Assert.Throws<Exception>(() => ProductTree.GetIdFromEntityId("not json"));
    }

    [Fact]
    public void ProductTreeAssetsAreAddedOnceAndRemoved()
    {
        var tree = new ProductTree(Guid.NewGuid(), "C", "泵", null, null, null);

        // The second A1 is ignored; removing A1 then leaves A2 alone, linked to the tree's id.
        tree.AddAsset("A1").AddAsset("A1").AddAsset("A2").RemoveAsset("A1");

        Assert.Equal(new[] { ("A2", tree.Id) }, tree.ProductTreeAssets.Select(a => (a.AssetCode, a.ProductTreeId)));
    }
}

/*
 * Checks fault review RPN updates, how fault evaluations collect executions, the two-way mapping
 * between failure objects and entity type names, and two filter specifications. Most tests work on
 * entities in memory; the storage and entity type tests use repositories and
 * FailureModeEntityTypeHelper resolved from the booted module.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.DeviceReviews;
using Jalrinix.DeviceManagement.FailureModes;
using Jalrinix.DeviceManagement.FaultReviewing;
using Jalrinix.DeviceManagement.Products;
using Jalrinix.DeviceManagement.ProductTemplates;
using Xunit;

namespace Jalrinix.DeviceManagement.Tests;

public class FaultReviewTests : DeviceManagementTestBase
{
    private static DeviceFaultReview Review() => new(Guid.NewGuid(), Guid.NewGuid(), "WO-1", "泵故障");

    [Fact]
    public async Task StoresAFaultReviewWithItsRpn()
    {
        var reviews = Get<IDeviceFaultReviewRepository>();
        var review = Review();
        var rank = Guid.NewGuid();

        // RPN is the product of the three scores, 2 × 5 × 3 = 30, and is stored as a decimal with
        // the three vouchers and the risk rank id.
        await reviews.InsertAsync(review.UpdateRpn(review.Id, 2, "每年", 5, "停机", 3, "巡检", rank));

        var stored = await reviews.GetAsync(review.Id);
        Assert.Equal((30m, "每年", "停机", "巡检", (Guid?)rank),
            (stored.RPN, stored.ProbabilityVoucher, stored.SeverityVoucher, stored.DetectionVoucher, stored.RiskRankId));
    }

    [Fact]
    public void RpnUpdateKeepsVouchersNotGivenAndIgnoresAnotherId()
    {
        var review = Review();
        review.UpdateRpn(review.Id, 2, "p", 5, "s", 3, "d", Guid.NewGuid());

        // 4 × 5 × 1 = 20. A null or empty voucher keeps the earlier one (p and d remain), a
        // non-empty one replaces it (s2), and leaving out the risk rank id clears it to null.
        review.UpdateRpn(review.Id, 4, null, 5, "s2", 1, "");
        Assert.Equal((20m, "p", "s2", "d", (Guid?)null),
            (review.RPN, review.ProbabilityVoucher, review.SeverityVoucher, review.DetectionVoucher, review.RiskRankId));

        // An id other than the review's own changes nothing, so RPN stays 20 and the probability
        // voucher stays p.
        review.UpdateRpn(Guid.NewGuid(), 9, "x", 9, "x", 9, "x");
        Assert.Equal((20m, "p"), (review.RPN, review.ProbabilityVoucher));
    }

    [Fact]
    public void FaultEvaluationAddsEachExecutionEntityOnce()
    {
        var evaluation = new FaultEvaluation(Guid.NewGuid(), Guid.NewGuid());
        var device = Guid.NewGuid();

        // The first two executions share a device id, so only o1 is kept for it; the third has a
        // new device id and is added, giving o1 then o3.
        evaluation.AddFaultEvaluationExecution(new FaultEvaluationExecution(Guid.NewGuid(), evaluation.Id, device, "o1", "WO-1", null))
            .AddFaultEvaluationExecution(new FaultEvaluationExecution(Guid.NewGuid(), evaluation.Id, device, "o2", "WO-2", null))
            .AddFaultEvaluationExecution(new FaultEvaluationExecution(Guid.NewGuid(), evaluation.Id, Guid.NewGuid(), "o3", "WO-3", null));

        Assert.Equal(new[] { "o1", "o3" }, evaluation.FaultEvaluationExecutions.Select(x => x.CorrespondOrderId));
    }

    [Theory]
    [InlineData(FailureObject.Device, "Jalrinix.DeviceManagement.Products.ProductTree")]
    [InlineData(FailureObject.Product, "Jalrinix.DeviceManagement.ProductTemplates.ProductTemplate")]
    [InlineData(FailureObject.Asset, "AM.AssetManager.Asset")]
    [InlineData(FailureObject.AssetModel, "RootModel.Model.ModelInstance")]
    public async Task EntityTypeOfEachFailureObjectAndBack(FailureObject kind, string typeName)
    {
        var id = Guid.NewGuid();
        // The same id is given to a product tree and a template node so either kind finds a row;
        // Device and Product expect that row's own entity id, while Asset and AssetModel expect
        // the plain Guid string.
        var tree = await Get<IProductTreeRepository>().InsertAsync(new ProductTree(id, "C", "泵", null, null, null));
        var node = await Get<IProductTreeTemplateRepository>().InsertAsync(
            new ProductTreeTemplate(id, "泵", null, null, 1, null, null, null, "T", 1));

        var type = await Get<FailureModeEntityTypeHelper>().SetEntityType(kind, id);

        var entityId = kind switch
        {
            FailureObject.Device => tree.GetEntityId(),
            FailureObject.Product => node.GetEntityId(),
            _ => id.ToString()
        };
        Assert.Equal((typeName, entityId), (type.EntityTypeName, type.EntityId));
        // GetFailureObject must map each type name back to the same kind, so both directions stay
        // in step.
        Assert.Equal(kind, FailureModeEntityTypeHelper.GetFailureObject(type.EntityTypeName));
    }

    [Theory]
    [InlineData(null, true)]
    [InlineData("FM-1", true)]
    [InlineData("泄漏", true)]
    [InlineData("停机", true)]
    [InlineData("x", false)]
    public void FailureModeFilterMatchesCodeNameOrResult(string? filter, bool matches)
    {
        // Each matching filter is a substring of one of the mode's first three text arguments, so
        // matching works on substrings; null matches any mode and x matches none.
        var mode = new FailureMode(Guid.NewGuid(), "密封泄漏", "停机", "FM-1", "T", "E");

        Assert.Equal(matches, new FailureModeFilterSpecification(filter).IsSatisfiedBy(mode));
    }

    [Theory]
    [InlineData("", 2)]
    [InlineData("D-1", 1)]
    [InlineData("离心", 1)]
    [InlineData("车间", 1)]
    [InlineData("设备部", 1)]
    [InlineData("x", 0)]
    public void DeviceReviewFilterMatchesTheDevicesFields(string filter, int count)
    {
        // An empty filter matches both reviews; each other matching value is a substring of one
        // field of the first review only, and the second review's null fields must not break
        // matching.
        var reviews = new[]
        {
            new DeviceReview(Guid.NewGuid(), Guid.NewGuid(), "离心泵", "D-1", "一号车间", "设备部"),
            new DeviceReview(Guid.NewGuid(), Guid.NewGuid(), "阀", "V-2", null, null)
        };

        Assert.Equal(count, reviews.Count(new DeviceReviewFilterSpecification(filter).IsSatisfiedBy));
    }
}

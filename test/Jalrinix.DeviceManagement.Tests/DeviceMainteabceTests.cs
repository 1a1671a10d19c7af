using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.AttachmentManagement.Attachments;
using Jalrinix.DeviceManagement.Audits;
using Jalrinix.DeviceManagement.DeviceAccessories;
using Jalrinix.DeviceManagement.DeviceMainteabces;
using Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabcePlans;
using Jalrinix.DeviceManagement.DeviceMainteabces.Packages;
using Jalrinix.DeviceManagement.DeviceMainteabces.Packagess;
using Jalrinix.DeviceManagement.DeviceReviews;
using Jalrinix.WorkList.CompanyListDatas;
using Jalrinix.WorkList.ListDefine;
using Volo.Abp;
using Xunit;
using static Jalrinix.DeviceManagement.DeviceMainteabces.Packages.DeviceMainteabcePackageState;

namespace Jalrinix.DeviceManagement.Tests;

/// <summary>
/// Each test gets a new instance and so a freshly built application, so stored data never carries
/// over between tests.
/// </summary>
public class DeviceMainteabceTests : DeviceManagementTestBase
{
    private IDeviceMainteabceManager Manager => Get<IDeviceMainteabceManager>();

    private IDeviceMainteabceRepository Maintenances => Get<IDeviceMainteabceRepository>();

    /// <summary>
    /// The name defaults so that a test needing two maintenances can tell them apart with "Fan
    /// care".
    /// </summary>
    private static DeviceMainteabce Maintenance(string name = "Pump care") => new(Guid.NewGuid(), "M1", name, 1);

    /// <summary>
    /// Builds one review result whose SOP list has two items. Only "Check oil" gets the "Limit"
    /// property, an attachment and an accessory, so the copy test can tell that per-item data
    /// followed the right item. Returns the review and that attachment.
    /// </summary>
    private async Task<(DeviceReview Review, Attachment File)> ReviewWithListAsync()
    {
        var review = await Get<IDeviceReviewRepository>()
            .InsertAsync(new DeviceReview(Guid.NewGuid(), Guid.NewGuid(), "Pump", "P-1", "Hall", "Ops"));
        var result = await Get<IDeviceReviewResultRepository>()
            .InsertAsync(new DeviceReviewResult(Guid.NewGuid(), review.Id, "G", Guid.NewGuid()));
        var list = await Get<IListDataRepository>().InsertAsync(new ListData(Guid.NewGuid(), "Review", null, true, "SOP",
            DeviceReviewResult.EntityTypeName, result.GetEntityId()));
        var items = Get<IListDataItemRepository>();
        var item = await items.InsertAsync(new ListDataItem(Guid.NewGuid(), list.Id, "Check oil", "Motor", "level", null, null, 0, null)
            .SetProperty("Limit", "5"));
        await items.InsertAsync(new ListDataItem(Guid.NewGuid(), list.Id, "Check belt", "Motor", null, null, null, 1, null));
        var file = await Get<IAttachmentManager>().CreateAsync("t1", "oil.jpg", "image/jpeg", 10);
        await Get<IListDataManager>().LinkAttachmentToItemAsync(item, file);
        await Get<IDeviceAccessoryRepository>().InsertAsync(new DeviceAccessory(Guid.NewGuid(), item.GetEntityId(), "Filter", "F-1"));
        return (review, file);
    }

    /// <summary>
    /// Finds the list by the detail's type name and entity id. Assert.Single fails both when no
    /// list was created and when an older one was left behind.
    /// </summary>
    private async Task<List<ListDataItem>> SopItemsAsync(DeviceMainteabceDetail detail)
    {
        var list = Assert.Single(await Get<IListDataRepository>().GetListAsync(x =>
            x.EntityTypeName == DeviceMainteabceDetail.FullTypeName && x.EntityId == detail.GetEntityId()));
        return await Get<IListDataItemRepository>().GetListAsync(x => x.ListDataId == list.Id);
    }

    /// <summary>
    /// The dates are fixed at today and tomorrow; only the owning maintenance and the state vary,
    /// since those are what the delete tests depend on.
    /// </summary>
    private static DeviceMainteabcePackage Package(Guid maintenanceId, DeviceMainteabcePackageState state) =>
        new DeviceMainteabcePackage(Guid.NewGuid(), maintenanceId, DateTime.Today, DateTime.Today.AddDays(1), 1).SetState(state);

    [Fact]
    public async Task CreateDeviceMainteabceByDeviceReviewAsync_BuildsSopListAndApprovesAtOnce()
    {
        var (review, file) = await ReviewWithListAsync();
        // The plan device is tied to the review only through SetReview; the manager is expected to
        // find it that way and mark it Completed.
        var planDevice = await Get<IDeviceMainteabcePlanDeviceRepository>().InsertAsync(new DeviceMainteabcePlanDevice(Guid.NewGuid(),
            review.DeviceId, Guid.NewGuid(), "Plan", "Pump", "P-1", null, null, null, true, null, null).SetReview(review.Id));

        // NeedAudit is not configured in this class, so its default applies and the maintenance is
        // approved at once.
        var maintenance = await Manager.CreateDeviceMainteabceByDeviceReviewAsync(review.Id);

        var stored = await Maintenances.GetAsync(maintenance.Id);
        Assert.Equal((review.Id, DeviceMainteabceType.计划维保, AuditState.Approved), (stored.DeviceReviewId, stored.Type, stored.AuditState));
        var detail = Assert.Single(stored.Details);
        Assert.Equal(review.DeviceId, detail.DeviceId);
        var storedReview = await Get<IDeviceReviewRepository>().GetAsync(review.Id);
        Assert.Equal((maintenance.Id, AuditState.Approved, DeviceReviewState.Completed),
            (storedReview.DeviceMainteabceId, storedReview.AuditState, storedReview.State));
        Assert.Equal(DeviceMainteabcePlanDeviceState.Completed,
            (await Get<IDeviceMainteabcePlanDeviceRepository>().GetAsync(planDevice.Id)).State);
        var items = await SopItemsAsync(detail);
        // Sorted before comparing because the order of the copied items is not part of the
        // contract.
        Assert.Equal(new[] { "Check belt", "Check oil" }, items.Select(x => x.Name).OrderBy(x => x));
        var copy = items.Single(x => x.Name == "Check oil");
        // Group, description and extra properties must be copied, not only the name.
        Assert.Equal(("Motor", "level", "5"), (copy.Group, copy.Description, copy.ExtraProperties["Limit"]));
        // The attachment and accessory must be reachable from the copy's own entity id, not only
        // from the source item's.
        Assert.Equal(file.Id, Assert.Single(await Get<IListDataManager>().GetAttachmentsAsync(copy)).Id);
        Assert.Equal("Filter", Assert.Single(await Get<IDeviceAccessoryRepository>().GetListAsync(x => x.EntityId == copy.GetEntityId())).Name);
    }

    [Fact]
    public async Task CreateDeviceMainteabceByDeviceReviewAsync_Again_ReusesMaintenanceAndReplacesList()
    {
        var (review, _) = await ReviewWithListAsync();

        var first = await Manager.CreateDeviceMainteabceByDeviceReviewAsync(review.Id);
        var second = await Manager.CreateDeviceMainteabceByDeviceReviewAsync(review.Id);

        Assert.Equal(first.Id, second.Id);
        // Two items, not four: a repeat call replaces the detail's list instead of adding to it.
        // SopItemsAsync also proves there is still a single list.
        Assert.Equal(2, (await SopItemsAsync(Assert.Single(second.Details))).Count);
    }

    [Fact]
    public async Task DeleteAsync_RemovesMaintenanceWithItsPendingAndProcessingPackagesOnly()
    {
        var maintenance = await Maintenances.InsertAsync(Maintenance());
        var packages = Get<IDeviceMainteabcePackageRepository>();
        await packages.InsertAsync(Package(maintenance.Id, Pending));
        await packages.InsertAsync(Package(maintenance.Id, Processing));
        // A Completed package of this maintenance and a Pending one of another maintenance must
        // both survive the delete.
        var completed = await packages.InsertAsync(Package(maintenance.Id, Completed));
        var other = await packages.InsertAsync(Package(Guid.NewGuid(), Pending));

        await Manager.DeleteAsync(maintenance.Id);

        Assert.Null(await Maintenances.FindAsync(maintenance.Id));
        Assert.Equal(new[] { completed.Id, other.Id }.OrderBy(x => x), (await packages.GetListAsync()).Select(x => x.Id).OrderBy(x => x));
    }

    [Fact]
    public async Task DeleteAsync_MaintenanceOver_ThrowsAndKeepsIt()
    {
        // An Over audit state blocks deletion.
        var maintenance = await Maintenances.InsertAsync(Maintenance().SetAuditState(AuditState.Over));
        var package = await Get<IDeviceMainteabcePackageRepository>().InsertAsync(Package(maintenance.Id, Pending));

        // The check has to run before anything is removed, because both the maintenance and its
        // package must still exist after the throw.
        await Assert.ThrowsAsync<AbpException>(() => Manager.DeleteAsync(maintenance.Id));

        Assert.NotNull(await Maintenances.FindAsync(maintenance.Id));
        Assert.NotNull(await Get<IDeviceMainteabcePackageRepository>().FindAsync(package.Id));
    }

    [Fact]
    public async Task GetListDataAsync_ReadsTheSopCompanyList_NullWithoutSop()
    {
        var sop = await Get<ICompanyListDataRepository>().InsertAsync(new CompanyListData(Guid.NewGuid(), "Pump SOP", "d", true, "SOP", "T", "E"));
        var companyItems = Get<ICompanyListDataItemRepository>();
        var item = await companyItems.InsertAsync(new CompanyListDataItem(Guid.NewGuid(), sop.Id, "Check oil", "Motor", null, null, null, 0));
        // This item belongs to another list and must not appear in read.Items.
        await companyItems.InsertAsync(new CompanyListDataItem(Guid.NewGuid(), Guid.NewGuid(), "Other list", "Motor", null, null, null, 0));
        // AddSop links the company list and item. A maintenance without it yields null, not an
        // empty result.
        var maintenance = await Maintenances.InsertAsync(Maintenance().AddSop(sop.Id, item.Id));
        var noSop = await Maintenances.InsertAsync(Maintenance("Fan care"));

        var read = await Manager.GetListDataAsync(maintenance.Id);

        Assert.Equal((sop.Id, "Pump SOP"), (read.List.Id, read.List.Name));
        var readItem = Assert.Single(read.Items);
        Assert.Equal((item.Id, sop.Id), (readItem.Id, readItem.ListDataId));
        Assert.Null(await Manager.GetListDataAsync(noSop.Id));
    }

    [Fact]
    public async Task GetListDataByDeviceAsync_ReadsDetailListWithAttachments_ByIdAndByDetail()
    {
        var maintenance = Maintenance();
        var pump = new DeviceMainteabceDetail(Guid.NewGuid(), Guid.NewGuid(), maintenance.Id, "Pump", "P-1", null, null);
        var fan = new DeviceMainteabceDetail(Guid.NewGuid(), Guid.NewGuid(), maintenance.Id, "Fan", "F-1", null, null);
        await Maintenances.InsertAsync(maintenance.AddDetail(pump).AddDetail(fan));
        var list = await Get<IListDataRepository>().InsertAsync(new ListData(Guid.NewGuid(), "SOP", null, true, "SOP",
            DeviceMainteabceDetail.FullTypeName, pump.GetEntityId()));
        var item = await Get<IListDataItemRepository>().InsertAsync(new ListDataItem(Guid.NewGuid(), list.Id, "Check oil", "Motor", null, null, null, 0, null));
        var file = await Get<IAttachmentManager>().CreateAsync("t1", "oil.jpg", "image/jpeg", 10);
        await Get<IListDataManager>().LinkAttachmentToItemAsync(item, file);

        // Both overloads, by detail id and by detail, must return the same list and attachments.
        foreach (var read in new[] { await Manager.GetListDataByDeviceAsync(pump.Id), await Manager.GetListDataByDeviceAsync(pump) })
        {
            Assert.Equal(list.Id, read.List.Id);
            Assert.Equal(file.Id, Assert.Single(Assert.Single(read.Items).Attachments).Id);
        }
        // A detail without a list and an unknown id both give null rather than throwing.
        Assert.Null(await Manager.GetListDataByDeviceAsync(fan.Id));
        Assert.Null(await Manager.GetListDataByDeviceAsync(Guid.NewGuid()));
    }
}

/// <summary>
/// The setting needs its own class because configuration is fixed when the base constructor builds
/// the application.
/// </summary>
public class DeviceMainteabceNeedAuditTests : DeviceManagementTestBase
{
    public DeviceMainteabceNeedAuditTests()
        : base(new Dictionary<string, string> { { "Settings:DeviceMainteabce.NeedAudit", "true" } })
    {
    }

    [Fact]
    public async Task CreateDeviceMainteabceByDeviceReviewAsync_NeedAudit_WaitsForTheAuditor()
    {
        var review = await Get<IDeviceReviewRepository>()
            .InsertAsync(new DeviceReview(Guid.NewGuid(), Guid.NewGuid(), "Pump", "P-1", "Hall", "Ops"));

        var maintenance = await Get<IDeviceMainteabceManager>().CreateDeviceMainteabceByDeviceReviewAsync(review.Id);

        // With an audit required, the maintenance waits as Pending; the review is linked to it but
        // stays NotBegin.
        Assert.Equal(AuditState.Pending, (await Get<IDeviceMainteabceRepository>().GetAsync(maintenance.Id)).AuditState);
        var storedReview = await Get<IDeviceReviewRepository>().GetAsync(review.Id);
        Assert.Equal((maintenance.Id, DeviceReviewState.NotBegin), (storedReview.DeviceMainteabceId, storedReview.State));
    }
}

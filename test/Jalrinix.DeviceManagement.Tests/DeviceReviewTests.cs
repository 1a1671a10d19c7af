/*
 * Exercises the device review manager and the DeviceReview entity against the repositories booted
 * by the base class. Helpers store a review, a review result with or without an SOP list of items,
 * and a maintenance plan device linked to a review in a chosen state. Each test then calls the
 * manager and checks the entities in memory or reads rows back from the same repositories, so the
 * helpers must run before the manager call. Fresh Guids keep every row distinct, and extra rows
 * stored in a test act as distractors the manager must filter out.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.AttachmentManagement.Attachments;
using Jalrinix.DeviceManagement.Audits;
using Jalrinix.DeviceManagement.DeviceMainteabces;
using Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabcePlans;
using Jalrinix.DeviceManagement.DeviceReviews;
using Jalrinix.WorkList.ListDefine;
using Xunit;
using static Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabcePlans.DeviceMainteabcePlanDeviceState;

namespace Jalrinix.DeviceManagement.Tests;

public class DeviceReviewTests : DeviceManagementTestBase
{
    /// <summary>
    /// Looked up through the service provider on each access rather than held in a field.
    /// </summary>
    private IDeviceReviewManager Manager => Get<IDeviceReviewManager>();

    /// <summary>
    /// Fresh ids for the review and its second Guid, so each call yields a review that no other row
    /// refers to yet.
    /// </summary>
    private async Task<DeviceReview> ReviewAsync() => await Get<IDeviceReviewRepository>()
        .InsertAsync(new DeviceReview(Guid.NewGuid(), Guid.NewGuid(), "Pump", "P-1", "Hall", "Ops"));

    // items null: no list
    private async Task<(DeviceReviewResult Result, ListData List)> ResultAsync(Guid reviewId, params string[] items)
    {
        var result = await Get<IDeviceReviewResultRepository>()
            .InsertAsync(new DeviceReviewResult(Guid.NewGuid(), reviewId, "G", Guid.NewGuid()));
        // A literal null for items means the result gets no list, while calling with no items
        // passes an empty array, which still creates a list with zero items.
        if (items == null)
        {
            return (result, null);
        }
        // The list is tied to the result only by DeviceReviewResult.EntityTypeName and
        // result.GetEntityId(), and the tests that later look lists up by result id depend on that
        // pairing.
        var list = await Get<IListDataRepository>().InsertAsync(new ListData(Guid.NewGuid(), "SOP", null, true, "SOP",
            DeviceReviewResult.EntityTypeName, result.GetEntityId()));
        foreach (var item in items)
        {
            // Each item carries the list's id as its ListDataId, which the attachment test filters
            // on.
            await Get<IListDataItemRepository>()
                .InsertAsync(new ListDataItem(Guid.NewGuid(), list.Id, item, "G", null, null, null, 0, null));
        }
        return (result, list);
    }

    /// <summary>
    /// SetReview links the plan device to the review, and SetState gives the starting state that
    /// CompleteAsync or RejectAsync is expected to change.
    /// </summary>
    private async Task<DeviceMainteabcePlanDevice> PlanDeviceAsync(Guid reviewId, DeviceMainteabcePlanDeviceState state) =>
        await Get<IDeviceMainteabcePlanDeviceRepository>().InsertAsync(new DeviceMainteabcePlanDevice(Guid.NewGuid(),
            Guid.NewGuid(), Guid.NewGuid(), "Plan", "Pump", "P-1", null, null, null, true, null, null)
            .SetReview(reviewId).SetState(state));

    /// <summary>
    /// With a user id the review gains one Approved log entry carrying that user and the remark;
    /// without one it must have no log entries at all.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task CompleteAsync_ApprovesReviewMaintenanceAndItsPlanDevice(bool withUser)
    {
        var review = await ReviewAsync();
        var maintenance = new DeviceMainteabce(Guid.NewGuid(), "M1", "Pump care", 1);
        var planDevice = await PlanDeviceAsync(review.Id, Waiting);
        var user = withUser ? Guid.NewGuid() : (Guid?)null;

        await Manager.CompleteAsync(review, maintenance, user, "Ann", "ok");

        Assert.Equal(AuditState.Approved, review.AuditState);
        Assert.Equal(DeviceReviewState.Completed, review.State);
        Assert.Equal(AuditState.Approved, maintenance.AuditState);
        // Reread from the repository to check the state the manager stored, moving from Waiting to
        // Completed.
        Assert.Equal(Completed, (await Get<IDeviceMainteabcePlanDeviceRepository>().GetAsync(planDevice.Id)).State);
        // Projecting to (Result, UserId, Remark) tuples checks count and content in one
        // comparison, and the Guid? cast lets the no-user case compare with an empty array of the
        // same tuple type.
        Assert.Equal(withUser ? new[] { (AuditState.Approved, user, "ok") } : new (AuditState, Guid?, string)[0],
            review.AuditLoggings.Select(x => (x.Result, (Guid?)x.UserId, x.Remark)));
    }

    [Fact]
    public async Task RejectAsync_RejectsBackToDraftAndPlanDeviceWaits()
    {
        // Published first so the review has left draft, letting the test show that rejection
        // returns it to draft.
        var review = (await ReviewAsync()).Publish();
        var maintenance = new DeviceMainteabce(Guid.NewGuid(), "M1", "Pump care", 1);
        // Starts as Completed so the test shows rejection moves the plan device back to Waiting.
        var planDevice = await PlanDeviceAsync(review.Id, Completed);
        var user = Guid.NewGuid();

        await Manager.RejectAsync(review, maintenance, user, "Ann", "redo");

        Assert.Equal(AuditState.Rejected, review.AuditState);
        Assert.True(review.IsDraft);
        Assert.Equal(AuditState.Rejected, maintenance.AuditState);
        Assert.Equal(Waiting,
            (await Get<IDeviceMainteabcePlanDeviceRepository>().GetAsync(planDevice.Id)).State);
        var log = Assert.Single(review.AuditLoggings);
        Assert.Equal((AuditState.Rejected, user), (log.Result, log.UserId));
    }

    [Fact]
    public async Task GetDeviceReviewAsync_ReturnsReviewWithItsResults_NullForUnknownId()
    {
        var review = await ReviewAsync();
        var (result, _) = await ResultAsync(review.Id);
        // A second review with its own result, so the read must return only results belonging to
        // the requested review.
        await ResultAsync((await ReviewAsync()).Id);

        var read = await Manager.GetDeviceReviewAsync(review.Id);

        Assert.Equal(review.Id, read.Review.Id);
        Assert.Equal(result.Id, Assert.Single(read.Results).Id);
        // An unknown review id yields null rather than an exception.
        Assert.Null(await Manager.GetDeviceReviewAsync(Guid.NewGuid()));
    }

    [Fact]
    public async Task GetListDataByResultAsync_ReturnsListWithItemAttachments()
    {
        var review = await ReviewAsync();
        var (result, list) = await ResultAsync(review.Id, "Check oil", "Check belt");
        // A second result under the same review but with no list; looking it up by id must return
        // null.
        var (noList, _) = await ResultAsync(review.Id, null);
        var oil = (await Get<IListDataItemRepository>().GetListAsync(x => x.ListDataId == list.Id)).Single(x => x.Name == "Check oil");
        var file = await Get<IAttachmentManager>().CreateAsync("t1", "oil.jpg", "image/jpeg", 10);
        // Only the oil item gets an attachment, so the read must keep attachments per item and
        // give the belt item an empty collection, not null.
        await Get<IListDataManager>().LinkAttachmentToItemAsync(oil, file);

        var read = await Manager.GetListDataByResultAsync(result.Id);

        Assert.Equal(list.Id, read.List.Id);
        Assert.Equal(2, read.Items.Count());
        Assert.Equal("oil.jpg", Assert.Single(read.Items.Single(x => x.Name == "Check oil").Attachments).FileName);
        Assert.Empty(read.Items.Single(x => x.Name == "Check belt").Attachments);
        Assert.Null(await Manager.GetListDataByResultAsync(noList.Id));
        Assert.Null(await Manager.GetListDataByResultAsync(Guid.NewGuid()));
    }

    [Fact]
    public async Task IsMainteabceableAsync_TrueOnlyWhenAResultListHasItems()
    {
        var withItems = await ReviewAsync();
        // One result without a list sits beside one whose list has an item; the review still
        // counts as maintainable.
        await ResultAsync(withItems.Id, null);
        await ResultAsync(withItems.Id, "Check oil");
        var emptyList = await ReviewAsync();
        // No items means an empty array, so a list exists but holds nothing, which must count as
        // not maintainable.
        await ResultAsync(emptyList.Id);

        Assert.True(await Manager.IsMainteabceableAsync(withItems.Id));
        Assert.False(await Manager.IsMainteabceableAsync(emptyList.Id));
        // A fresh review with no results at all is also not maintainable.
        Assert.False(await Manager.IsMainteabceableAsync((await ReviewAsync()).Id));
    }

    /// <summary>
    /// Needing audit leaves the review Pending and raises one DeviceReviewPublishEventData for it;
    /// not needing audit approves it at once and raises no local event.
    /// </summary>
    [Theory]
    [InlineData(true, AuditState.Pending)]
    [InlineData(false, AuditState.Approved)]
    public void Publish_RaisesPublishEventOnlyWhenAuditNeeded(bool needAudit, AuditState expected)
    {
        var review = new DeviceReview(Guid.NewGuid(), Guid.NewGuid(), "Pump", "P-1", null, null);

        review.Publish(needAudit);

        Assert.False(review.IsDraft);
        Assert.Equal(expected, review.AuditState);
        Assert.Equal(needAudit ? new[] { review } : new DeviceReview[0],
            review.GetLocalEvents().Select(x => Assert.IsType<DeviceReviewPublishEventData>(x).Entity));
    }
}

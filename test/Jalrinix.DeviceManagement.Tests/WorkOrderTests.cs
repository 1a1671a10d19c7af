/*
 * Exercises maintenance work orders: building them from a maintenance plan, the checklists and
 * attachments they carry, result attachments, code generation, entity rules and the specifications
 * that select orders. MaintenanceAsync stores a plan with one detail per device, ListAsync
 * attaches a checklist to one detail, and CreateWorkOrderByDeviceReviewAsync then makes orders and
 * copies each list to its order. Order builds an unsaved order for the in-memory tests. Agree
 * checks that the N specifications, the unqualified ones of the same name and any extension
 * results all give one answer for an order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.AttachmentManagement.Attachments;
using Jalrinix.DeviceManagement.Audits;
using Jalrinix.DeviceManagement.CodeGenerator;
using Jalrinix.DeviceManagement.DeviceAccessories;
using Jalrinix.DeviceManagement.DeviceMainteabces;
using Jalrinix.DeviceManagement.FaultReviewing;
using Jalrinix.Todo.Items;
using Jalrinix.WorkList.ListDefine;
using Volo.Abp.Data;
using Volo.Abp.Specifications;
using Volo.Abp.Users;
using Xunit;
using static Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabceType;
using static Jalrinix.DeviceManagement.DeviceMainteabces.WorkOrderState;
using N = Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabceWorkOrders;

namespace Jalrinix.DeviceManagement.Tests;

public class WorkOrderTests : DeviceManagementTestBase
{
    /// <summary>
    /// A fixed one-day window for every order and plan; the deferral tests use offsets from End.
    /// </summary>
    private static readonly DateTime Begin = new(2024, 1, 1), End = new(2024, 1, 2);

    private IDeviceMainteabceWorkOrderManager Manager => Get<IDeviceMainteabceWorkOrderManager>();

    /// <summary>
    /// A fresh order with random ids, code C1 and the Begin to End window, stored only if a test
    /// inserts it.
    /// </summary>
    private static DeviceMainteabceWorkOrder Order() => new(Guid.NewGuid(), Guid.NewGuid(), "C1", "Pump care", Begin, End);

    private async Task<DeviceMainteabce> MaintenanceAsync(params string[] devices)
    {
        // The plan's times are the ones its work orders are expected to take.
        var maintenance = new DeviceMainteabce(Guid.NewGuid(), "M1", "Pump care", 1).SetTimes(Begin, End);
        foreach (var device in devices)
        {
            // Each detail gets a new device id and the device code name + "-1", e.g. "Pump-1".
            maintenance.AddDetail(new DeviceMainteabceDetail(Guid.NewGuid(), Guid.NewGuid(), maintenance.Id, device, device + "-1", null, null));
        }
        return await Get<IDeviceMainteabceRepository>().InsertAsync(maintenance);
    }

    private async Task<ListDataItem[]> ListAsync(DeviceMainteabceDetail detail, params (string Name, string Group, string Type, string Id)[] items)
    {
        // The list is attached to the detail through the detail's full type name and entity id.
        var list = await Get<IListDataRepository>().InsertAsync(new ListData(Guid.NewGuid(), "SOP", null, true, "SOP",
            DeviceMainteabceDetail.FullTypeName, detail.GetEntityId()));
        // Task.WhenAll returns results in item order, so callers can index the array by position.
        return await Task.WhenAll(items.Select(x => Get<IListDataItemRepository>()
            .InsertAsync(new ListDataItem(Guid.NewGuid(), list.Id, x.Name, x.Group, null, x.Type, x.Id, 0, null))));
    }

    [Fact]
    public async Task CreateWorkOrderByDeviceReviewAsync_OneCodedOrderPerListedDevice()
    {
        // Only Pump gets a list below, so Fan should get no order.
        var maintenance = await MaintenanceAsync("Pump", "Fan");
        var pump = maintenance.Details.Single(x => x.DeviceName == "Pump");
        var todo = await Get<ITodoItemRepository>().InsertAsync(new TodoItem(Guid.NewGuid(), "Fix leak"));
        var fault = new DeviceFaultReview(Guid.NewGuid(), pump.DeviceId, "O-1", "Leak");
        // The fault evaluation has one execution for the pump's device; it must receive the new
        // order's id and code.
        fault.FaultEvaluation = new FaultEvaluation(Guid.NewGuid(), fault.Id)
            .AddFaultEvaluationExecution(new FaultEvaluationExecution(Guid.NewGuid(), Guid.Empty, pump.DeviceId, null, null, null));
        await Get<IDeviceFaultReviewRepository>().InsertAsync(fault);
        var items = await ListAsync(pump, ("Check oil", "Motor", null, null), ("Fix leak", "Pump", typeof(TodoItem).FullName, todo.Id.ToString()),
            ("Review leak", "Motor", typeof(DeviceFaultReview).FullName, fault.Id.ToString()));
        items[0].SetProperty("Limit", "5");
        // The accessory hangs off the first item's entity id; the copy of that item must get its
        // own.
        await Get<IDeviceAccessoryRepository>().InsertAsync(new DeviceAccessory(Guid.NewGuid(), items[0].GetEntityId(), "Filter", "F-1"));

        await Manager.CreateWorkOrderByDeviceReviewAsync(maintenance, Pending);

        var order = Assert.Single(await Get<IDeviceMainteabceWorkOrderRepository>().GetListAsync());
        // The code is the plan prefix, today's local date as yyyyMMdd, then a suffix.
        Assert.StartsWith(DeviceManagementCodeGenerator.PlanWorkOrderPrefix + DateTime.Now.ToString("yyyyMMdd"), order.Code);
        Assert.Equal((maintenance.Id, Pending, Begin, End), (order.DeviceMainteabceId, order.State, order.BeginTime, order.EndTime));
        Assert.Equal(pump.DeviceId, Assert.Single(order.Devices).DeviceId);
        var lists = Get<IListDataManager>();
        var copies = await lists.FindItemsAsync((await lists.FindAsync(DeviceMainteabceWorkOrder.FullTypeName, order.GetEntityId())).Id);
        // Every copied item carries DeviceInfo text that includes the device code "Pump-1".
        Assert.All(copies, x => Assert.Contains(pump.DeviceCode, (string)x.ExtraProperties["DeviceInfo"]));
        var copy = copies.Single(x => x.Name == "Check oil");
        // A copied group is prefixed with the device name, so "Motor" becomes "Pump / Motor", and
        // extra properties such as Limit come along.
        Assert.Equal(("Pump / Motor", "5"), (copy.Group, copy.ExtraProperties["Limit"]));
        // A group that already equals the device name stays "Pump" rather than "Pump / Pump".
        Assert.Equal("Pump", copies.Single(x => x.Name == "Fix leak").Group);
        Assert.Single(await Get<IDeviceAccessoryRepository>().GetListAsync(x => x.EntityId == copy.GetEntityId()));
        var stamp = (order.Id.ToString(), order.Code);
        var storedTodo = await Get<ITodoItemRepository>().GetAsync(todo.Id);
        Assert.Equal(stamp, (storedTodo.OrderId, storedTodo.OrderCode));
        var storedFault = await Get<IDeviceFaultReviewRepository>().GetAsync(fault.Id);
        var execution = Assert.Single(storedFault.FaultEvaluation.FaultEvaluationExecutions);
        Assert.Equal(stamp, (execution.CorrespondOrderId, execution.CorrespondOrderCode));
        // The fault review also keeps the code as a WorkOrderCode extra property.
        Assert.Equal(order.Code, storedFault.GetProperty("WorkOrderCode"));
    }

    [Fact]
    public async Task GetListDataAndItems_ReturnThatOrdersListOnly()
    {
        var maintenance = await MaintenanceAsync("Pump", "Fan");
        var pump = maintenance.Details.Single(x => x.DeviceName == "Pump");
        var file = await Get<IAttachmentManager>().CreateAsync("t1", "oil.jpg", "image/jpeg", 10);
        await Get<IListDataManager>().LinkAttachmentToItemAsync((await ListAsync(pump, ("Check oil", "Motor", null, null)))[0], file);
        // The fan now has a list too, so two orders are made, one per device.
        await ListAsync(maintenance.Details.Single(x => x.DeviceName == "Fan"), ("Check blade", "Rotor", null, null));
        // No state is passed, so the default is used.
        await Manager.CreateWorkOrderByDeviceReviewAsync(maintenance);
        var orders = await Get<IDeviceMainteabceWorkOrderRepository>().GetListAsync();
        var pumpOrder = orders.Single(x => x.Devices.Single().DeviceId == pump.DeviceId);

        // Fan items such as "Check blade" must not appear for the pump order.
        var items = await Manager.GetListDataItemsAsync(pumpOrder.Id);
        var list = await Manager.GetListDataAsync(pumpOrder.Id);

        Assert.Equal("Check oil", Assert.Single(items).Name);
        Assert.Equal(pumpOrder.GetEntityId(), list.List.EntityId);
        // The copied item points at the same attachment id.
        Assert.Equal(file.Id, Assert.Single(Assert.Single(list.Items).Attachments).Id);
        // An unsaved order with no list still gives a result whose Items is empty rather than
        // null.
        Assert.Empty((await Manager.GetListDataAsync(Order())).Items);
    }

    [Fact]
    public async Task ResultManager_LinksExistingAndNewFilesToThatResultOnly()
    {
        var manager = Get<IDeviceMainteabceWorkOrderResultManager>();
        var result = Guid.NewGuid();
        var file = await Get<IAttachmentManager>().CreateAsync("t1", "before.jpg", "image/jpeg", 10);

        // An existing attachment is linked by id; the next call makes a new file from name,
        // content type and size.
        await manager.AddAttachmentAsync(result, file.Id);
        await manager.AddAttachmentAsync(result, "t2", "after.jpg", "image/jpeg", 20);
        // Linked to another result id, so it must not be returned.
        await manager.AddAttachmentAsync(Guid.NewGuid(), "t3", "other.jpg", "image/jpeg", 30);

        // Names are sorted because retrieval order isn't checked.
        Assert.Equal(new[] { "after.jpg", "before.jpg" }, (await manager.GetAttachmentsAsync(result)).Select(x => x.FileName).OrderBy(x => x));
    }

    [Fact]
    public async Task CodeGenerator_PlanAndDailyCodes_DatedDistinctAndNeverRepeated()
    {
        var day = DateTime.Now.ToString("yyyyMMdd");
        // A stored plan code with sequence 0041 for today, so generation must continue past it.
        var saved = DeviceManagementCodeGenerator.PlanWorkOrderPrefix + day + "0041";
        await Get<IDeviceMainteabceWorkOrderRepository>().InsertAsync(new DeviceMainteabceWorkOrder(Guid.NewGuid(), Guid.NewGuid(), saved, "Saved", Begin, End));
        var codes = new List<string>();
        for (var i = 0; i < 3; i++)
        {
            codes.Add(await Get<IDeviceMainteabceCodeGenerator>().CreatePlanWorkOrderCodeAsync());
            codes.Add(await Get<IDeviceMainteabceCodeGenerator>().CreateDailyWorkOrderCodeAsync());
        }

        // The first plan code follows the stored one: 0041 gives 0042.
        Assert.Equal(DeviceManagementCodeGenerator.PlanWorkOrderPrefix + day + "0042", codes[0]);
        Assert.Equal(3, codes.Count(x => x.StartsWith(DeviceManagementCodeGenerator.PlanWorkOrderPrefix + day)));
        Assert.Equal(3, codes.Count(x => x.StartsWith(DeviceManagementCodeGenerator.DailyWorkOrderPrefix + day)));
        // Plan and daily codes use separate prefixes, and all six must differ.
        Assert.Equal(6, codes.Distinct().Count());
    }

    [Fact]
    public void WorkOrder_BeginAfterEnd_IsRefused()
    {
        // Begin after End is refused both at construction and in SetTaskDuration.
        Assert.Throws<ArgumentException>(() => new DeviceMainteabceWorkOrder(Guid.NewGuid(), Guid.NewGuid(), "C1", "N", End, Begin));
        var order = Order();

        Assert.Throws<ArgumentException>(() => order.SetTaskDuration(End, Begin));
        // The refused call leaves the window unchanged.
        Assert.Equal((Begin, End), (order.BeginTime, order.EndTime));
        // Equal begin and end are allowed.
        order.SetTaskDuration(End, End);
        Assert.Equal((End, End), (order.BeginTime, order.EndTime));
    }

    [Fact]
    public void SetExecutor_RaisesSendUserEvent()
    {
        var order = Order();
        var user = Guid.NewGuid();

        // The last argument reaches the event as SendSelf.
        order.SetExecutor(user, "Ann", true);

        Assert.Equal((user, "Ann"), (order.Executor, order.ExecutorName));
        // Exactly one local event is raised, carrying the order itself.
        var sent = Assert.IsType<DeviceMainteabceWorkOrderSendUserEventData>(Assert.Single(order.GetLocalEvents()));
        Assert.Same(order, sent.Entity);
        Assert.True(sent.SendSelf);
    }

    [Fact]
    public void DevicesArticlesAndSpareParts_AddedOnceUpdatedAndRemoved()
    {
        var (order, id) = (Order(), Guid.NewGuid());
        var result = new DeviceMainteabceWorkOrderResult(Guid.NewGuid(), order.Id, Guid.NewGuid());

        // Each id is used twice; the repeated AddDevice and AddArticle are ignored, so the first
        // names stay.
        order.AddDevice(id, "Pump").AddDevice(id, "Pump 2").AddArticle(id, "Manual").AddArticle(id, "Manual 2");
        // Spare parts are keyed by name: the second Belt replaces the first's code, count,
        // specification and unit, leaving two parts.
        result.AddOrUpdateSparePart("Belt", "B-1", 1, "A", "pc").AddOrUpdateSparePart("Oil", "O-1", 2, null, "l")
            .AddOrUpdateSparePart("Belt", "B-2", 3, "B", "set");

        Assert.Equal("Pump", Assert.Single(order.Devices).DeviceName);
        Assert.Equal("Manual", Assert.Single(order.Articles).ArticleTitle);
        var belt = result.SpareParts.Single(x => x.Name == "Belt");
        Assert.Equal((2, "B-2", 3m, "B", "set"), (result.SpareParts.Count, belt.Code, belt.Count, belt.Specification, belt.Unit));
        // Devices and articles are removed by id, spare parts by name.
        order.RemoveDevice(id).RemoveArticle(id);
        result.RemoveSparePart("Belt");
        Assert.Empty(order.Devices);
        Assert.Empty(order.Articles);
        Assert.Equal("Oil", Assert.Single(result.SpareParts).Name);
    }

    /// <summary>
    /// The extension results are computed by the caller; when none are given, only the two
    /// specifications are compared.
    /// </summary>
    private static void Agree(bool expected, DeviceMainteabceWorkOrder o, ISpecification<DeviceMainteabceWorkOrder> current,
        ISpecification<DeviceMainteabceWorkOrder> old, params bool[] extensions) =>
        Assert.All(extensions.Append(current.IsSatisfiedBy(o)).Append(old.IsSatisfiedBy(o)), x => Assert.Equal(expected, x));

    [Fact]
    public async Task AuditedSpecifications_FindTheOrderByTheUserWhoAddedItsAuditRecord()
    {
        var repository = Get<IDeviceMainteabceWorkOrderRepository>();
        // Stored as WaitAudit before any audit record exists.
        var order = await repository.InsertAsync(Order().SetState(WaitAudit));
        Guid a = Guid.NewGuid(), b = Guid.NewGuid();
        // The audit record is added and saved while the current user is a; b never adds one.
        using (Get<ICurrentUser>().Change(a))
        {
            order.AuditRecords.Add(new DeviceMainteabceWorkOrderAuditRecord(Guid.NewGuid(), order.Id, AuditResult.Approved));
            await repository.UpdateAsync(order);
        }

        // The N specification is checked as a repository query here, and in memory on the reloaded
        // order below.
        Assert.Single(await repository.GetListAsync(new N.WorkOrderIsAuditedSpecification(a).ToExpression()));
        Assert.Empty(await repository.GetListAsync(new N.WorkOrderIsAuditedSpecification(b).ToExpression()));
        var stored = await repository.GetAsync(order.Id);
        Agree(true, stored, new N.WorkOrderIsAuditedSpecification(a), new WorkOrderIsAuditedSpecification(a),
            WorkOrderStateExtensions.IsAudited(stored, a), DeviceMainteabceWorkOrderExtensions.IsAudited(stored, a));
        Agree(false, stored, new N.WorkOrderIsAuditedSpecification(b), new WorkOrderIsAuditedSpecification(b),
            WorkOrderStateExtensions.IsAudited(stored, b), DeviceMainteabceWorkOrderExtensions.IsAudited(stored, b));
    }

    /// <summary>
    /// Pending covers Pending, Distribution and Receive, while Ready matches none of the four state
    /// checks.
    /// </summary>
    [Theory]
    [InlineData(Ready, false, false, false, false)]
    [InlineData(Pending, true, false, false, false)]
    [InlineData(Distribution, true, false, false, false)]
    [InlineData(Receive, true, false, false, false)]
    [InlineData(Processing, false, true, false, false)]
    [InlineData(WaitAudit, false, false, true, false)]
    [InlineData(Completed, false, false, false, true)]
    public void StateSpecifications_OldAndNewNames_AgreeOnEachState(WorkOrderState state, bool pending, bool processing, bool auditing, bool completed)
    {
        // RealEndTime is an hour after End and now a day after End; with these, deferred-completed
        // is expected exactly where completed is.
        var o = Order().SetState(state).SetRealEndTime(End.AddHours(1));
        var now = End.AddDays(1);

        Agree(pending, o, new N.WorkOrderIsPendingSpecification(), new WorkOrderIsPendingSpecification(),
            WorkOrderStateExtensions.IsPending(o), DeviceMainteabceWorkOrderExtensions.IsPending(o));
        Agree(processing, o, new N.WorkOrderIsProcessingSpecification(), new WorkOrderIsProcessingSpecification(),
            WorkOrderStateExtensions.IsProcessing(o), DeviceMainteabceWorkOrderExtensions.IsProcessing(o));
        Agree(auditing, o, new N.WorkOrderIsAuditingSpecification(), new WorkOrderIsAuditingSpecification(),
            WorkOrderStateExtensions.IsAuditing(o), DeviceMainteabceWorkOrderExtensions.IsAuditing(o));
        Agree(completed, o, new N.WorkOrderIsCompletedSpecification(), new WorkOrderIsCompletedSpecification(),
            WorkOrderStateExtensions.IsCompleted(o), DeviceMainteabceWorkOrderExtensions.IsCompleted(o));
        Agree(completed, o, new N.WorkOrderIsDeferredCompletedSpecification(), new WorkOrderIsDeferredCompletedSpecification(),
            WorkOrderStateExtensions.IsDeferredCompleted(o), DeviceMainteabceWorkOrderExtensions.IsDeferredCompleted(o));
        // With now past End, every state but WaitAudit and Completed counts as
        // deferred-unfinished, Ready included.
        Agree(!auditing && !completed, o, new N.WorkOrderIsDeferredUnfinishedSpecification(now), new WorkOrderIsDeferredUnfinishedSpecification(now),
            WorkOrderStateExtensions.IsDeferredUnfinished(o, now), DeviceMainteabceWorkOrderExtensions.IsDeferredUnfinished(o, now));
        // Deferred-pending holds for Ready, Pending, Distribution and Receive; no extension
        // results are compared.
        Agree(!processing && !auditing && !completed, o, new N.WorkOrderIsDeferredPendingSpecification(now), new WorkOrderIsDeferredPendingSpecification(now));
        // At now = Begin, before End, neither deferred specification holds for any state.
        Agree(false, o, new N.WorkOrderIsDeferredUnfinishedSpecification(Begin), new WorkOrderIsDeferredPendingSpecification(Begin));
    }

    /// <summary>
    /// A null isDeferred matches every row. Otherwise a set RealEndTime, not now, is compared with
    /// End: RealEnd at End+1h counts as deferred even with now at End-5h. false inverts each
    /// answer.
    /// </summary>
    [Theory]
    [InlineData(null, 1, null, true)]
    [InlineData(1, -5, true, true)]
    [InlineData(-1, 5, true, false)]
    [InlineData(null, 1, true, true)]
    [InlineData(null, -1, true, false)]
    [InlineData(1, -5, false, false)]
    [InlineData(-1, 5, false, true)]
    [InlineData(null, -1, false, true)]
    public void DeferredSpecification_UsesRealEndOrNowAgainstEnd(int? realEndHours, int nowHours, bool? isDeferred, bool expected)
    {
        var o = Order();
        if (realEndHours.HasValue)
        {
            o.SetRealEndTime(End.AddHours(realEndHours.Value));
        }
        var now = End.AddHours(nowHours);

        Agree(expected, o, new N.WorkOrderIsDeferredSpecification(now, isDeferred), new WorkOrderIsDeferredSpecification(now, isDeferred));
    }

    /// <summary>
    /// null matches; otherwise the text is found in the order name, a device name or a device code,
    /// e.g. "care" in "Pump care".
    /// </summary>
    [Theory]
    [InlineData(null, true)]
    [InlineData("care", true)]
    [InlineData("Fan", true)]
    [InlineData("F-9", true)]
    [InlineData("Boiler", false)]
    public void FilterSpecification_MatchesNameOrDeviceNameOrCode(string filter, bool expected)
    {
        // The third argument is the device code matched by "F-9".
        var o = Order().AddDevice(Guid.NewGuid(), "Fan", "F-9");

        Assert.Equal(expected, new WorkOrderFilterSpecification(filter).IsSatisfiedBy(o));
    }

    [Fact]
    public void WorkOrderStateSpecification_FiltersByStatesAndGroupOrMachiningIds()
    {
        var listed = Order().SetState(WaitAudit);
        var unlisted = Order().SetState(WaitAudit);
        var completed = Order().SetState(Completed);
        var ids = new List<Guid> { listed.Id };
        // The specification takes states, an optional id list and a type; an empty state list
        // matches, as the first check shows.
        bool Ok(DeviceMainteabceWorkOrder o, DeviceMainteabceType? type, List<Guid> workOrderIds, params WorkOrderState[] states) =>
            new N.WorkOrderStateSpecification(states.ToList(), workOrderIds, type).IsSatisfiedBy(o);

        Assert.True(Ok(unlisted, Group, ids));
        Assert.False(Ok(listed, Group, ids, Pending));
        Assert.True(Ok(listed, Group, ids, WaitAudit));
        // With ids given, an unlisted WaitAudit order fails for Group and for Machining.
        Assert.False(Ok(unlisted, Group, ids, WaitAudit));
        Assert.False(Ok(unlisted, Machining, ids, WaitAudit));
        // A Completed order outside the list fails even when Completed is requested.
        Assert.False(Ok(completed, Group, ids, Completed));
        // Standard admits the unlisted WaitAudit order that Group refused.
        Assert.True(Ok(unlisted, Standard, ids, WaitAudit));
        // Adding Pending to the states, or passing no id list, lets the unlisted order through.
        Assert.True(Ok(unlisted, Group, ids, WaitAudit, Pending));
        Assert.True(Ok(unlisted, Group, null, WaitAudit));
        // Set to Completed, the listed order still passes for Machining with only WaitAudit
        // requested.
        Assert.True(Ok(listed.SetState(Completed), Machining, ids, WaitAudit));
        // Standard refuses the listed order.
        Assert.False(Ok(listed, Standard, ids, WaitAudit));
    }
}

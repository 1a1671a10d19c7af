/*
 * Covers maintenance plans and packages as in-memory aggregates, plus the state and filter
 * specifications used to select plans, groups and maintenances. Helpers build a plan spanning nine
 * months from a fixed day, add pump devices to it, and build a package holding two devices in
 * group A. Package state is derived from its devices' states, which the theory cases pin down, and
 * one test stores a package to show that derived state survives a repository round trip. The last
 * test publishes a group audit result on the local bus after checking which handler is registered
 * for it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.Auditing;
using Jalrinix.DeviceManagement.Audits;
using Jalrinix.DeviceManagement.DeviceMainteabces;
using Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabcePlans;
using Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabces;
using Jalrinix.DeviceManagement.DeviceMainteabces.Groups;
using Jalrinix.DeviceManagement.DeviceMainteabces.Packages;
using Jalrinix.DeviceManagement.DeviceMainteabces.Packagess;
using Jalrinix.DeviceManagement.DeviceMainteabces.PlannedDeviceMainteabces.DeviceMainteabcePlans;
using Jalrinix.DeviceManagement.DeviceMainteabces.PlannedDeviceMainteabces.Groups;
using Volo.Abp.EventBus;
using Volo.Abp.EventBus.Local;
using Xunit;
using G = Jalrinix.DeviceManagement.DeviceMainteabces.Groups.DeviceMainteabceGroupState;
using P = Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabcePlans.DeviceMainteabcePlanState;
using S = Jalrinix.DeviceManagement.DeviceMainteabces.Packages.DeviceMainteabcePackageState;

namespace Jalrinix.DeviceManagement.Tests;

public class PlanAndPackageTests : DeviceManagementTestBase
{
    /// <summary>
    /// A fixed day keeps begin and end times the same on every run.
    /// </summary>
    private static readonly DateTime Day = new(2025, 3, 1);

    private static DeviceMainteabcePlan Plan() => new(Guid.NewGuid(), "2025 plan", Day, Day.AddMonths(9));

    /// <summary>
    /// UpdateDevice and RemoveDevice later find the device by this device id, not by the plan
    /// device's own id.
    /// </summary>
    private static DeviceMainteabcePlan AddPump(DeviceMainteabcePlan plan, Guid deviceId) =>
        plan.AddDevice(Guid.NewGuid(), deviceId, "Pump", "P-1", null, "Hall", "WC1", true, null, null);

    /// <summary>
    /// Two devices share group A and the same one-day window, so the state tests can change each
    /// device separately.
    /// </summary>
    private static DeviceMainteabcePackage Package(Guid first, Guid second) =>
        new DeviceMainteabcePackage(Guid.NewGuid(), Guid.NewGuid(), Day, Day.AddDays(7), 3)
            .AddDevice(first, Day, Day.AddDays(1), "A").AddDevice(second, Day, Day.AddDays(1), "A");

    [Fact]
    public void PlanDevices_AddUpdateRemove_AndPublish()
    {
        var plan = Plan();
        var pump = Guid.NewGuid();

        AddPump(plan, pump);
        var device = Assert.Single(plan.Devices);
        // The added device copies the plan's id and name, and DeviceAmount counts it.
        Assert.Equal((plan.Id, "2025 plan", 1), (device.DeviceMainteabcePlanId, device.DeviceMainteabcePlanName, plan.DeviceAmount));
        // Updates the same instance held in Devices, so the reference captured above sees the new
        // name, place and flag.
        plan.UpdateDevice(pump, "Main pump", "P-1", null, "Cellar", "WC2", false, "moved");
        Assert.Equal(("Main pump", "Cellar", false), (device.DeviceName, device.PlaceOfStorage, device.IsMainteabce));
        plan.RemoveDevice(pump);
        Assert.Empty(plan.Devices);
        Assert.Equal(0, plan.DeviceAmount);

        // Publishing marks the plan published and sets FlowCompleted, even with no devices left.
        plan.Publish();
        Assert.True(plan.IsPublish);
        Assert.Equal(P.FlowCompleted, plan.State);
    }

    [Fact]
    public void PlanDeviceAmount_CountsTheDevicesItHolds()
    {
        var plan = Plan();

        AddPump(plan, Guid.NewGuid());
        AddPump(plan, Guid.NewGuid());
        Assert.Equal(plan.Devices.Count, plan.DeviceAmount);

        // Removing an unknown device id changes nothing, and DeviceAmount stays equal to the
        // device count.
        plan.RemoveDevice(Guid.NewGuid());
        Assert.Equal(plan.Devices.Count, plan.DeviceAmount);
    }

    [Fact]
    public void PlanStateSpecification_FiltersByStateOrByAuditedIds()
    {
        var published = Plan().Publish();
        var listed = Plan();
        bool Ok(DeviceMainteabcePlan p, P? state, List<Guid> ids = null) =>
            new DeviceMainteabcePlanStateSpecification(state, ids).IsSatisfiedBy(p);

        // A null state lets any plan through, and FlowCompleted passes only the published plan.
        Assert.True(Ok(listed, null));
        Assert.True(Ok(published, P.FlowCompleted));
        Assert.False(Ok(listed, P.FlowCompleted));
        // With Audited plus ids, the id list decides: the listed unpublished plan passes and the
        // published plan outside the list fails; without ids, Audited lets the published plan
        // through.
        Assert.True(Ok(listed, P.Audited, new() { listed.Id }));
        Assert.False(Ok(published, P.Audited, new() { listed.Id }));
        Assert.True(Ok(published, P.Audited));
    }

    [Fact]
    public void GroupStateSpecification_FiltersAuditedByIds()
    {
        var listed = new DeviceMainteabceGroup(Guid.NewGuid(), "G1", "Pumps");
        var other = new DeviceMainteabceGroup(Guid.NewGuid(), "G2", "Fans");
        var ids = new List<Guid> { listed.Id };
        bool Ok(DeviceMainteabceGroup g, G? state, List<Guid> auditIds) =>
            new DeviceMainteabceGroupStateSpecification(state, auditIds).IsSatisfiedBy(g);

        // A null state ignores the id list; Audited with ids keeps only listed groups, and Audited
        // with null ids keeps all.
        Assert.True(Ok(other, null, ids));
        Assert.True(Ok(listed, G.Audited, ids));
        Assert.False(Ok(other, G.Audited, ids));
        Assert.True(Ok(other, G.Audited, null));
    }

    [Fact]
    public void MaintenanceStateSpecification_FiltersByAuditStateOrByIdsForAll()
    {
        var approved = new DeviceMainteabce(Guid.NewGuid(), "M1", "Pump care", 1).SetAuditState(AuditState.Approved);
        var pending = new DeviceMainteabce(Guid.NewGuid(), "M2", "Fan care", 1).SetAuditState(AuditState.Pending);
        var ids = new List<Guid> { pending.Id };
        bool Ok(DeviceMainteabce m, AuditState? state, List<Guid> auditIds) =>
            new DeviceMainteabceStateSpecification(state, auditIds).IsSatisfiedBy(m);

        // A concrete state such as Approved matches on audit state and ignores ids, so a pending
        // maintenance fails even when listed; All with ids keeps only listed ones; a null state,
        // or All without ids, keeps everything.
        Assert.True(Ok(approved, AuditState.Approved, null));
        Assert.False(Ok(pending, AuditState.Approved, null));
        Assert.False(Ok(pending, AuditState.Approved, ids));
        Assert.True(Ok(pending, AuditState.All, ids));
        Assert.False(Ok(approved, AuditState.All, ids));
        Assert.True(Ok(approved, null, ids));
        Assert.True(Ok(approved, null, null));
        Assert.True(Ok(approved, AuditState.All, null));
    }

    [Theory]
    [InlineData(null, true)]
    [InlineData("Pump", true)]
    [InlineData("yearly", true)]
    [InlineData("Hydraulic", true)]
    [InlineData("X200", true)]
    [InlineData("Boiler", false)]
    public void MaintenanceFilter_MatchesNameDescriptionSystemTypeOrModel(string filter, bool expected)
    {
        // Each matching filter appears in one field: the name, description, system type name or
        // model name.
        var full = new DeviceMainteabce(Guid.NewGuid(), "M1", "Pump care", 1, description: "yearly check",
            systemTypeName: "Hydraulic", deviceInstanceModelName: "X200");
        var bare = new DeviceMainteabce(Guid.NewGuid(), "M2", "Fan care", 1);

        Assert.Equal(expected, new DeviceMainteabceFilterSpecification(filter).IsSatisfiedBy(full));
        // The bare maintenance has no description, system type or model, and none of the filters
        // occur in its code or name, so only null matches it.
        Assert.Equal(filter == null, new DeviceMainteabceFilterSpecification(filter).IsSatisfiedBy(bare));
    }

    [Fact]
    public async Task Package_DevicesAddedOnceUpdated_AndStoredWithStateFromDevices()
    {
        var pump = Guid.NewGuid();
        // The same device id is added twice, yet a single entry remains.
        var package = new DeviceMainteabcePackage(Guid.NewGuid(), Guid.NewGuid(), Day, Day.AddDays(7), 3)
            .AddDevice(pump, Day, Day.AddDays(1), "A").AddDevice(pump, Day, Day.AddDays(2), "B");
        var device = Assert.Single(package.Devices);

        package.UpdateDevice(pump, Day.AddDays(1), Day.AddDays(3), "C");
        Assert.Equal((Day.AddDays(1), Day.AddDays(3), "C"), (device.Begin, device.End, device.Group));

        var packages = Get<IDeviceMainteabcePackageRepository>();
        // UpdateDeviceState returns the package, so its state is set to Receive before insertion;
        // the read shows the state derived from its only device is stored.
        await packages.InsertAsync(package.UpdateDeviceState(pump, S.Receive));
        Assert.Equal(S.Receive, (await packages.GetAsync(package.Id)).State);
    }

    /// <summary>
    /// Equal device states carry over to the package; Completed with Cancel gives Completed, and
    /// Processing with Completed gives Processing.
    /// </summary>
    [Theory]
    [InlineData(S.Distribution, S.Distribution, S.Distribution)]
    [InlineData(S.Receive, S.Receive, S.Receive)]
    [InlineData(S.Completed, S.Completed, S.Completed)]
    [InlineData(S.Completed, S.Cancel, S.Completed)]
    [InlineData(S.Processing, S.Completed, S.Processing)]
    public void UpdateDeviceState_SyncsPackageState(S first, S second, S expected)
    {
        var (a, b) = (Guid.NewGuid(), Guid.NewGuid());

        var package = Package(a, b).UpdateDeviceState(a, first).UpdateDeviceState(b, second);

        Assert.Equal(expected, package.State);
    }

    [Fact]
    public void RemoveDevice_LeavesItOutOfThePackageState()
    {
        var (a, b) = (Guid.NewGuid(), Guid.NewGuid());
        var package = Package(a, b).UpdateDeviceState(a, S.Completed);
        // One device still Pending keeps the whole package Pending.
        Assert.Equal(S.Pending, package.State);

        package.RemoveDevice(b);

        // Once b is removed, only a's Completed state counts.
        Assert.Equal(S.Completed, package.State);
    }

    [Fact]
    public async Task GroupAuditResult_ReachesItsHandler()
    {
        // Checks the registered handler type, then publishes an event that carries only the entity
        // type name; the test passes when publishing completes without throwing.
        Assert.IsType<DeviceMainteabceGroupStateLocalEventHandler>(Get<ILocalEventHandler<AuditResultEventData<DeviceMainteabceGroup>>>());

        await Get<ILocalEventBus>().PublishAsync(new AuditResultEventData<DeviceMainteabceGroup> { EntityTypeName = typeof(DeviceMainteabceGroup).FullName });
    }
}

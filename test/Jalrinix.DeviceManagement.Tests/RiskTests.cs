/*
 * Supplies a seed configuration of risk ranks and one risk assessment, and checks what the seeders
 * build from it. Seeds.Build writes these as flat colon-separated keys with numeric indexes, and
 * RiskTests hands that dictionary to the test base. Each test then runs a seeder, often for the
 * host and then for a tenant. It reads the results through repositories and managers. The tenant
 * checks switch ICurrentTenant so the repositories see only that tenant's rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.Products;
using Jalrinix.DeviceManagement.RiskAssessments;
using Jalrinix.DeviceManagement.RiskAssessments.DataSeed;
using Jalrinix.DeviceManagement.RiskRanks;
using Jalrinix.DeviceManagement.RiskRanks.DataSeed;
using Volo.Abp.Data;
using Volo.Abp.MultiTenancy;
using Xunit;

namespace Jalrinix.DeviceManagement.Tests;

/// <summary>Seed configuration: ranks [0, 100], (100, 300), (300, open); the RPN assessment with latitudes S and P.</summary>
internal static class Seeds
{
    /// <summary>
    /// Built once and shared by every RiskTests instance; nothing writes to it after Build.
    /// </summary>
    public static readonly Dictionary<string, string> Config = Build();

    private static Dictionary<string, string> Build()
    {
        var config = new Dictionary<string, string>();
        // Each row lines up by index with keys: name, lower bound and its comparison, upper bound
        // and its comparison. 低 is closed at both ends, 中 open at both, and 高 has null upper
        // fields, so it has no upper limit.
        string[][] ranks = [["低", "0", ">=", "100", "<="], ["中", "100", ">", "300", "<"], ["高", "300", ">", null, null]];
        string[] keys = ["Name", "RiskRankScope:MinValue", "RiskRankScope:MinSymbol", "RiskRankScope:MaxValue", "RiskRankScope:MaxSymbol"];
        for (var i = 0; i < ranks.Length; i++)
        {
            config[$"RiskRanksDataSeed:RiskRanks:{i}:Color"] = "#" + i;
            for (var k = 0; k < keys.Length; k++)
            {
                // Keys take the configuration path form Section:Array:index:Property, e.g.
                // RiskRanksDataSeed:RiskRanks:1:RiskRankScope:MinValue.
                config[$"RiskRanksDataSeed:RiskRanks:{i}:{keys[k]}"] = ranks[i][k];
            }
        }

        // Prefixes for assessment 0 and its latitudes 0 and 1; the script also names D, but this
        // configuration defines only S and P.
        const string a = "RiskAssessmentsDataSeed:RiskAssessments:0:";
        const string s = a + "RiskLatitudes:0:";
        const string p = a + "RiskLatitudes:1:";
        // S has two scopes: scope 1 with one grading and no description, scope 10 with a
        // description and two ordered gradings; P has one scope.
        foreach (var (key, value) in new[]
                 {
                     (a + "Name", "RPN"), (a + "DisplayName", "风险优先数"), (a + "Script", "P*S*D"), (a + "IsSystem", "true"),
                     (s + "Name", "S"), (s + "FullName", "严重度"),
                     (s + "RiskLatitudeScopes:0:Scope", "1"), (s + "RiskLatitudeScopes:0:RiskLatitudeScopeGradings:0", "无影响"),
                     (s + "RiskLatitudeScopes:1:Scope", "10"), (s + "RiskLatitudeScopes:1:Description", "严重"),
                     (s + "RiskLatitudeScopes:1:RiskLatitudeScopeGradings:0", "停机"), (s + "RiskLatitudeScopes:1:RiskLatitudeScopeGradings:1", "危及安全"),
                     (p + "Name", "P"), (p + "FullName", "频度"),
                     (p + "RiskLatitudeScopes:0:Scope", "5"), (p + "RiskLatitudeScopes:0:RiskLatitudeScopeGradings:0", "每年数次")
                 })
        {
            config[key] = value;
        }
        return config;
    }
}

public class RiskTests : DeviceManagementTestBase
{
    public RiskTests() : base(Seeds.Config)
    {
    }

    [Fact]
    public async Task FindsTheRankOfAScoreAndOfSeveral()
    {
        await Get<IRiskRankDataSeeder>().SeedAsync();
        var manager = Get<IRiskRankManager>();

        // 50 lies in [0, 100]. For 50 and 350 the expected 中 fits their mean, 200, in (100, 300);
        // neither score alone, nor their sum 400, falls in that rank.
        Assert.Equal("低", (await manager.FindByScopeAsync(50)).Name);
        Assert.Equal("中", (await manager.FindByScopesAsync([50m, 350m])).Name);
    }

    /// <summary>
    /// Attribute arguments can't be decimal, so scores come in as double and are cast. 300 is
    /// refused by 中's "&lt;" and 高's "&gt;", so like -1 it falls in no rank.
    /// </summary>
    [Theory]
    [InlineData(-1, null)]
    [InlineData(0, "低")]
    [InlineData(100, "低")]
    [InlineData(100.5, "中")]
    [InlineData(300, null)]
    [InlineData(300.5, "高")]
    [InlineData(1000000, "高")]
    public async Task ScoresOnARanksEdgesAndOutsideEveryRank(double score, string? rank)
    {
        await Get<IRiskRankDataSeeder>().SeedAsync();

        // The ?. turns a missing rank into null for the null cases.
        Assert.Equal(rank, (await Get<IRiskRankManager>().FindByScopeAsync((decimal)score))?.Name);
    }

    [Fact]
    public async Task SeedsRanksOncePerTenant()
    {
        var seeder = Get<IRiskRankDataSeeder>();
        var repository = Get<IRiskRankRepository>();
        var tenant = Guid.NewGuid();
        await seeder.SeedAsync();
        // The second host call must add nothing; the tenant call makes its own set.
        await seeder.SeedAsync(tenant);
        await seeder.SeedAsync();

        // Three host rows means the repeated host seed was skipped and the tenant's rows are
        // hidden by the tenant filter.
        Assert.Equal(3, (await repository.GetListAsync()).Count);
        using (Get<ICurrentTenant>().Change(tenant))
        {
            var ranks = await repository.GetListAsync();
            // The tenant's ranks come back in seed order with its id, and a lookup inside that
            // tenant finds its own rank.
            Assert.Equal(new[] { "低", "中", "高" }, ranks.Select(r => r.Name));
            Assert.All(ranks, r => Assert.Equal(tenant, r.TenantId));
            Assert.Equal(tenant, (await Get<IRiskRankManager>().FindByScopeAsync(50)).TenantId);
        }
    }

    [Fact]
    public async Task SeedsAssessmentsWithLatitudesScopesAndGradings()
    {
        await Get<IRiskAssessmentDataSeeder>().SeedAsync();

        var assessment = await Get<IRiskAssessmentRepository>().FindByNameAsync("RPN");
        Assert.Equal(("风险优先数", "P*S*D", true), (assessment.DisplayName, assessment.Script, assessment.IsSystem));
        var latitudes = Get<IRiskLatitudeRepository>();
        var severity = await latitudes.FindByNameAsync("S", assessment.Id);
        Assert.Equal("严重度", severity.FullName);
        // Scopes keep configuration order, and each stores its latitude's id and name.
        Assert.Equal(new[] { 1m, 10m }, severity.RiskLatitudeScopes.Select(x => x.Scope));
        Assert.All(severity.RiskLatitudeScopes, x => Assert.Equal((severity.Id, "S"), (x.LatitudeId, x.LatitudeName)));
        Assert.Equal(new[] { "停机", "危及安全" }, severity.RiskLatitudeScopes[1].RiskLatitudeScopeGradings.Select(g => g.Description));
        Assert.NotNull(await latitudes.FindByNameAsync("P", assessment.Id));
        // Latitudes are looked up within an assessment, so a known name under an unknown
        // assessment id gives null.
        Assert.Null(await latitudes.FindByNameAsync("S", Guid.NewGuid()));
    }

    [Fact]
    public async Task SeedsAssessmentsOncePerTenant()
    {
        var seeder = Get<IRiskAssessmentDataSeeder>();
        var tenant = Guid.NewGuid();
        await seeder.SeedAsync();
        await seeder.SeedAsync();
        await seeder.SeedAsync(tenant);

        // Two host seeds still leave one assessment with two latitudes.
        Assert.Single(await Get<IRiskAssessmentRepository>().GetListAsync());
        Assert.Equal(2, (await Get<IRiskLatitudeRepository>().GetListAsync()).Count);
        using (Get<ICurrentTenant>().Change(tenant))
        {
            var assessment = await Get<IRiskAssessmentRepository>().FindByNameAsync("RPN");
            Assert.Equal(tenant, assessment.TenantId);
            var latitudes = await Get<IRiskLatitudeRepository>().GetListAsync();
            Assert.Equal(2, latitudes.Count);
            // The tenant's latitudes point at the tenant's own assessment.
            Assert.All(latitudes, l => Assert.Equal((assessment.Id, (Guid?)tenant), (l.RiskAssessmentId, l.TenantId)));
        }
    }

    [Fact]
    public async Task DataSeederSeedsTheRpnDefinitionAndProductLevels()
    {
        // A context without a tenant id seeds the host.
        await Get<IDataSeeder>().SeedAsync(new DataSeedContext());

        var rpn = await Get<IRiskAssessmentRepository>().FindByNameAsync("RPN");
        Assert.Equal(("P*S*D", true), (rpn.Script, rpn.IsSystem));
        var latitudes = await Get<IRiskLatitudeRepository>().GetListAsync(x => x.RiskAssessmentId == rpn.Id);
        // Besides S and P, RPN ends up with a D latitude; names are sorted because order isn't
        // checked.
        Assert.Equal(new[] { "D", "P", "S" }, latitudes.Select(x => x.Name).OrderBy(x => x));
        // Product levels are compared in this exact order.
        Assert.Equal(new[] { "系统", "分系统", "子系统", "单机", "设备", "LRU", "SRU" },
            (await Get<IProductLevelRepository>().GetListAsync()).Select(x => x.Name));
    }

    [Fact]
    public async Task DataSeederAddsOnlyWhatIsMissingPerTenant()
    {
        var seeder = Get<IDataSeeder>();
        var tenant = Guid.NewGuid();
        // RPN already exists with S and P before the general seeder runs, so it must add only D.
        await Get<IRiskAssessmentDataSeeder>().SeedAsync();
        await seeder.SeedAsync(new DataSeedContext());
        await seeder.SeedAsync(new DataSeedContext());
        await seeder.SeedAsync(new DataSeedContext(tenant));

        // Two more host runs leave exactly D, P and S and seven levels, with no duplicates.
        Assert.Equal(new[] { "D", "P", "S" }, (await Get<IRiskLatitudeRepository>().GetListAsync()).Select(x => x.Name).OrderBy(x => x));
        Assert.Equal(7, (await Get<IProductLevelRepository>().GetListAsync()).Count);
        using (Get<ICurrentTenant>().Change(tenant))
        {
            var rpn = await Get<IRiskAssessmentRepository>().FindByNameAsync("RPN");
            Assert.Equal(tenant, rpn.TenantId);
            // The tenant, seeded once, gets all three latitudes and seven levels of its own.
            Assert.Equal(3, (await Get<IRiskLatitudeRepository>().GetListAsync(x => x.RiskAssessmentId == rpn.Id)).Count);
            Assert.All(await Get<IProductLevelRepository>().GetListAsync(), l => Assert.Equal(tenant, l.TenantId));
            Assert.Equal(7, (await Get<IProductLevelRepository>().GetListAsync()).Count);
        }
    }
}

/*
 * Builds configuration from appsettings.json in the app's base directory, starts an ABP
 * application rooted at the host module and seeds risk ranks, risk assessments and general data.
 * It then parses the command-line scores and prints the risk rank found for their average. Seeding
 * runs before the arguments are checked, so even a call without scores writes seed data first.
 * Exit code is 1 when no score is given or one fails to parse, and 0 otherwise.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement;
using Jalrinix.DeviceManagement.RiskAssessments.DataSeed;
using Jalrinix.DeviceManagement.RiskRanks;
using Jalrinix.DeviceManagement.RiskRanks.DataSeed;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.Modularity;

namespace Jalrinix.DeviceManagement.Host;

/// <summary>
/// The example host's startup module: it only depends on the device management domain module.
/// </summary>
[DependsOn(typeof(DeviceManagementDomainModule))]
public class DeviceManagementHostModule : AbpModule
{
}

public static class Program
{
    public static async Task<int> Main(string[] args)
    {
        var configuration = new ConfigurationBuilder()
            .SetBasePath(AppContext.BaseDirectory)
            .AddJsonFile("appsettings.json")
            .Build();
        using var application = AbpApplicationFactory.Create<DeviceManagementHostModule>(configuration);
        application.Initialize();
        var services = application.ServiceProvider;

        await services.GetRequiredService<IRiskRankDataSeeder>().SeedAsync();
        await services.GetRequiredService<IRiskAssessmentDataSeeder>().SeedAsync();
        await services.GetRequiredService<IDataSeeder>().SeedAsync(new DataSeedContext());

        if (args.Length == 0)
        {
            Console.WriteLine("Give one or more risk scores, e.g.: 120 200");
            return 1;
        }
        var scores = new decimal[args.Length];
        for (var i = 0; i < args.Length; i++)
        {
            // Invariant culture with NumberStyles.Number accepts "120.5" and group separators, so
            // "1,200" reads as 1200; an exponent such as "1e3" fails.
            if (!decimal.TryParse(args[i], NumberStyles.Number, CultureInfo.InvariantCulture, out scores[i]))
            {
                Console.WriteLine($"Not a number: {args[i]}");
                return 1;
            }
        }

        // The manager receives every score, so "120 200" is looked up as their average, 160.
        var rank = await services.GetRequiredService<IRiskRankManager>().FindByScopesAsync(scores);
        // The printed average is computed again here; a null rank means no stored range covers it.
        Console.WriteLine(rank == null
            ? $"No risk rank covers the score {scores.Average()}."
            : $"Score {scores.Average()}: risk rank {rank.Name} ({rank.Color})");
        return 0;
    }
}

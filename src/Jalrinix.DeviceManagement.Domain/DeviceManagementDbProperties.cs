// ReSharper disable once CheckNamespace
namespace Jalrinix.DeviceManagement;

public static class DeviceManagementDbProperties
{
    public static string DbTablePrefix { get; set; } = "Dm"; 

    /// <summary>
    /// A null schema leaves table placement to the database provider's default schema.
    /// </summary>
    public static string DbSchema { get; set; } = null;

    public const string ConnectionStringName = "DeviceManagement";
}

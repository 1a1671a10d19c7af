/*
 * Registers six device-maintenance settings with their defaults and localized display names.
 * Values are stored as strings: flags default to "false", and the template id and callback URL
 * default to an empty string.
 */
using Jalrinix.DeviceManagement.Localization;
using Volo.Abp.Localization;
using Volo.Abp.Settings;

namespace Jalrinix.DeviceManagement.Settings;

public class DeviceManagementSettingDefinitionProvider : SettingDefinitionProvider
{
    public override void Define(ISettingDefinitionContext context)
    {

        // None of these settings is sent to clients, so they can only be read on the server.
        context.Add(
            new SettingDefinition(
                name: "DeviceMainteabce.NeedAudit",
                defaultValue: "false",
                displayName: L("DeviceMainteabceSettings:NeedAudit"),
                isVisibleToClients: false
            ),
            new SettingDefinition(
                name: "DeviceMainteabce.UseWorkflow",
                defaultValue: "false",
                displayName: L("DeviceMainteabceSettings:UseWorkflow"),
                isVisibleToClients: false
            ),
            new SettingDefinition(
                name: "DeviceMainteabce.WorkflowTemplateId",
                defaultValue: "",
                displayName: L("DeviceMainteabceSettings:WorkflowTemplateId"),
                isVisibleToClients: false
            ),
            new SettingDefinition(
                name: "DeviceMainteabce.WorkflowCallBackUrl",
                defaultValue: "",
                displayName: L("DeviceMainteabceSettings:WorkflowCallBackUrl"),
                isVisibleToClients: false
            ),
            new SettingDefinition(
                name: "DeviceMainteabcePackage.AutoAffirm",
                defaultValue: "false",
                displayName: L("DeviceMainteabcePackageSettings:AutoAffirm"),
                isVisibleToClients: false
            ),
                        new SettingDefinition(
                name: "DeviceMainteabceWorkOrder.AutoBorrow",
                defaultValue: "false",
                displayName: L("DeviceMainteabceWorkOrderSettings:AutoBorrow"),
                isVisibleToClients: false
            )
        );
    }

    /// <summary>
    /// Wraps a key as a localizable string from DeviceManagementResource. It is resolved to text
    /// only when the string is displayed.
    /// </summary>
    public LocalizableString L(string display)
    {
        return new LocalizableString(typeof(DeviceManagementResource), display);
    }
}

using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;

namespace Jalrinix.DeviceManagement.DeviceMainteabces
{
    //计划工单及日工单编码生成器
    public interface IDeviceMainteabceCodeGenerator : ITransientDependency
    {
        // 计划工单编码
        Task<string> CreatePlanWorkOrderCodeAsync();

        // 日工单编码
        Task<string> CreateDailyWorkOrderCodeAsync();
    }
}

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.DeviceMainteabces;
using Volo.Abp.DependencyInjection;

namespace Jalrinix.DeviceManagement.CodeGenerator
{
    /// <summary>
    /// 计划工单及日工单编码生成器：前缀 + 当天日期 + 流水号
    /// </summary>
    public class DeviceManagementCodeGenerator : IDeviceMainteabceCodeGenerator, ISingletonDependency
    {
        public const string PlanWorkOrderPrefix = "PW";
        public const string DailyWorkOrderPrefix = "DW";

        private readonly Dictionary<string, int> _lastNumbers = new Dictionary<string, int>();

        public Task<string> CreatePlanWorkOrderCodeAsync() => Task.FromResult(Next(PlanWorkOrderPrefix));

        public Task<string> CreateDailyWorkOrderCodeAsync() => Task.FromResult(Next(DailyWorkOrderPrefix));

        private string Next(string prefix)
        {
            var key = prefix + DateTime.Now.ToString("yyyyMMdd");
            lock (_lastNumbers)
            {
                _lastNumbers[key] = _lastNumbers.GetValueOrDefault(key) + 1;
                return key + _lastNumbers[key].ToString("D4");
            }
        }
    }
}

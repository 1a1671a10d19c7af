/*
 * Produces work-order codes made of a prefix, the local date as yyyyMMdd and a four-digit
 * sequence, for example PW, eight date digits, then 0001. Each call continues from the highest
 * stored code with the same prefix and day and from a per-key counter kept by this singleton.
 * Codes handed out but not yet saved are therefore not issued twice within one process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.DeviceMainteabces;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;

namespace Jalrinix.DeviceManagement.CodeGenerator
{
    /// <summary>
    /// 计划工单及日工单编码生成器：前缀 + 当天日期 + 流水号（流水号接着已保存工单的最大编码）
    /// </summary>
    public class DeviceManagementCodeGenerator : IDeviceMainteabceCodeGenerator, ISingletonDependency
    {
        public const string PlanWorkOrderPrefix = "PW";
        public const string DailyWorkOrderPrefix = "DW";

        /// <summary>
        /// Last sequence issued per prefix-and-day key; entries are never removed.
        /// </summary>
        private readonly Dictionary<string, int> _lastNumbers = new Dictionary<string, int>();
        private readonly IDeviceMainteabceWorkOrderRepository _workOrderRepository;

        public DeviceManagementCodeGenerator(IDeviceMainteabceWorkOrderRepository workOrderRepository)
        {
            _workOrderRepository = workOrderRepository;
        }

        public Task<string> CreatePlanWorkOrderCodeAsync() => NextAsync(PlanWorkOrderPrefix);

        public Task<string> CreateDailyWorkOrderCodeAsync() => NextAsync(DailyWorkOrderPrefix);

        private async Task<string> NextAsync(string prefix)
        {
            var key = prefix + DateTime.Now.ToString("yyyyMMdd");
            var lastCode = await (await _workOrderRepository.GetQueryableAsync())
                .Where(x => x.Code.StartsWith(key)).OrderByDescending(x => x.Code).Select(x => x.Code)
                .FirstOrDefaultAsync();
            // Reads the digits after the key, so a stored code ending in 0007 gives 7.
            var lastSaved = lastCode == null ? 0 : int.Parse(lastCode.Substring(key.Length));
            lock (_lastNumbers)
            {
                // Lock because the singleton is shared by concurrent calls. With stored 7 and
                // counter 9 the result is max(9, 7) + 1 = 10, printed as 0010.
                _lastNumbers[key] = Math.Max(_lastNumbers.GetValueOrDefault(key), lastSaved) + 1;
                return key + _lastNumbers[key].ToString("D4");
            }
        }
    }
}

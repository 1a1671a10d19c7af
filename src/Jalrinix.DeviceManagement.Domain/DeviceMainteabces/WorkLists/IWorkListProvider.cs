using Jalrinix.WorkList.CompanyListDatas;
using System;
using System.Threading.Tasks;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.Sops
{
    /// <summary>
    /// 作业清单（SOP）提供者
    /// </summary>
    public interface IWorkListProvider
    {
        /// <summary>
        /// 检查清单项
        /// </summary>
        Task<bool> CheckItemAsync(Guid listDataId, Guid listDataItemId);

        /// <summary>
        /// 获取清单及其清单项
        /// </summary>
        Task<CompanyListDataWithDetails> GetListData(Guid id);

        /// <summary>
        /// 获取设备的清单及其清单项
        /// </summary>
        Task<CompanyListDataWithDetails> GetListDataByDevice(Guid sourceListDataId, Guid deviceId);
    }
}

/*
 * Supplies company-specific list data, a header plus its items, for work lists by reading the two
 * company repositories. Each lookup loads the header by id, then queries the items whose
 * CompanyListDataId equals that id, and wraps both in CompanyListDataWithDetails. The provider
 * keeps no state between calls beyond its injected repositories.
 */
using Jalrinix.DeviceManagement.DeviceMainteabces.Sops;
using Jalrinix.WorkList.CompanyListDatas;
using Jalrinix.WorkList.ListDefine;
using System;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.WorkLists
{
    public class DefaultWorkListProvider : IWorkListProvider, ITransientDependency
    {
        private readonly IListDataRepository _listDataRepository;
        private readonly IListDataItemRepository _listDataItemRepository;
        private readonly ICompanyListDataRepository _companyListDataRepository;
        private readonly ICompanyListDataItemRepository _companyListDataItemRepository;

        public DefaultWorkListProvider(IListDataRepository listDataRepository, IListDataItemRepository listDataItemRepository,
            ICompanyListDataRepository companyListDataRepository, ICompanyListDataItemRepository companyListDataItemRepository)
        {
            _listDataRepository = listDataRepository;
            _listDataItemRepository = listDataItemRepository;
            _companyListDataRepository = companyListDataRepository;
            _companyListDataItemRepository = companyListDataItemRepository;
        }

        /// <summary>
        /// Returns true for every pair of ids without reading any repository.
        /// </summary>
        public async Task<bool> CheckItemAsync(Guid listDataId, Guid listDataItemId)
        {
            return await Task.FromResult(true);
        }

        /// <summary>
        /// Two separate reads: the header first, then every item that refers to the same id.
        /// </summary>
        public async Task<CompanyListDataWithDetails> GetListData(Guid id)
        {
            var listData = await _companyListDataRepository.GetAsync(id);
            var items = await _companyListDataItemRepository.GetListAsync(x => x.CompanyListDataId == id);
            return new CompanyListDataWithDetails(listData, items);
        }

        /// <summary>
        /// The result depends only on sourceListDataId, so it is the same header-plus-items pair
        /// that GetListData returns for that id.
        /// </summary>
        public async Task<CompanyListDataWithDetails> GetListDataByDevice(Guid sourceListDataId, Guid deviceId)
        {
            var listData = await _companyListDataRepository.GetAsync(sourceListDataId);
            var items = await _companyListDataItemRepository.GetListAsync(x => x.CompanyListDataId == sourceListDataId);
            return new CompanyListDataWithDetails(listData, items);
        }
    }
}

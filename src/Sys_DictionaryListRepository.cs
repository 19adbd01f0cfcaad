/*
 * Exposes dictionary list rows through the shared generic repository base and adds no queries
 * beyond its unit-of-work constructor.
 */
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_Core.DB;
using DORDEBEX_ISystemRepository;
using DORDEBEX_Model.Models;

namespace IxlaRo
{
    public class Sys_DictionaryListRepository : RepositoryBase<Sys_DictionaryList>, ISys_DictionaryListRepository
    {
        public Sys_DictionaryListRepository(IUnitOfWorkManage unitOfWorkManage) : base(unitOfWorkManage) { }


    }
}

/*
 * Repository for dictionary items, adding nothing to the generic base contract.
 */
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_Model.Models;

namespace DORDEBEX_ISystemRepository
{
    public interface ISys_DictionaryListRepository : IRepository<Sys_DictionaryList>
    {
    }
}

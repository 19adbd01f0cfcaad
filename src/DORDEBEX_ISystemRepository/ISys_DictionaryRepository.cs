/*
 * Dictionary lookups by number in two forms: a front-end DTO form limited by role nodes, and an
 * entity form.
 */
using System.Collections.Generic;
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_DTO.System;
using DORDEBEX_Model.Models;
using DORDEBEX_Model.Models.System;

namespace DORDEBEX_ISystemRepository
{
    public interface ISys_DictionaryRepository : IRepository<Sys_Dictionary>
    {
        /// <summary>
        /// With executeSql false, a dictionary that has SQL yields its stored items instead, as the
        /// tests check.
        /// </summary>
        IEnumerable<VueDictionaryDTO> GetDictionaries(IEnumerable<string> dicNos, List<RoleNodes> roleNodes, bool executeSql = true);

        IEnumerable<Sys_Dictionary> GetDictionaries(IEnumerable<string> dicNos, bool executeSql = true);
    }
}

/*
 * Repository contract: the SqlSugar client plus raw SQL queries returning dynamic rows.
 */
using System.Collections.Generic;
using SqlSugar;

namespace DORDEBEX_Core.BaseRepository
{
    public interface IRepository<TEntity> where TEntity : class
    {
        SqlSugarClient Db { get; }

        List<dynamic> QueryDynamicDataBySql(string sql);
    }
}

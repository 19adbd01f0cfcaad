using System.Collections.Generic;
using DORDEBEX_Core.DB;
using SqlSugar;

namespace DORDEBEX_Core.BaseRepository
{
    public class RepositoryBase<TEntity> : IRepository<TEntity> where TEntity : class
    {
        public RepositoryBase(IUnitOfWorkManage unitOfWorkManage)
        {
            Db = unitOfWorkManage.GetDbClient();
        }

        public SqlSugarClient Db { get; }

        /// <summary>
        /// One dynamic object per row; columns are read by name.
        /// </summary>
        public List<dynamic> QueryDynamicDataBySql(string sql)
        {
            return Db.Ado.SqlQuery<dynamic>(sql);
        }
    }
}

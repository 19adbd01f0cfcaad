/*
 * Holds one SqlSugarClient and returns that same instance on every call, so repositories built
 * from one manager share it.
 */
using SqlSugar;

namespace DORDEBEX_Core.DB
{
    public class UnitOfWorkManage : IUnitOfWorkManage
    {
        private readonly SqlSugarClient sqlSugarClient;

        public UnitOfWorkManage(SqlSugarClient sqlSugarClient)
        {
            this.sqlSugarClient = sqlSugarClient;
        }

        public SqlSugarClient GetDbClient()
        {
            return sqlSugarClient;
        }
    }
}

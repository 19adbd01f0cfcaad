/*
 * Supplies the SqlSugar client that each repository reads once when constructed.
 */
using SqlSugar;

namespace DORDEBEX_Core.DB
{
    public interface IUnitOfWorkManage
    {
        SqlSugarClient GetDbClient();
    }
}

/*
 * One role with its parent, passed in to limit role dictionaries.
 */
namespace DORDEBEX_Model.Models.System
{
    public class RoleNodes
    {
        public int Id { get; set; }
        public int ParentId { get; set; }
        public string RoleName { get; set; }
    }
}

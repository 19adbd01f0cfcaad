namespace DORDEBEX_Core
{
    /// <summary>
    /// The signed-in user, as far as role dictionaries need it.
    /// </summary>
    public class CurrentUser
    {
        public bool IsSuperAdmin { get; set; }
        public int RoleId { get; set; }
    }
}

/*
 * Result of the role-aware lookup; Data is untyped and serializes as key/value rows.
 */
namespace DORDEBEX_DTO.System
{
    public class VueDictionaryDTO
    {
        public string DicNo { get; set; }
        public string Config { get; set; }
        public object Data { get; set; }
    }
}

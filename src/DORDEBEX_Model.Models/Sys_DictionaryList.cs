/*
 * One dictionary item, tied to its header by DicId; OrderNo may be null.
 */
namespace DORDEBEX_Model.Models
{
    public class Sys_DictionaryList
    {
        public int DicId { get; set; }
        public string DicName { get; set; }
        public string DicValue { get; set; }
        public int? OrderNo { get; set; }
    }
}

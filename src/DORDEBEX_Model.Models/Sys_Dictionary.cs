/*
 * Dictionary header with number, config text, optional SQL and an Enable flag; DicList holds its
 * items, matched on DicId.
 */
using System.Collections.Generic;
using SqlSugar;

namespace DORDEBEX_Model.Models
{
    public class Sys_Dictionary
    {
        public int DicId { get; set; }
        public string DicNo { get; set; }
        public string Config { get; set; }
        public string Sql { get; set; }
        public int Enable { get; set; }

        [Navigate(NavigateType.OneToMany, nameof(Sys_DictionaryList.DicId))]
        public List<Sys_DictionaryList> DicList { get; set; }
    }
}

/*
 * Resource update response: a revision number, string lists of modified and deleted resources, and
 * save data changes split into created, modified and deleted entries. Created and modified entries
 * carry key and value strings, while deletions list bare keys. All members are JsonField
 * properties with private setters.
 */
using Donuts;
using Donuts.Datas;
using Donuts.Network;

namespace NetworkModel
{
    /// <summary>
    /// Apply modifyList and deleteList together to move local resources to the given revision.
    /// </summary>
    public class ResUpdateResource : BaseResponse
    {
		public static string ApiName = "setup/resource/result";		
		//　リソースバージョン
        [JsonField]
        public long revision { get; private set; }
        
        // 追加・更新リスト
        [JsonField]
        public string[] modifyList { get; private set; }
        
        // 削除リスト
        [JsonField]
        public string[] deleteList { get; private set; }
        
        // セーブデータ
        [JsonField]
        public Savedata savedata { get; private set; }
    }
    
    /// <summary>
    /// Save data changes; only delete holds plain key strings, without values.
    /// </summary>
    public class Savedata
    {
        [JsonField]
        public Create[] create { get; private set; }
        
        [JsonField]
        public Modify[] modify { get; private set; }
        
        /// <summary>
        /// Keys to remove, given without values.
        /// </summary>
        [JsonField]
        public string[] delete { get; private set; }
    }
    
    /// <summary>
    /// Same shape as Create, yet a separate type, so the two arrays are not interchangeable.
    /// </summary>
    public class Modify
    {
        // キー
        [JsonField]
        public string key { get; private set; }
        
        // 値
        [JsonField]
        public string value { get; private set; }
    }
    
    public class Create
    {
        // キー
        [JsonField]
        public string key { get; private set; }
        
        // 値
        [JsonField]
        public string value { get; private set; }
    }
}

namespace NetworkModel
{
	using Donuts;
	using Donuts.Datas;
	using System.Runtime.Serialization.Json;
	using Donuts.Network;
	using P31RestKit;
	using UnityEngine;
	
	/// <summary>
	/// Fever-time result; when levelUpFlg is set, userStatus holds the values after the level up.
	/// </summary>
	public class ResFeverTimeResult : BaseResponse
    {
        public static string ApiName = "scout/fever/result";

        [JsonField] public bool levelUpFlg { get; private set; }
        [JsonField] public UserStatusForFeverTimeResult userStatus { get; private set; }
    }

    public class UserStatusForFeverTimeResult
    {
        [JsonField] public long level { get; private set; }
        [JsonField] public long stamina { get; private set; }
        [JsonField] public long charisma { get; private set; }
        [JsonField] public long staminaRecoveryTime { get; private set; }
        [JsonField] public long charismaRecoveryTime { get; private set; }
        [JsonField] public long maxFriendNum { get; private set; }
        [JsonField] public long exp { get; private set; }
    }

    //Start
    public class ResFeverTimeStart : BaseResponse
    {
        public static string ApiName = "scout/fever/start";
        [JsonField] public IconData[] iconData{ get; private set; }
    }
    /// <summary>
    /// One icon type in a fever round, with a value range and a rate; their units are not defined
    /// here.
    /// </summary>
    public class IconData
    {
        [JsonField] public long iconType{ get; private set; }
        [JsonField] public long itemId{ get; private set; }
        [JsonField] public long minValue{ get; private set; }
        [JsonField] public long maxValue{ get; private set; }
        [JsonField] public long rate{ get; private set; }
    }
}

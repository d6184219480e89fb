using UnityEngine;
using UnityEngine.UI;
using NetworkModel;

/// <summary>
/// 見ているユーザーのステータスを表示するためのクラス
/// </summary>
public class ScoutUserStatus : MonoBehaviour
{
	/// <summary>
	/// ステータスゲージ
	/// </summary>
	private StatusGauges statusGauges;

	/// <summary>
	/// 他人ユーザー情報
	/// </summary>
	public OtherUser OtherUser { get; private set; }

	/// <summary>
	/// 他人ユーザーのデータを更新する
	/// </summary>
	/// <param name="model"></param>
	public void UpdateUserData(ResScoutCheck model)
	{
		// A response without another user keeps the previous OtherUser.
		if (model.otherUser != null)
		{
			OtherUser = model.otherUser;
		}
	}
}

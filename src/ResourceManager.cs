/*
 * Loads and caches assets for the rest of the game. Textures, text and JSON come from downloaded
 * files, falling back to streaming assets. Objects and prefabs come from Resources, and sprites
 * are cut from atlas textures using ImagePartsDefMaster rectangles. Each public loader first asks
 * the Cache under a key built from a type tag and a name. Only on a miss does it start a
 * coroutine, whose callback stores the result and then passes it on. Awake must run first, since
 * it sets the download folder and creates the cache. The class also keeps the asset revision in
 * SaveManager.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Donuts;
using Donuts.Common;
using Donuts.Datas;

public class ResourceManager : SingletonMonoBehaviour<ResourceManager> {

    [SerializeField]
    private Sprite dummySprite;

	public string LocalFilePath { get; private set; }
	private Cache cache;

	/// <summary>
	/// Position matters. LoadSprite indexes this array by a part's TextureID, so inserting or
	/// removing an entry shifts every later texture.
	/// </summary>
	private string[] atlasFileNames = new string[] {
		"bar.png",							//  0
		"button.png",						//  1
		"button_01.png",					//  2
		"button_03.png",					//  3
		"button_04.png",					//  4
		"button_05.png",					//  5
		"button_close.png",					//  6
		"button_global.png",				//  7
		"frame.png",						//  8
		"h_scroll.png",						//  9
		"label.png",						// 10
		"status.png",						// 11
		"idol_details.png",					// 12
		"window.png",						// 13
		"tab.png",							// 14 (タブフレーム)
		"unit_organaization.png",				// 15
		"unit_select.png",					// 16
		"friend.png",						// 17
		"group_lesson.png",					// 18
		"user_stage_battle_01.png",		// 19
		"user_stage_battle_02.png",		// 20
		"item.png",						// 21
		"player_info.png",					// 22
		"battle_ready.png",				// 23
		"battle_ready_frame_01.png",		// 24
		"presentbox.png",					// 25
		"battle_result.png",				// 26
		"invoke_combo.png",				// 27
		"greeting_history.png",			// 28
		"new_arrivals.png",				// 29
		"gacha_result.png",				// 30
		"pulldown.png",					// 31
		"pulldown_menu.png",				// 32
		"menu.png",						// 33
		"scout.png",						// 34
		"scout_direction.png",				// 35
		"mypage.png",						// 36
		"legend_stage.png",				// 37
		"option.png",						// 38
		"popup_01_notitle.png",					// 39 (枠)(タイトルなし)
		"popup_01_title.png",					// 40 (枠)(タイトルあり)
		"popup_02_notitle.png",					// 41 (枠２)(タイトルなし)
		"popup_02_title.png",					// 42 (枠２)(タイトルあり)
		"popup_03_notitle.png",					// 43 (枠３)(タイトルなし)
		"popup_03_title.png",					// 44 (枠３)(タイトルあり)
		"popup_word_01.png",				// 45 (枠部分的)(タイトルなし)
		"popup_word_02.png",				// 46 (枠部分的)(タイトルあり)
		"popup_word_03.png",				// 47 (枠部分的)(ネーム付き)
		"shop.png",						// 48
		"battle_history.png",				// 49
		"mark.png",						// 50
		"status_point_allocation.png",		// 51
		"pull.png",						// 52
		"selling_frame.png",				// 53 (売却確認のフレーム)
		"checkmark.png",					// 54
		"item_produce.png",				// 55
		"popup.png",						// 56
		"scenario_title.png",				// 57 (シナリオ画面)
		"scenario_main.png",				// 58 (シナリオ画面)
		"scenario_log.png",				// 59 (シナリオ画面)
		"scenario_button.png",           // 60 (シナリオ画面)
		"popup_stamina_shortage.png",	   // 61 (スタミナ不足ポップアップ)
		"popup_purchase_complete.png",	// 62  (購入完了ポップアップ)
		"scenario_recollection.png",	   //  63  (シナリオ回復)
		"popup_frame_input_comment.png",		   // 64　コメント入力の枠
		"popup_frame_black.png",		// 65
		
		"popup_greeting_title.png",	//66
		"popup_item_produce.png", //67

		"picture_book_details.png", //68
		"raid_boss.png", //69
		"raid_boss_frame.png", //70

		"searchwindow.png", //71

		"coin_purchase.png", //72 //セブンスコイン購入 + 枠
		
		"potential_gauge_large.png" , //73
		"potential_gauge_small.png", //74

		"button_icon_001.png", //75 画像からボタン

		"card_check_mark.png", //76 カードの強化とか所持枚数とか

    	"login_bonus.png", //77 ログインボーナス画面

		"word_date.png", //78 「時期」の文字

		"popup_skill_details.png", //79 詳細を見るのポップアップ

		"tab_frame.png",	// 80
		
		"scrollbar_cursor.png", // Image/91
		"solo_stage_idol_select.png",
		"solo_stage_music_select.png",
		"popup_solo_stage_music_select_frame.png",
        
		"popup_cp_gauge.png",
		"popup_cp_value_current_to_after_frame.png",
		"popup_frame_belonging_idol.png",
		"popup_frame_coin_value_current_to_after.png",
		"popup_frame_domitory.png",
		"popup_frame_event_ticket_currnet_to_after.png",
		"popup_frame_friend_point_currnet_to_after.png",
		"popup_frame_gold_value_current_after.png",
		"popup_frame_item_icon.png",
		"popup_frame_item_title.png",
		"popup_frame_item_value_current_to_after.png",
		"popup_frame_num_of_possessions.png",
		"popup_frame_num_of_purchased.png",
		"popup_frame_sale_price.png",
		"popup_frame_select_idol.png",
		"popup_frame_ticket_currnet_to_after.png",
		"popup_frame_total_gold.png",
		"popup_frame_value_count.png",
		"popup_frame_migration.png",
		"popup_gauge_base.png",
		"popup_sp_gauge.png",
		"popup_sp_value_current_to_after_frame.png",
    	"unit_change_popup.png", // 107

		"card_text.png", // "カードテキスト" 108
		"popup_comment_title.png", // ポップアップのタイトル背景 109

		"gn_active_01.png",
		"gn_active_02.png",
		"gn_active_03.png",
		"gn_active_04.png",
		"gn_active_05.png",
		"gn_active_06.png",
		"gn_active_07.png",
		"gn_active_08.png",
		"gn_active_09.png",
		"gn_active_10.png",
		"global_navi.png", // グローバルナビ用のアイコン類
		"gn_ring.png",

		"fever_blue_0.png", "fever_blue_1.png", "fever_blue_2.png",
		"fever_blue_3.png", "fever_blue_4.png", "fever_blue_5.png",
		"fever_blue_6.png", "fever_blue_7.png", "fever_blue_8.png", "fever_blue_9.png",
		"fever_red_0.png", "fever_red_1.png", "fever_red_2.png",
		"fever_red_3.png", "fever_red_4.png", "fever_red_5.png",
		"fever_red_6.png", "fever_red_7.png", "fever_red_8.png", "fever_red_9.png",
		"fever_timer.png",

		"use_in_profile_mark_middle.png", // プロフィール修正中画像
		"use_in_profile_mark_small.png",  // プロフィール修正中
		"use_in_unit_mark_middle.png", // プロフィール修正中画像
		"use_in_unit_mark_small.png",  // プロフィール修正中
		"ticker_window.png",

		"advice_card_touch_01.png",
		"advice_card_touch_02.png",
		"attention_battle_history.png",
		"attention_battle_result.png",
		"attention_comment_log.png",
		"attention_event_stage_01.png",
		"attention_event_stage_02.png",
		"attention_event_stage_03.png",
		"attention_event_stage_04.png",
		"attention_friend_list.png",
		"attention_friend_notice_list.png",
		"attention_friend_request_list.png",
		"attention_friend_search_list.png",
		"attention_item.png",
		"attention_item_produce.png",
		"attention_lesson_01.png",
		"attention_lesson_02.png",
		"attention_library.png",
		"attention_message_log.png",
		"attention_my_card.png",
		"attention_my_greeting_history.png",
		"attention_other_player_friend.png",
		"attention_other_player_greeting_history.png",
		"attention_present_box.png",
		"attention_scenario_log_01.png",
		"attention_scenario_log_02.png",
		"attention_scenario_log_03.png",
		"attention_scenario_log_04.png",
		"attention_scenario_log_05.png",
		"attention_special_lesson.png",
		"attention_user_stage_battle.png",
		"attention_combo.png",

		"icon_coin.jpg",
		"icon_friend_point.jpg",
		"icon_gold.jpg",
		"icon_memory.jpg", // 183

		"raid_boss_details.png", // 184

		"comment_log.png", //185
		
		"area_select_03.png", //186
		"area_select_num_blue.png", //187
		"area_select_num_red.png", //188

		"button_legend.png", //189
		"button_event.png", //190
		"button_week.png", //191
		"button_voice_del.png", //192
		"button_voice_dl.png", //193
    	"popup_item_number_select_title.png", //194

		"mark_new_02.png", //195
		"mark_new_03.png",

		"friend_search.png", // 197
		"popup_title_input_player_name.png", //198
		"popup_title_migration.png", //199

		"tuto_chara_dancer_02.png",
		"tuto_chara_model_02.png",
		"tuto_chara_player_02.png",
		"tuto_chara_vardol_02.png",
		"tuto_chara_vocal_02.png",
		"tuto_s_title_word_02.png",

		"tuto_chara_dancer.png", // 206
		"tuto_chara_model.png",
		"tuto_chara_player.png",
		"tuto_chara_vardol.png",
		"tuto_chara_vocal.png",
		"tuto_frame_dancer.png",
		"tuto_frame_model.png",
		"tuto_frame_player.png",
		"tuto_frame_vardol.png",
		"tuto_frame_vocal.png",
		"tuto_logo_dancer.png",
		"tuto_logo_model.png",
		"tuto_logo_player.png",
		"tuto_logo_vardol.png",
		"tuto_logo_vocal.png",
		"tuto_s_title_frame.png",
		"tuto_s_title_word_01.png",
		"tuto_frame_name.png",
		"tuto_s_title_word_03.png",
		"tuto_s_title_word_04.png",

		"spot_select_base.png",
		"spot_select_details_base.png",
		"spot_select.png", // 228

		"fever_time_result.png",
		"fever_time_result_frame.png",
		"voice_mark.png",
		"voice_mark_push.png",

		"button_f08.png",				// 233
		"button_f09.png",				// 234
		"button_f10.png",				// 235
		"button_f11.png",				// 236
		"head_f10.png",					// 237
		"head_f11.png",					// 238
	};

	void Awake() {
		LocalFilePath = Application.persistentDataPath + "/download/";
		// CreateDirectory does nothing when the folder already exists, so this is harmless on
		// every launch.
		Directory.CreateDirectory(LocalFilePath);
		cache = new Cache(this);
	}

	// ローカル上の指定したファイルを読み込む
	private IEnumerator loadFromLocal(string fileName, Action<WWW> callback) {
		WWW www = new WWW("file://" + LocalFilePath + fileName);
		yield return www;
		if (www.bytes.Length == 0) {
			Debug.Log("NotFound ServerData: " + fileName);
			www = new WWW((Application.streamingAssetsPath.Contains("://") ? "" : "file://") + Application.streamingAssetsPath + "/" + fileName);
			yield return www;
			if (www.bytes.Length == 0) {
				Debug.LogError("NotFound BundleData: " + fileName);
			}
		}
		// The callback is called even when both reads came back empty, so callers must handle
		// empty bytes.
		callback(www);
	}

	// APPのリソースから読み込む
	private IEnumerator loadFromResources<T>(string filePath, Action<ResourceRequest> callback) where T : UnityEngine.Object {
		ResourceRequest req = Resources.LoadAsync<T>(filePath);
		yield return req;
		callback(req);
	}

	public void LoadFromResources<T>(string filePath, Action<T> callback) where T : UnityEngine.Object {
		// The type in the key keeps assets of different types under one path apart. For example,
		// LoadFromResources<Sprite>("icon") uses "[UnityEngine.Sprite]icon" and loads from
		// "Images/icon".
		string key = "["+typeof(T)+"]" + filePath;
		if (!cache.Get<T>(key, callback)) {
			StartCoroutine(loadFromResources<T>("Images/" + filePath, (ResourceRequest req) => {
				T obj = req.asset as T;
				cache.Set(key, obj);
				callback(obj);
			}));
		}
	}

    // ローカルキャッシュファイル読み込み
	public void LoadTexture(string fileName, Action<Texture2D> callback, float size = 1) {
		// Size is part of the key, so one file at different sizes is cached separately: "a.png" at
		// 0.5 is stored as "[Texture]a.png|0.5". Only size 1 falls back to the dummy texture.
		// Other sizes take the readable texture and resize it.
		string key = "[Texture]" + fileName + "|" + size;
		if (!cache.Get<Texture2D>(key, callback)) {
			StartCoroutine(loadFromLocal(fileName, (WWW www) => {
				Texture2D texture;
				if (size == 1) {
					texture = www.bytes.Length <= 0 ? dummySprite.texture : www.textureNonReadable;
				} else {
					texture = www.texture;
					texture.Resize(size);
				}
				
				texture.name = fileName;
				texture.wrapMode = TextureWrapMode.Clamp; // スプライトエディター上で切り出し領域にはみ出す現象を抑止するために設定しているのですが,
																	// ここに設定しても
																	// 恐らく統合された段階で上書きされているのでこの処理に意味はありません( サーバー上でビルドされているので
				cache.Set(key, texture);
				callback(texture);
			}));
		}
	}

    // ローカルキャッシュファイル読み込み
    public void LoadText(string fileName, Action<string> callback) {
		// Text is cached under the file name, so later LoadJson calls for the same file skip the
		// disk read.
		string key = "[Text]" + fileName;
		if (!cache.Get<string>(key, callback)) {
        	StartCoroutine(loadFromLocal(fileName, (WWW www) => {
            	string text = www.text;
				cache.Set(key, text);
            	callback(text);
        	}));
		}
    }

    // プレハブを取得してインスタンスを作成する
    public void InstantiatePrefab(string prefabName, Action<GameObject> callback) {
		// The cache holds the prefab, not an instance. A hit therefore wraps the callback so each
		// call still gets a fresh Instantiate. For "Popup" the key is "[Prefab]PopupGameObject".
		if (!cache.Get<GameObject>("[Prefab]" + prefabName + typeof(GameObject).Name, (GameObject obj) => {
			callback(Instantiate(obj));
		})) {
        	StartCoroutine(instantiatePrefab<GameObject>(prefabName, callback));
		}
    }

    // プレハブを取得してインスタンスを作成する
    public void InstantiatePrefab<T>(string prefabName, Action<T> callback) where T : MonoBehaviour {
		// T's name ends the key, so a GameObject and a component loaded from the same prefab name
		// are cached apart.
		if (!cache.Get<T>("[Prefab]" + prefabName + typeof(T).Name, (T obj) => {
			callback(Instantiate(obj));
		})) {
		    StartCoroutine(instantiatePrefab<T>(prefabName, callback));
		}
    }
    
	private IEnumerator instantiatePrefab<T>(string prefabName, Action<T> callback) where T  : UnityEngine.Object {
        // Prefabs are looked up under "Prefabs/" in Resources, unlike LoadFromResources, which
        // uses "Images/".
        ResourceRequest req = Resources.LoadAsync<T>("Prefabs/" + prefabName);
        yield return req;
        T obj = req.asset as T;
		// The loaded prefab, not the instance, is cached under its name and the type asked for, so
		// later calls can instantiate from it without loading again.
		cache.Set("[Prefab]" + prefabName + typeof(T).Name, obj);
        callback(Instantiate(obj));
    }
	
	// id情報からスプライト画像を指定してキャッシュからスプライトを切り出す
	public void LoadSprite(SpriteID spriteId, Action<Sprite> callback) {
		// SpriteID.None yields null at once and touches neither the cache nor the master table.
		if (spriteId == SpriteID.None) {
			callback(null);
			return;
		}
		// Sprites are cached under the SpriteID itself, not under a string key.
		if (cache.Get<Sprite>(spriteId, callback)) {
			return;
		}
		
		var part = ImagePartsDefMaster.GetByPK((int)spriteId);
		// The atlas is loaded at size 1, so a missing file arrives as the dummy texture.
		LoadTexture(atlasFileNames[part.TextureID], (Texture2D tex) => {
			// Part coordinates are doubled and Y is counted from the top, so Y is flipped against
			// the texture height. Example: X=10, Y=20, W=30, H=40 on a 1024-high texture gives
			// Rect(20, 1024-40-80=904, 60, 80).
			Sprite sprite = (tex != dummySprite.texture) ? 
				tex.ToSprite(new Rect(part.X * 2, tex.height - part.Y * 2 - part.Height * 2, part.Width * 2, part.Height * 2)) :
				dummySprite;
			cache.Set (spriteId, sprite);
			callback(sprite);
		});
	}
	
	// Jsonファイルの読み込み
	public void LoadJson<T>(string fileName, Action<T> callback) {
        // ".json" is appended to the name. The text is cached by LoadText, but it is parsed again
        // on every call.
        LoadText(fileName + ".json", (string text) => {
			T obj = Json.Parse<T>(text);
			callback(obj);
		});
    }
	
	public void ClearCache() {
		cache.ClearCache();
	}

	public void TrackFirstDownload()
	{
		var key = "TrackedFirstDownload";
		// The download-completed tracking event is sent once, only after a revision above zero has
		// been saved under "rev". The marker key then blocks any repeat.
		if (SaveManager.GetInt ("rev", 0) > 0 && SaveManager.HasKey (key) == false) {
			PartyTrackEventSender.SendEvent (PartyTrackEventSender.TrackingEvent.DownloadCompleted);
			SaveManager.SetInt(key, 1);
		}
	}

	private string revkey {
		get {
			// During the tutorial the revision is read from and written to a separate key.
			return TutorialManager.Instance.InTutorial ? "tutorialrev" : "rev";
		}
	}
	
	public int Revision {
		get { return SaveManager.GetInt (revkey, 0); }
		// Outside the tutorial, setting 5 writes rev=5 and tutorialrev=5. Inside it, only
		// tutorialrev changes and rev keeps its old value.
		set { 
			SaveManager.SetInt (revkey, value);
			SaveManager.SetInt ("tutorialrev", value);
		}
	}
}

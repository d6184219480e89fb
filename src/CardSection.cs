/*
 * Shows a card as a small image plus a large copy that animates into view when tapped. SetTexture
 * gives both images the same texture, and FetchLargeImage swaps in a high-resolution image fetched
 * from the API and keeps it cached. Animate tweens the large copy to the centre, then iTween calls
 * callback by method name. callback wires the hide handler and, for platinum cards, plays an
 * effect prefab that is built once and then reused. hideLargeCard stops the tweens, resets the
 * transform and hides the button and effects.
 */
using System;
using UnityEngine;
using System.Collections;
using NetworkModel;
using System.Linq;
using Donuts.Common;
using Donuts.Network;

public class CardSection : MonoBehaviour {
	/// <summary>
	/// Frame the platinum intro animation starts from, both on first creation and on every replay.
	/// </summary>
	private const int PlatinumEffectStartFrame = 14;
	/// <summary>
	/// Compared with cardMaster.RarityId in callback to decide whether the platinum effect plays.
	/// </summary>
	private const int PlatinumRarityId = 8;

	[SerializeField]
	private UnityEngine.UI.RawImage card;
	[SerializeField]
	private UnityEngine.UI.RawImage largeCard;
	[SerializeField]
	private UnityEngine.UI.Button largeCardButton;
	/// <summary>
	/// Position the large card is put back to by hideLargeCard.
	/// </summary>
	private readonly Vector3 OriginalPosition = new Vector3(-308, -26, 0);
	private readonly Vector3 LargeScale = new Vector3(2.22f, 2.22f, 2.22f);
	[SerializeField]
	private UnityEngine.UI.Image newMark;
	[SerializeField]
	private UnityEngine.UI.Image gloss;
	public Action Callback;
	private Texture largeTexture;
	private CardMaster cardMaster;
	private SsSprite platinumInEffect;
	private SsSprite[] platinumLoopEffects;

	public UnityEngine.UI.Button Card { get; private set; }

	private void Awake() {
		// The tappable button sits on the same object as the small card image;
		// IdolDetailPopupManager wires its click.
		Card = card.GetComponent<UnityEngine.UI.Button>();
	}

	public void SetTexture(Texture2D texture) {
		card.texture = texture;
		largeCard.texture = texture;
	}

	public void ShowNewMark() {
		newMark.gameObject.SetActive(true);
		gloss.gameObject.SetActive(true);
		// The sprite is assigned asynchronously, whenever the resource manager finishes loading
		// it.
		ResourceManager.Instance.LoadSprite(
			SpriteID.NewMark, s => newMark.sprite = s
		);
		// Moves the gloss by (400, -400) over 0.5 s after a 1 s delay and loops, so the shine
		// sweeps across again and again.
		iTween.MoveBy(gloss.gameObject, iTween.Hash(
			"x", 400,
			"y", -400,
			"time", 0.5f,
			"easeType", iTween.EaseType.linear,
			"loopType", iTween.LoopType.loop,
			"delay", 1f
		));
	}

	public void FetchLargeImage(CardMaster card) {
		cardMaster = card;
		// Only the first call goes to the network. Later calls reuse largeTexture whatever card is
		// passed, until ClearLargeCardCache clears it.
		if(largeTexture == null) {
			var request = ApiClient.Instance.MakeRequest<ResImage>(new StringParam<int>("cardId", card.CardId));
			request.OnSuccess += res => {
				// Backslashes are stripped from the returned path, so "img\/a.png" becomes
				// "img/a.png" before download.
				StartCoroutine(setLargeImage(res.imgPath.Replace("\\", string.Empty)));
			};
			StartCoroutine(request.Connect());
		} else {
			largeCard.texture = largeTexture;
		}
	}

	private IEnumerator setLargeImage(string url) {
		// The connecting indicator stays on until the downloaded texture has been assigned.
		ConnectingManager.Instance.Activate();
		var www = ApiClient.Instance.CreateWWW(url);
		yield return www;
		largeTexture = www.texture;
		largeCard.texture = largeTexture;
		ConnectingManager.Instance.Deactivate();
	}

	public void Animate() {
		// Activating the button makes the enlarged card visible, but its hide listener is added
		// only in callback, after the tween finishes.
		largeCardButton.gameObject.SetActive(true);
		iTween.MoveTo(largeCard.gameObject, iTween.Hash(
			"position", Vector3.zero,
			"time", 0.6f,
			"easetype", iTween.EaseType.linear
		));
		iTween.ScaleTo(largeCard.gameObject, iTween.Hash(
			"scale", LargeScale,
			"time", 0.6f,
			"easetype", iTween.EaseType.linear
		));
		// All three tweens take 0.6 s, so completion of the rotation marks the end of the whole
		// move. iTween calls "callback" on this gameObject by name, so renaming that method breaks
		// the hook.
		iTween.RotateTo(largeCard.gameObject, iTween.Hash(
			"z", -90,
			"time", 0.6f,
			"easetype", iTween.EaseType.linear,
			"oncomplete", "callback",
			"oncompletetarget", gameObject
		));
	}

	/// <summary>
	/// Undoes Animate: it stops running tweens and restores position, scale and rotation so the
	/// next Animate starts from the small-card layout.
	/// </summary>
	private void hideLargeCard() {
		iTween.Stop(largeCard.gameObject);
		var trans = largeCard.transform;
		trans.position = OriginalPosition;
		trans.localScale = Vector3.one;
		trans.localRotation = Quaternion.identity;
		// Removing the listener keeps it from piling up, because every callback adds it again.
		largeCardButton.onClick.RemoveAllListeners();
		largeCardButton.gameObject.SetActive(false);
		// platinumInEffect stays null until a platinum card has opened once, and only then do
		// effect objects exist to hide.
		if(platinumInEffect != null) {
			platinumLoopEffects.ForEach(effect => effect.gameObject.SetActive(false));
			platinumInEffect.transform.parent.gameObject.SetActive(false);
		}
	}

	private void callback() {
		largeCardButton.onClick.AddListener(hideLargeCard);

		// Non-platinum cards get only the hide listener.
		if(cardMaster.RarityId == PlatinumRarityId) {
			if(platinumInEffect == null) {
				// First use: the prefab loads asynchronously and is parented under the button, so
				// it appears and disappears with the large card.
				ResourceManager.Instance.InstantiatePrefab("PlatinumEffect", obj => {
					obj.transform.SetParent(largeCardButton.transform, worldPositionStays:true);
					var anims = obj.GetComponentsInChildren<SsSprite>(true);
					// First throws if no child sprite has this name; every other SsSprite found is
					// treated as a loop effect.
					platinumInEffect = anims.First(anime => Equals(anime.name, "ps_in_1_ssa"));
					platinumLoopEffects = anims.Where(anime => !Equals(anime.name, platinumInEffect.name)).ToArray();
					platinumInEffect.AnimFrame = PlatinumEffectStartFrame;
					// When the intro ends, it is hidden one frame later and each loop effect is
					// replayed.
					platinumInEffect.AnimationFinished = _ => {
						StartCoroutine(GameUtility.WaitFrame(() => platinumInEffect.gameObject.SetActive(false), frames:1));
						platinumLoopEffects.ForEach(effect => GameUtility.Replay(effect));
					};
				});
			} else {
				// On later opens the parent is re-enabled, since hideLargeCard turned it off, and
				// the intro restarts from PlatinumEffectStartFrame.
				platinumInEffect.transform.parent.gameObject.SetActive(true);
				GameUtility.Replay(platinumInEffect);
				platinumInEffect.AnimFrame = PlatinumEffectStartFrame;
			}
		}
	}

	public void ClearLargeCardCache() {
		largeTexture = null;
	}
}

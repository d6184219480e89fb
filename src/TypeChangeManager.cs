/*
 * Plays a card type change. Initialize stores the card and its section, hooks the animation end
 * handlers and queues loading of the before textures. Play sends the change request. On success it
 * updates Player and the card, queues the after textures, then applies every texture to the main
 * animation and replays both animations. When the main animation ends, the card section is shown
 * again, this object is destroyed and input is released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Donuts.Network;
using UnityEngine;

public class TypeChangeManager : MonoBehaviour
{
    private const int NumberOfTypes = 5;
    
    [SerializeField]
    private SsSprite mainAnimation;
    
    [SerializeField]
    private SsSprite buttonAnimation;
    
    private readonly Vector3 ButtonAnimationPosition = new Vector3(-700, 110, 0);
    
    /// <summary>
    /// Filled by several load callbacks and applied in one step, so each sprite index can be added
    /// only once. WordEffect is stored as null.
    /// </summary>
    private Dictionary<SsSpriteIndex, Texture> textures = new Dictionary<SsSpriteIndex, Texture>();
    
    private NetworkModel.UserCard card;
    
    private CardSection cardSection;

    private TaskQueue task = new TaskQueue();

    public void Initialize(NetworkModel.UserCard card, CardSection cardSection, Vector3 buttonPosition)
    {
        this.card = card;
        this.cardSection = cardSection;
        cardSection.ClearLargeCardCache();
        
        // buttonPosition is added to the animation's current position as an offset.
        buttonAnimation.transform.position += buttonPosition;
        // Assigned with =, which replaces any earlier handler. Play then adds the caller's
        // callback with +=, so Initialize must run before Play or that callback is lost.
        mainAnimation.AnimationFinished = delegate(SsSprite sprite)
        {
            cardSection.gameObject.SetActive(true);
            Destroy(gameObject);
            InputBlocker.Instance.Release();
        };
        buttonAnimation.AnimationFinished += delegate(SsSprite sprite)
        {
            Destroy(buttonAnimation.gameObject);
        };
        
        textures.Add(SsSpriteIndex.WordEffect, null);
        task.EnqueueLoadTexture(getTypeWordFileName(card.Master.CardTypeId), delegate(Texture2D t)
        {
            textures.Add(SsSpriteIndex.WordBefore, t);
            textures.Add(SsSpriteIndex.Word, t);
        });
        task.EnqueueLoadTexture(card.Master.GetCardFileName(), delegate(Texture2D t)
        {
            textures.Add(SsSpriteIndex.CardBefore, t);
        });
    }

    public void Play(long cardTypeId, Action callback)
    {
        mainAnimation.AnimationFinished += delegate
        {
            callback();
        };
        Request<NetworkModel.ResTypeChangeResult> connection = ApiClient.Instance.MakeRequest<NetworkModel.ResTypeChangeResult>(new IParamElement[]
        {
            new StringParam<long>("userCardId", card.userCardId),
            new StringParam<long>("cardTypeId", cardTypeId)
        });
        connection.OnSuccess += delegate(NetworkModel.ResTypeChangeResult res)
        {
            // Input stays blocked until the main animation finishes, where the handler set in
            // Initialize releases it.
            InputBlocker.Instance.Block();
            typeChange(res);
            // Runs after typeChange, so the after textures are looked up from the updated card.
            setupAnimationAfterChange();
            task.Enqueue(delegate
            {
                SoundManager.Instance.PlaySE(SE.TypeChange);
                cardSection.gameObject.SetActive(false);
                GameUtility.Replay(buttonAnimation);
                GameUtility.Replay(mainAnimation);
            });
            task.Start();
        };
        StartCoroutine(connection.Connect());
    }
    
    private void typeChange(NetworkModel.ResTypeChangeResult res)
    {
        NetworkModel.UserUnit[] unitList = Player.Instance.UserUnitList;
        if (res.userUnitList != null)
        {
            foreach(var unit in res.userUnitList)
            {
                // First throws if a returned unit is not already in the player's list.
                NetworkModel.UserUnit unitToEdit = unitList.First(u => u.userUnitId == unit.userUnitId);
                Copier.CopyProperty(unit, unitToEdit);
            }
        }
        if (res.userStatus != null)
        {
            Copier.CopyProperty(res.userStatus, Player.Instance.UserStatus);
        }
        // The lock flag is kept across the copy, so the server's card data does not overwrite it.
        bool locked = card.Locked;
        Copier.CopyProperty(res.userCard, card);
        card.ClearCache();
        card.Locked = locked;
    }
    
    private void setupAnimationAfterChange()
    {
        task.EnqueueLoadTexture(getTypeWordFileName(card.Master.CardTypeId), delegate(Texture2D t)
        {
            textures.Add(SsSpriteIndex.WordAfter, t);
        });
        task.EnqueueLoadTexture(card.Master.GetCardFileName(), delegate(Texture2D t)
        {
            textures.Add(SsSpriteIndex.CardAfter, t);
        });
        task.Enqueue(delegate
        {
            mainAnimation.gameObject.SetActive(true);
            foreach (KeyValuePair<SsSpriteIndex, Texture> pair in textures)
            {
                mainAnimation.SetTextureAtIndex((int)pair.Key, pair.Value, (pair.Key == SsSpriteIndex.CardAfter));
            }
            // This step calls Next itself, so the queue moves on to the step that replays the
            // animations.
            task.Next();
        });
    }

    private string getTypeWordFileName(int cardTypeId)
    {
        string ret = "text_typechange_";
        // For example, type id 7 gives 7 % 5 = 2, which yields "text_typechange_pink.png".
        switch (cardTypeId % NumberOfTypes)
        {
            case 0:
                ret += "blue"; break;
            case 1:
                ret += "red"; break;
            case 2:
                ret += "pink"; break;
            case 3:
                ret += "green"; break;
            case 4:
                ret += "yellow"; break;
        }
        return (ret += ".png");
    }

    /// <summary>
    /// Implicit numbering makes WordBefore 45, Word 49 and WordAfter 50.
    /// </summary>
    private enum SsSpriteIndex
    {
        CardBefore = 1,
        WordEffect = 44,
        WordBefore,
        CardAfter = 48,
        Word,
        WordAfter
    }
}

/*
 * Previews sprites from the SpriteID enum. Arrow keys step through ids, and a search box filters
 * id names into a fixed set of child buttons whose text, when selected, loads that sprite. The
 * current id is kept in spriteId, and every route goes through change, which updates the label and
 * requests the sprite.
 */
using System.Collections.Generic;
using System.Linq;
using Donuts.Common;
using UnityEngine;
using UnityEngine.UI;


public class SpriteFinder : MonoBehaviour
{
    [SerializeField]
    private Text spriteName;

    [SerializeField]
    private Image image;

    [SerializeField]
    private SpriteID spriteId;

    private Button[] searchResults;
    private List<string> spriteIds = new List<string>();

    private void Start()
    {
        // Names are gathered by incrementing the enum from MessageBar up to, but not including,
        // None.
        for (var i = SpriteID.MessageBar; i < SpriteID.None; i++)
        {
            spriteIds.Add(i.ToString());
        }

        searchResults = GetComponentsInChildren<Button>();
        foreach (var button in searchResults)
        {
            button.gameObject.SetActive(false);
        }

        change(spriteId);
    }

    private void Update()
    {
        // Down arrow reacts on press, but Up arrow reacts on release.
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            change(spriteId + 1);
        }
        else if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            change(spriteId - 1);
        }
    }

    private void change(SpriteID id)
    {
        // The id is shown as a three-digit number, so value 7 appears as "007: " followed by its
        // name.
        spriteName.text = ((int) id).ToString("000") + ": " + id;
        ResourceManager.Instance.LoadSprite(id, s =>
        {
            image.sprite = s;
            image.SetNativeSize();
        });

        spriteId = id;
    }

    public void Search(string word)
    {
        // Matching ignores case; only as many matches as there are buttons are shown, in list
        // order, and leftover buttons are hidden.
        var result = spriteIds.Where(s => s.ToUpper().Contains(word.ToUpper())).ToArray();

        for (var i = 0; i < searchResults.Length; i++)
        {
            if (i < result.Length)
            {
                searchResults[i].gameObject.SetActive(true);
                searchResults[i].GetComponentInChildren<Text>().text = result[i];
            }
            else
            {
                searchResults[i].gameObject.SetActive(false);
            }
        }
    }

    public void Select(Text text)
    {
        // The button's text is an enum name filled in by Search, so it parses back to a SpriteID.
        change(text.text.ToEnum<SpriteID>());
    }
}

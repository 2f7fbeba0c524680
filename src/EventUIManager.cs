/*
 * Holds event UI sprites by name. Sprites from the inspector are added at Awake. Images downloaded
 * from Firebase Storage are added, or replace an existing entry, as each download completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventUIManager : SingletonMono<EventUIManager>
{
    public Sprite[] spriteUIArray;
    public Dictionary<string, Sprite> dicSpriteEvent = new Dictionary<string, Sprite>();
    private void Awake()
    {
        foreach(var item in spriteUIArray)
        {
            // Add throws on a repeated name, so sprite names in the array must be unique.
            dicSpriteEvent.Add(item.name, item);
        }
    }

    IEnumerator Start()
    {
        yield return new WaitUntil(() => BootLoaderManager.instance.isInitDataCompleted);
        yield return new WaitUntil(() => DataAPIManager.instance.GetPlayerInfo().currentUserLevel > 0);
        if (EventLogManager.instance.CheckHaveEvent())
        {
            // The event banner is fetched once the player qualifies and is stored under the key
            // Image_Event.
            Createsprite("Image_Event", 448, 561);
        }
    }

    public void Createsprite(string nameImage, int sizeImageWidth, int sizeImageHeight)
    {
        FirebaseStorageManager.instance.DowdloadByteArray("EventCollect/" + nameImage + ".png", _data => {
            if (_data != null)
            {
                Texture2D tex = new Texture2D(sizeImageWidth, sizeImageHeight, TextureFormat.RGBA32, false);
                tex.LoadImage(_data);
                tex.Apply();
                // The indexer overwrites any sprite already stored under this name; a pivot of
                // (0,0) is the bottom-left corner.
                dicSpriteEvent[nameImage] = Sprite.Create(tex, new Rect(0, 0, sizeImageWidth, sizeImageHeight), new Vector2());
            }
            else
            {
                Debug.Log("Fail to download image");
            }
        });
    }
}

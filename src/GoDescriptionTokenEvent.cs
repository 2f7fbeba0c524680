/*
 * Fills one description row of the collect-event screen with an event item's text and its token
 * sprite.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GoDescriptionTokenEvent : MonoBehaviour
{
    [SerializeField] private Text txtDescription;
    [SerializeField] private Image imgToken;
    
    public void Setup(ConfigCollectEventItemRecord configCollectEventItem)
    {
        txtDescription.text = configCollectEventItem.description;
        // The image key must exist in the event sprite dictionary, or the lookup throws.
        imgToken.sprite = SingletonMono<EventUIManager>.instance.dicSpriteEvent[configCollectEventItem.event_item_image];
    }
    
}

/*
 * Shared panel background whose sprite collider acts as the mask. Start turns the collider on when
 * needMask is true and off otherwise, and the close button hides the top panel.
 */
using UnityEngine;

public class NPanelPubBackground : MonoBehaviour
{
    public enum Type
    {
        small,
        middle,
        big
    }

    public Type type;
    public bool needMask = true;


    public UISprite spBackground;
    Collider boxCollider;

    void Start()
    {
        boxCollider = spBackground.gameObject.GetComponent<Collider>();
        // needMask defaults to true; a missing collider is skipped in either branch.
        if (needMask)
        {
            if (boxCollider != null)
                boxCollider.enabled = true;
            switch (type)
            {
                case Type.small:
                    break;
                case Type.middle:
                    break;
                case Type.big:
                    break;
            }
        }
        else
        {
            if (boxCollider != null)
                boxCollider.enabled = false;
        }
    }

    void OnClickButtonClose()
    {
        NPanelManager.hideTopPanel();
    }

}

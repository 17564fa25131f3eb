/*
 * Palette button that stores a tile id and sprite, and shows the sprite on its Image and the id as
 * text. The ID and Sprite setters only change the stored values and do not refresh what is
 * displayed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapTile : MonoBehaviour
{
    private int id;
    private Sprite sprite;

    public void Initialize(int id,Sprite sprite)
    {
        this.id = id;
        this.sprite = sprite;
        
        GetComponent<Image>().sprite = sprite;
        GetComponentInChildren<Text>().text = id.ToString();
    }

    public int ID
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
    }

    public Sprite Sprite
    {
        get
        {
            return sprite;
        }

        set
        {
            sprite = value;
        }
    }
}

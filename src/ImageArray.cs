/*
 * Shows one texture from a list on a sibling Image. Setting index clamps it into range and
 * rebuilds the sprite, and enabling the component rebuilds it too.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageArray : MonoBehaviour {

    public Texture2D[] textures;

    [SerializeField]
    private int _index;
    public int index {
        get {
            return _index;
        }
        set {
            if(textures != null && textures.Length > 0) {
                // Example: with 5 textures, 9 becomes 4 and -2 becomes 0. With no textures the
                // index is 0.
                _index = Mathf.Clamp(value, 0, textures.Length - 1);
            } else {
                _index = 0;
            }
            updateValue();
        }
    }

    public int maxIndex {
        get {
            // The texture count, so the highest usable index is one less.
            return textures.Length;
        }
    }

    protected void OnEnable() {     
        updateValue();
    }

    private void updateValue() {
        if (textures != null && textures.Length > 0) {
            // Makes a new Sprite from the whole texture, pivoted at its centre, on every update.
            GetComponent<Image>().sprite = Sprite.Create(textures[index], new Rect(0, 0, textures[index].width, textures[index].height), new Vector2(0.5f, 0.5f));
        }
    }
}

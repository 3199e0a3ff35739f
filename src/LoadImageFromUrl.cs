using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class LoadImageFromUrl {

    public string url;
    
    private WWW wwwData;

    private Action onDownload;

    private bool isDownloadSuccess = false;
    
    public LoadImageFromUrl(MonoBehaviour monoBehaviour, string mUrl)
    {
        url = mUrl;
        // The download starts as soon as this object is constructed and is tied to the given
        // MonoBehaviour.
        monoBehaviour.StartCoroutine(loadTexture());
    }

    public Texture2D texture {
        get {
            return wwwData.texture;
        }
    }
    
    IEnumerator loadTexture() {
        wwwData = new WWW(url);
        yield return wwwData;

        try {
            // Failed, unfinished or HTML responses are dropped silently, and waiting callbacks are
            // never called.
            if (!wwwData.isDone || !string.IsNullOrEmpty(wwwData.error) || wwwData.text.IndexOf("<!DOCTYPE html>",StringComparison.Ordinal) == 0) {
               
            } else {
                isDownloadSuccess = true;
                if(onDownload != null) {
                    onDownload();
                    onDownload = null;
                }
            }
        } catch(System.Exception) {
            if(Debug.isDebugBuild) {
                Debug.Log("LoadImageFromUrl: Error loading image");
            }
        }
    }

    /// <summary>
    /// Runs the callback at once after a successful download, else when it succeeds. After a failed
    /// download the callback is dropped.
    /// </summary>
    public void getTextureOnDownload(Action endDownload)
    {
        if(isDownloadSuccess) {
            if(endDownload != null) {
                endDownload();
            }
        } else {
            this.onDownload += endDownload;
        }
    }

    public void setSpriteImage(Image image) {
        getTextureOnDownload(() => {
            // The callback runs later, so the image may have been destroyed by then. Each read of
            // texture decodes a new one, so it is read once.
            Texture2D mTexture = texture;
            image.sprite = Sprite.Create(mTexture, new Rect(0, 0, mTexture.width, mTexture.height), new Vector2(0.5f, 0.5f));
        });    
    }
}

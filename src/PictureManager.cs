using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Caches downloaded textures by pid and merges callbacks for requests that are already loading, so
/// each picture is downloaded once.
/// </summary>
public class PictureManager : SingletonEx2<PictureManager>
{
    private Dictionary<string, Texture2D> mPictureList = new Dictionary<string, Texture2D>();
    private Dictionary<string, System.Delegate> mWaitingLoadList = new Dictionary<string, System.Delegate>();
    internal delegate void OnFinishedLoad( string pid, Texture2D tex );
    private void AddTexture( string pid, Texture2D texture )
    {
        // Replaces the entry if the pid is already present, where Add would throw on a duplicate
        // key.
        if ( mPictureList.ContainsKey( pid ) == true ) mPictureList[pid] = texture;
        else mPictureList.Add( pid, texture );
    }
    internal void LoadImage(string pid, string url, OnFinishedLoad callback)
    {
        if ( mPictureList.ContainsKey( pid ) == true )
        {	// already loaded
            callback( pid, mPictureList[pid] );
        }
        else if ( mWaitingLoadList.ContainsKey( pid ) == true )
        {	// another request is already loading this image
            // Chains this callback onto the pending delegate so every caller is notified when the
            // single download finishes.
            mWaitingLoadList[pid] = (OnFinishedLoad)mWaitingLoadList[pid] + callback;
        }
        else
        {
            // The pending entry is created before the coroutine starts, so a second call made in
            // the same frame joins this download.
            mWaitingLoadList.Add( pid, callback );

            StartCoroutine( LoadImage( pid, url ) );
        }
    }

    // 리턴받은 texture를 pid 별 매핑을 시켜놔서, 같은 그림은 다시 로딩 시키지 않도록 한다.
    private IEnumerator LoadImage( string pid, string url )
    {
        WWW www = new WWW( url );
        yield return www;

        // On error nothing is cached, the callbacks get no texture and the pid leaves the waiting
        // list, so a later call downloads it again.
        if ( www.error == null )
        {
            Texture2D tex = www.texture;
            www.Dispose();
            AddTexture( pid, tex );
            OnFinishedLoad func = (OnFinishedLoad)mWaitingLoadList[pid];
            func( pid, tex );
            // The key stays in the waiting list with a null value; after this point lookups are
            // answered from mPictureList first.
            mWaitingLoadList[pid] = null;
        }
        else
        {
            www.Dispose();
            OnFinishedLoad func = (OnFinishedLoad)mWaitingLoadList[pid];
            mWaitingLoadList.Remove( pid );
            func( pid, null );
        }
    }
}

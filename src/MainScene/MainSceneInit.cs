using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace MainScene
{
    /// <summary>
    /// Loads the main scene in the background once cached textures finish loading, holding
    /// activation until Jump.
    /// </summary>
    public class MainSceneInit : MonoBehaviour
    {
        public string MainScene;
        public bool AutoJump;

        private AsyncOperation op;

        void Awake()                { }

        // Use this for initialization
        IEnumerator Start()
        {
            // Waits a frame at a time so the scene load never starts before the texture cache is
            // done.
            while (!ReadCacheTexture2D.Loadingend)
            {
                yield return null;
            }
            op = Application.LoadLevelAsync(MainScene);
            // With activation held, the operation stops at 0.9 and is not done until Jump lets it
            // activate, so the wait is on its progress.
            op.allowSceneActivation = false;
            while (op.progress < 0.9f)
            {
                yield return null;
            }
            if (AutoJump)
            {
                yield return new WaitForSeconds(1);
                Jump();
            }
        }
        public void Jump()
        {
            // Must only be called after Start has created op, otherwise op is null.
            op.allowSceneActivation = true;
        }
    }
}

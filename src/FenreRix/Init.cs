/*
 * Initializes the DOTween tweening library once, when this component starts.
 */
using DG.Tweening;
using UnityEngine;

namespace FenreRix
{
    public class Init : MonoBehaviour
    {
        private void Start()
        {
            DOTween.Init();
        }
    }
}

/*
 * On Awake, instantiates each CheckList prefab unless a scene object with its name already exists.
 * The copy is named after the prefab, so later checks find it.
 */
using UnityEngine;
namespace NoLoadingThenLoading
{
    public class NLTL : MonoBehaviour
    {
        public GameObject[] CheckList;

        private void Awake()
        {
            foreach (var prefab in CheckList)
            {
                var obj = GameObject.Find(prefab.name);
                if (obj == null)
                {
                    var go = Instantiate(prefab);
                    go.name = prefab.name;
                }
            }
        }
    }
}

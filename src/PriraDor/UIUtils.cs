/*
 * Instantiates the resource at path at the origin, optionally keeps it across scene loads, sets it
 * active or inactive, then returns its first T through instance.
 */
using UnityEngine;

namespace PriraDor
{
    public static class UIUtils
    {
        public static void LoadPrefab<T>(ref T instance, string path, bool dontDestroyOnLoad, bool active) where T : Component
        {
            GameObject prefab_ins = (GameObject)Object.Instantiate(Resources.Load(path), Vector3.zero, Quaternion.identity);
            if (dontDestroyOnLoad)
            {
                Object.DontDestroyOnLoad(prefab_ins);
            }
            prefab_ins.SetActive(active);
            instance = prefab_ins.GetComponent<T>();
        }
    }
}

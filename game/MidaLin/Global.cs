/*
 * Starts a scene change by adding the Loading prefab under the object named interface and giving
 * it the scene name to load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MidaLin
{
    public class Global : MonoBehaviour
    {
        public static void LoadScene(string scene)
        {
            GameObject loading = Instantiate(Resources.Load("Prefabs/Loading"), Vector3.zero, Quaternion.identity) as GameObject;
            loading.transform.SetParent(GameObject.Find("interface").transform, false);
            loading.GetComponent<Loading>().scene = scene;
        }
    }
}

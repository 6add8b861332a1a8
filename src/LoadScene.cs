/*
 * Keeps the map and effect prefab roots alive across scene changes, loads build index 1
 * asynchronously at the end of the first frame, and shows async.progress * 50 as a percentage, so
 * 0.5 shows 25%.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    private AsyncOperation async;
    public UILabel lblProgress;
    // Use this for initialization
    void Start()
    {
        GameObject mapRoot = GameObject.Find("MapPrefabRoot");
        DontDestroyOnLoad(mapRoot);
        GameObject effectRoot = GameObject.Find("EffectPrefabRoot");
        DontDestroyOnLoad(effectRoot);
        StartCoroutine(YieldLoad());
    }

    private IEnumerator YieldLoad()
    {
        yield return new WaitForEndOfFrame();
        async = SceneManager.LoadSceneAsync(1);
    }

    // Update is called once per frame
    void Update()
    {
        if (async != null)
        {
            // The int cast truncates: 0.47 * 50 = 23.5 shows 23%.
            lblProgress.text = ((int)(async.progress * 50)) + "%";
        }
    }
}
